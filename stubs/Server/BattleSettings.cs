// Stand-in for the game's server (not the real product): the battle's settings sections, in their
// plainest working form: how long a battle lasts, the stats the fighters carry (with the armour
// their fighter level gives) and the reach and attack the default weapon gives.
namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package): DataHelperBattle reads tag 130, the stat
        // descriptions tag 42, the abilities tag 258.
        private const int BattleSettingsSection = 16;
        private const int UnitStatsSection = 5;
        private const int AbilitiesSection = 32;
        // DataHelperStat reads the hidden stats at tag 210.
        private const int HiddenStatsSection = 26;
        // DataHelperStat reads the health a fighter level adds at tag 226.
        private const int FighterToHealthSection = 28;
        private const int PhysicalArmorStat = 20;
        // The travel point fighters' reach and attack (Sh.Settings.Ability ids) and the damage it does.
        public const int FighterReachAbilityId = 102;
        public const int FighterAttackAbilityId = 101;
        private const int FighterAttackDamage = 10;
        private const int StrikeDamage = 1;
        private const int FighterHealthPerLevel = 25;
        // The fireball's damage at its grades 1 and 2.
        private static readonly int[] FireballDamage = { 20, 30 };
        // The first ability of the battle test cases UseChanceTest, ZeroCooldownTest and WeaponRoleTest.
        private const int UseChanceAbilityId = 7770031;
        private const int ZeroCooldownAbilityId = 7770071;
        private const int WeaponRoleAbilityId = 7770039;

        /// <summary>
        /// Sh.Settings.BattleSettings: default battle duration 5 (seconds). UnitStatDescription: type 1,
        /// name 2, has a current value 3 (health), icon 6. Ability: id 1, type 2 (DEFAULT_ATTACK 0), use chance 4,
        /// target 5 (TargetSettings: type 2 DISTANCE 1, team 3 ENEMY 1, grade 4 LEAST 2), distance 6
        /// (the whole field), cooldown 8, duration 9, and its DefaultAttackAbility extension 100. The
        /// reach is the EMPTY (7) ability whose distance a unit takes as its attack range.
        /// </summary>
        public static void WriteBattleSettings(WireWriter package)
        {
            package.Message(BattleSettingsSection, new WireWriter().Float(5, 180f));
            package.Message(UnitStatsSection, new WireWriter().Int(1, 5).String(2, "LID.Stat.Health").Bool(3, true).String(6, "icon_stat_health"));
            package.Message(UnitStatsSection, new WireWriter().Int(1, 1).String(2, "LID.Stat.Fighter").String(6, "icon_stat_fighter"));
            package.Message(UnitStatsSection, new WireWriter().Int(1, 6).String(2, "LID.Stat.Speed").String(6, "icon_stat_speed"));
            // The spell factory's workers' stat.
            package.Message(UnitStatsSection, new WireWriter().Int(1, 8).String(2, "LID.Stat.Alchemist").String(6, "icon_stat_alchemist"));
            package.Message(UnitStatsSection, new WireWriter().Int(1, PhysicalArmorStat).String(2, "LID.Stat.PhysicalArmor").String(6, "icon_stat_physical_armor"));
            // Sh.Settings.HiddenStatsSettings: the stat they follow 1 (FIGHTER) and the values 2
            // (HiddenStatValues: at fighter 100 (1), armour 2 and the anti-armour an attack meets
            // it with 3, equal: a hit does its whole damage).
            package.Message(HiddenStatsSection, new WireWriter()
                    .Int(1, FighterStat)
                    .Message(2, new WireWriter()
                            .Int(1, 100)
                            .Message(2, new WireWriter().Int(1, PhysicalArmorStat).Float(2, 100))
                            .Message(3, new WireWriter().Int(1, PhysicalArmorStat).Float(2, 100))));
            // Sh.Settings.FighterToHealthRelation: the health a fighter level adds to a unit's own
            // (relations 1: fighter 1 adds health 0; 25 more each level above it, delta 2).
            package.Message(FighterToHealthSection, new WireWriter()
                    .Message(1, new WireWriter().Int(1, 1).Int(2, 0))
                    .Int(2, FighterHealthPerLevel));
            package.Message(AbilitiesSection, Attack(FighterAttackAbilityId, 1f, 1f));
            // The fireball spell's strike (SpellFactory.cs), its damage at each grade
            // (ChangeHealthAbility: damage grades 1, DamageValueModifierGroup: damage 1) and its
            // description 15.
            WireWriter fireballGrades = new WireWriter();
            foreach (int damage in FireballDamage)
            {
                fireballGrades.Message(1, new WireWriter().Message(1, Damage(damage)));
            }
            package.Message(AbilitiesSection, Ability(FireballAbilityId, 1, 1f, 1f).String(15, "LID.Ability.Fireball").Message(101, fireballGrades));
            // The battle test cases' abilities (by the ids the cases name): strikes at the nearest
            // enemy (CHANGE_HEALTH 1 abilities, ChangeHealthAbility extension 101), each with what
            // its case checks: one used at chance 0.5 beside a plain one, and two with cooldown 0.
            package.Message(AbilitiesSection, Strike(UseChanceAbilityId, 0.5f, 1f));
            package.Message(AbilitiesSection, Strike(UseChanceAbilityId + 1, 1f, 1f));
            package.Message(AbilitiesSection, Strike(ZeroCooldownAbilityId, 1f, 0f));
            package.Message(AbilitiesSection, Strike(ZeroCooldownAbilityId + 1, 1f, 0f));
            // WeaponRoleTest's three: each strikes only units of one weapon role (target weapon
            // role 5: melee 1, middle 2, range 3), the last the least healthy (type HEALTHY 4).
            for (int role = 1; role <= 3; role++)
            {
                package.Message(AbilitiesSection, Ability(WeaponRoleAbilityId + role - 1, 1, 1f, 1f,
                                new WireWriter().Int(2, role == 3 ? 4 : 1).Int(3, 1).Int(4, 2).Int(5, role))
                        .Message(101, new WireWriter()));
            }
            package.Message(AbilitiesSection, new WireWriter()
                    .Int(1, FighterReachAbilityId)
                    .Int(2, 7)
                    .Float(4, 1f)
                    .Message(5, new WireWriter().Int(2, 1).Int(3, 1).Int(4, 2))
                    .Float(6, 100f));
        }

        private static WireWriter Attack(int id, float useChance, float cooldown)
        {
            return Ability(id, 0, useChance, cooldown).Message(100, new WireWriter());
        }

        private static WireWriter Strike(int id, float useChance, float cooldown)
        {
            return Ability(id, 1, useChance, cooldown).Message(101, new WireWriter());
        }

        private static WireWriter Ability(int id, int type, float useChance, float cooldown, WireWriter target = null)
        {
            return new WireWriter()
                    .Int(1, id)
                    .Int(2, type)
                    .Float(4, useChance)
                    .Message(5, target ?? new WireWriter().Int(2, 1).Int(3, 1).Int(4, 2))
                    .Float(6, 100f)
                    .Float(8, cooldown)
                    .Float(9, 0.5f);
        }

        /// <summary>
        /// A DamageValueModifier: type 1 (PHYSICAL 1), modifier 2 (ValueModifier: absolute 1).
        /// </summary>
        private static WireWriter Damage(int damage)
        {
            return new WireWriter().Int(1, 1).Message(2, new WireWriter().Int(1, damage));
        }

        /// <summary>
        /// The health a unit's fighter level adds (as the FighterToHealthRelation section gives it).
        /// </summary>
        private static float FighterHealth(float fighter)
        {
            return FighterHealthPerLevel * System.Math.Max(fighter - 1, 0);
        }

        /// <summary>
        /// A battle object's Sh.Settings.AbilityEntry: ability id 1; the fighters' attack carries its
        /// damage in the DefaultAttackAbilityEntry extension 100 (damage 1: type 1 PHYSICAL, range 2),
        /// the strikes and the fireball (at its grade) theirs in the ChangeHealthAbilityEntry
        /// extension 101 (damage 1: type 1 PHYSICAL, absolute 2.1).
        /// </summary>
        private static WireWriter AbilityEntry(long abilityId, int grade = 1)
        {
            WireWriter entry = new WireWriter().Int(1, abilityId);
            if (abilityId == FireballAbilityId)
            {
                entry.Message(101, new WireWriter().Message(1, Damage(FireballDamage[grade - 1])));
            }
            if (abilityId == FighterAttackAbilityId)
            {
                entry.Message(100, new WireWriter().Message(1, new WireWriter()
                        .Int(1, 1)
                        .Message(2, new WireWriter().Int(1, FighterAttackDamage).Int(2, FighterAttackDamage))));
            }
            else if (abilityId == UseChanceAbilityId || abilityId == UseChanceAbilityId + 1
                || abilityId == ZeroCooldownAbilityId || abilityId == ZeroCooldownAbilityId + 1
                || abilityId >= WeaponRoleAbilityId && abilityId < WeaponRoleAbilityId + 3)
            {
                entry.Message(101, new WireWriter().Message(1, new WireWriter()
                        .Int(1, 1)
                        .Message(2, new WireWriter().Int(1, StrikeDamage))));
            }
            return entry;
        }
    }
}
