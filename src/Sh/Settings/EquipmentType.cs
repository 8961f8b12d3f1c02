/*
 * Equipment slots: weapon, armor, three numbered supply slots and quest equipment; zero is
 * unknown.
 */
namespace Sh.Settings
{
    public enum EquipmentType
    {
        UNKNOWN_EQUIPMENT = 0,
        WEAPON_EQUIPMENT = 1,
        ARMOR_EQUIPMENT = 2,
        SUPPLY_EQUIPMENT_1 = 3,
        SUPPLY_EQUIPMENT_2 = 4,
        SUPPLY_EQUIPMENT_3 = 5,
        QUEST_EQUIPMENT = 6,
    }
}
