// Stand-in for the game's server (not the real product): the settings sections of the location's
// units: the equipment they wear (the default weapon every battle unit fights with among it) and
// their breeding; the equipment each player keeps in storage or on a unit, and the requests that
// move it between them.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package): DataHelperEquipment reads tiers at tag
        // 1194 = field 149 and the default equipment at tag 1226 = field 153.
        private const int EquipmentTiersSection = 149;
        private const int DefaultEquipmentSection = 153;
        // DataHelperBreeding reads tag 1082 = field 135.
        private const int BreedingSection = 135;
        // The default item a pregnant unit wears (SkeletonVisualState asks for default equipment 4).
        public const int PregnancyDressId = 4;
        private const int PregnancyDressTierId = 1;
        private const string DefaultTierTag = "default";
        // The default weapon battle units carry (BattleUnit's default items): its tier gives the
        // weapon role the battle places the unit by and the attack sounds (none) the screen plays.
        private const int DefaultWeaponId = 5;
        private const int DefaultWeaponTierId = 2;
        private const string DefaultWeaponTierTag = "default_weapon";
        // The weapons the battle test case WeaponRoleTest gives its units (by the ids it names),
        // with the tier (of the role) each belongs to: sword, staff, bows.
        private static readonly System.Collections.Generic.Dictionary<long, int> TestCaseWeaponTiers =
                new System.Collections.Generic.Dictionary<long, int> { { 5004, 3 }, { 7004, 4 }, { 6008, 5 }, { 6012, 5 } };
        // Sh.Settings.EquipmentType, WeaponRole, ParameterEntry.Types.Type
        private const int ArmorEquipment = 2;
        private const int DefaultWeaponEquipmentType = 1;
        private const int MeleeRole = 1;
        private const int AbilityParameter = 3;
        // Extension field of Sh.Settings.AbilityParameterEntry on ParameterEntry
        private const int AbilityParameterEntryField = 103;
        // BaseRequest.Types.Type EQUIP_UNIT, UNEQUIP_UNIT and their extension fields; ItemEntry type
        // EQUIPMENT_ITEM and its EquipmentEntry extension
        private const int RequestEquipUnit = 15;
        private const int RequestUnequipUnit = 16;
        private const int EquipUnitRequestField = 1005;
        private const int UnequipUnitRequestField = 1006;
        private const int EquipmentItem = 0;
        private const int EquipmentItemField = 101;

        private readonly Dictionary<int, List<ItemState>> _storedEquipment = new Dictionary<int, List<ItemState>>();

        /// <summary>
        /// Sh.Settings.Equipment of the default items: id 1, type 2, tier tag 4, the weapon's
        /// parameters 18, battle class 31; and the tiers that carry the tags (Sh.Settings.EquipmentTier: id 1, name 4,
        /// icon 5, weapon role 8, unit skin 12, tags 13); the breeding's times.
        /// </summary>
        public static void WriteUnitSettings(WireWriter package)
        {
            package.Message(EquipmentTiersSection, new WireWriter()
                    .Int(1, PregnancyDressTierId)
                    .String(4, "LID.Equipment.PregnancyDress")
                    .String(5, "icon_pregnancy_dress")
                    .String(12, "pregnancy_dress")
                    .String(13, DefaultTierTag));
            package.Message(EquipmentTiersSection, new WireWriter()
                    .Int(1, DefaultWeaponTierId)
                    .String(4, "LID.Equipment.DefaultWeapon")
                    .String(5, "icon_default_weapon")
                    .Int(8, MeleeRole)
                    .String(13, DefaultWeaponTierTag));
            // The test case weapons' tiers: melee 3, middle 4 and range 5 roles.
            for (int role = MeleeRole; role <= MeleeRole + 2; role++)
            {
                package.Message(EquipmentTiersSection, new WireWriter().Int(1, role + 2).String(4, "LID.Equipment.Weapon" + role).Int(8, role));
            }
            package.Message(DefaultEquipmentSection, new WireWriter()
                    .Int(1, PregnancyDressId)
                    .Int(2, ArmorEquipment)
                    .String(4, DefaultTierTag));
            package.Message(DefaultEquipmentSection, DefaultWeaponEquipment());
            // Sh.Settings.BreedingSettings: a pair stands 1, talks 2 and breeds 3 seconds (half an
            // hour) before the pregnancy; a mother's cooldown after a birth by the throne's level 4
            // (level 1, seconds 2).
            WireWriter breeding = new WireWriter().Int(1, 5).Int(2, 10).Int(3, 1800);
            for (int level = 1; level <= 3; level++)
            {
                breeding.Message(4, new WireWriter().Int(1, level).Int(2, BreedingCooldown(level)));
            }
            package.Message(BreedingSection, breeding);
        }

        /// <summary>
        /// The default weapon's Sh.Settings.Equipment, among the default items and among the items
        /// (a rune's preview shows the weapon as a stored item of its id).
        /// </summary>
        private static WireWriter DefaultWeaponEquipment()
        {
            return new WireWriter()
                    .Int(1, DefaultWeaponId)
                    .Int(2, DefaultWeaponEquipmentType)
                    .String(4, DefaultWeaponTierTag)
                    .Message(18, new WireWriter().Message(1, AttackParameter()))
                    .Int(31, DefaultWeaponBattleClass);
        }

        /// <summary>
        /// The default weapon as a battle unit carries it (Sh.Settings.EquipmentEntry: equipment id
        /// 1, tier 2, parameters 4): its one parameter (type 1) is the attack ability (the client
        /// finds a unit's weapon as the item whose ability parameter is a default attack).
        /// </summary>
        private static WireWriter DefaultWeapon()
        {
            return Weapon(DefaultWeaponId, DefaultWeaponTierId);
        }

        /// <summary>
        /// An item a custom battle's unit wears: a test case's weapon as a weapon of its tier, any
        /// other by its id alone.
        /// </summary>
        private static WireWriter Item(long equipmentId)
        {
            int tier;
            return TestCaseWeaponTiers.TryGetValue(equipmentId, out tier) ? Weapon(equipmentId, tier) : new WireWriter().Int(1, equipmentId);
        }

        private static WireWriter Weapon(long equipmentId, int tierId)
        {
            return new WireWriter()
                    .Int(1, equipmentId)
                    .Int(2, tierId)
                    .Message(4, AttackParameter());
        }

        /// <summary>
        /// A weapon's one parameter (type 1): the attack ability (the client rebuilds a unit's
        /// default items from the settings' equipment, so the default weapon's parameters 18,
        /// base 1, carry it too).
        /// </summary>
        private static WireWriter AttackParameter()
        {
            return new WireWriter()
                    .Int(1, AbilityParameter)
                    .Message(AbilityParameterEntryField, new WireWriter().Message(1, AbilityEntry(FighterAttackAbilityId)));
        }

        /// <summary>
        /// The player's equipment in storage as stored items of the location (field 4: id 1, index 2,
        /// count 3, item 4: id 1, type 2, EquipmentEntry 101).
        /// </summary>
        private void AddStoredEquipment(Player player, WireWriter location)
        {
            foreach (ItemState item in GetStoredEquipment(player))
            {
                location.Message(4, new WireWriter()
                        .Int(1, item.Index)
                        .Int(2, item.Index)
                        .Int(3, item.Count)
                        .Message(4, new WireWriter()
                                .Int(1, item.EquipmentId)
                                .Int(2, EquipmentItem)
                                .Message(EquipmentItemField, item.ToEntry())));
            }
        }

        /// <summary>
        /// An item into the player's storage: on the stack of the same item, else a new stack.
        /// </summary>
        private void StoreEquipment(Player player, ItemState item)
        {
            List<ItemState> stored = GetStoredEquipment(player);
            ItemState same = stored.FirstOrDefault(other => other.EquipmentId == item.EquipmentId && other.TierId == item.TierId && other.Gems.Count == 0 && item.Gems.Count == 0);
            if (same != null)
            {
                same.Count += item.Count;
                return;
            }
            item.Index = NextStoredIndex(player);
            stored.Add(item);
        }

        /// <summary>
        /// The answers to EQUIP_UNIT (EquipUnitRequest: unit 1, storage index 2, count 3) and
        /// UNEQUIP_UNIT (UnequipUnitRequest: unit 1, equipment type 2, slot index 3, count 4), or
        /// null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerEquipment(Player player, int type, int number, WireMessage request)
        {
            PlayerLocation state = GetLocation(player);
            List<ItemState> stored = GetStoredEquipment(player);
            switch (type)
            {
                case RequestEquipUnit:
                {
                    WireMessage equip = request.GetMessage(EquipUnitRequestField);
                    UnitState unit = equip == null ? null : state.Units.FirstOrDefault(u => u.Id == equip.GetInt(1));
                    ItemState item = equip == null ? null : stored.FirstOrDefault(i => i.Index == equip.GetInt(2));
                    int count = equip == null ? 0 : (int) equip.GetInt(3);
                    if (unit == null || item == null || count < 1 || count > item.Count)
                    {
                        return Fail(number, "no such equipment to put on");
                    }
                    item.Count -= count;
                    if (item.Count == 0)
                    {
                        stored.Remove(item);
                    }
                    unit.Equipment.Add(new ItemState { EquipmentId = item.EquipmentId, TierId = item.TierId, Type = item.Type, Count = count, GemSlots = item.GemSlots, Gems = item.Gems });
                    break;
                }
                case RequestUnequipUnit:
                {
                    WireMessage unequip = request.GetMessage(UnequipUnitRequestField);
                    UnitState unit = unequip == null ? null : state.Units.FirstOrDefault(u => u.Id == unequip.GetInt(1));
                    ItemState item = unit == null ? null : unit.Equipment.FirstOrDefault(i => i.Type == unequip.GetInt(2) && i.Index == unequip.GetInt(3));
                    int count = unequip == null ? 0 : (int) unequip.GetInt(4);
                    if (item == null || count < 1 || count > item.Count)
                    {
                        return Fail(number, "no such equipment to take off");
                    }
                    item.Count -= count;
                    if (item.Count == 0)
                    {
                        unit.Equipment.Remove(item);
                    }
                    StoreEquipment(player, new ItemState { EquipmentId = item.EquipmentId, TierId = item.TierId, Type = item.Type, Count = count, GemSlots = item.GemSlots, Gems = item.Gems });
                    break;
                }
                default:
                    return null;
            }
            return new List<WireWriter> { Header(ResponseStatus, number) };
        }

        private List<ItemState> GetStoredEquipment(Player player)
        {
            List<ItemState> stored;
            if (!_storedEquipment.TryGetValue(player.GameId, out stored))
            {
                stored = new List<ItemState>();
                _storedEquipment[player.GameId] = stored;
            }
            return stored;
        }

        /// <summary>
        /// An item of equipment: its stack's index and count (in storage, or its slot on a unit), the
        /// equipment, its tier and type, its number of gem slots and the gems set in them by slot.
        /// </summary>
        private class ItemState
        {
            public int Index;
            public int Count = 1;
            public int EquipmentId;
            public int TierId;
            public int Type;
            public int GemSlots;
            public SortedDictionary<int, GemState> Gems = new SortedDictionary<int, GemState>();

            /// <summary>
            /// EquipmentEntry: equipment 1, tier 2, the set gems 7 (EquipmentGemstoneSlot: slot 1,
            /// gem 2) and the gem slots 8 (each of the gem type 0, which every gem of the settings has).
            /// </summary>
            public WireWriter ToEntry()
            {
                WireWriter entry = new WireWriter().Int(1, EquipmentId).Int(2, TierId);
                foreach (KeyValuePair<int, GemState> gem in Gems)
                {
                    entry.Message(7, new WireWriter().Int(1, gem.Key).Message(2, gem.Value.ToEntry()));
                }
                for (int slot = 0; slot < GemSlots; slot++)
                {
                    entry.Int(8, 0);
                }
                return entry;
            }
        }
    }
}
