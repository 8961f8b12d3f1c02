using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units.Stats;

namespace Sh.Units
{
    /// <summary>
    /// What the unit views read off a unit as the server sent it: its fighter level and the
    /// battle class its equipment gives it.
    /// </summary>
    public static class UnitEntryHelper
    {
        public static int GetFighterStat(UnitEntry entry)
        {
            return UnitStats.CreateFromEntry(entry, DataHelper.StatData, DataHelper.Gemstones).GetBase(UnitStat.FIGHTER).ExactInt();
        }

        /// <summary>
        /// The class of the first equipped item that has one, else of the first default item that
        /// has one; None when no item gives a class.
        /// </summary>
        public static BattleClassType GetBattleClass(UnitEntry entry)
        {
            return GetBattleClass(entry.SlotsList, entry.BaseEquipmentsList);
        }

        /// <summary>
        /// The same for a unit as a battle sends it (its default items in place of base ones).
        /// </summary>
        public static BattleClassType GetBattleClass(BattleUnit unit)
        {
            return GetBattleClass(unit.SlotsList, unit.DefaultItemsList);
        }

        private static BattleClassType GetBattleClass(IEnumerable<UnitEquipmentSlot> slots, IEnumerable<EquipmentEntry> baseEquipments)
        {
            foreach (UnitEquipmentSlot slot in slots)
            {
                if (slot.Equipment != null && ClassOf(slot.Equipment) != BattleClassType.None)
                {
                    return ClassOf(slot.Equipment);
                }
            }

            foreach (EquipmentEntry equipment in baseEquipments)
            {
                if (ClassOf(equipment) != BattleClassType.None)
                {
                    return ClassOf(equipment);
                }
            }

            return BattleClassType.None;
        }

        /// <summary>
        /// The class the item's settings give it (None for an item the settings don't know).
        /// </summary>
        private static BattleClassType ClassOf(EquipmentEntry equipment)
        {
            Equipment description = DataHelper.EquipmentData.GetEquipment(equipment.EquipmentId);
            return description != null ? description.BattleClass : BattleClassType.None;
        }
    }
}
