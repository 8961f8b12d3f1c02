// Stand-in for the game's server (not the real product): the settings sections of the location's
// units: the equipment they wear (the default weapon every battle unit fights with among it) and
// their breeding.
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
    }
}
