// Stand-in for the game's server (not the real product): the battle's settings sections, in their
// plainest working form: how long a battle lasts, the stats the fighters carry and the reach and
// attack the travel point's fighters use.
namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package): DataHelperBattle reads tag 130, the stat
        // descriptions tag 42, the abilities tag 258.
        private const int BattleSettingsSection = 16;
        private const int UnitStatsSection = 5;
        private const int AbilitiesSection = 32;
        // The travel point fighters' reach and attack (Sh.Settings.Ability ids) and the damage it does.
        public const int FighterReachAbilityId = 102;
        public const int FighterAttackAbilityId = 101;
        private const int FighterAttackDamage = 10;

        /// <summary>
        /// Sh.Settings.BattleSettings: default battle duration 5 (seconds). UnitStatDescription: type 1,
        /// name 2, has a current value 3 (health). Ability: id 1, type 2 (DEFAULT_ATTACK 0), use chance 4,
        /// target 5 (TargetSettings: type 2 DISTANCE 1, team 3 ENEMY 1, grade 4 LEAST 2), distance 6
        /// (the whole field), cooldown 8, duration 9, and its DefaultAttackAbility extension 100. The
        /// reach is the EMPTY (7) ability whose distance a unit takes as its attack range.
        /// </summary>
        public static void WriteBattleSettings(WireWriter package)
        {
            package.Message(BattleSettingsSection, new WireWriter().Float(5, 120f));
            package.Message(UnitStatsSection, new WireWriter().Int(1, 5).String(2, "LID.Stat.Health").Bool(3, true));
            package.Message(UnitStatsSection, new WireWriter().Int(1, 1).String(2, "LID.Stat.Fighter"));
            package.Message(UnitStatsSection, new WireWriter().Int(1, 6).String(2, "LID.Stat.Speed"));
            package.Message(AbilitiesSection, new WireWriter()
                    .Int(1, FighterAttackAbilityId)
                    .Int(2, 0)
                    .Float(4, 1f)
                    .Message(5, new WireWriter().Int(2, 1).Int(3, 1).Int(4, 2))
                    .Float(6, 100f)
                    .Float(8, 1f)
                    .Float(9, 0.5f)
                    .Message(100, new WireWriter()));
            package.Message(AbilitiesSection, new WireWriter()
                    .Int(1, FighterReachAbilityId)
                    .Int(2, 7)
                    .Float(4, 1f)
                    .Message(5, new WireWriter().Int(2, 1).Int(3, 1).Int(4, 2))
                    .Float(6, 100f));
        }

        /// <summary>
        /// A battle object's Sh.Settings.AbilityEntry: ability id 1; the fighters' attack carries its
        /// damage in the DefaultAttackAbilityEntry extension 100 (damage 1: type 1 PHYSICAL, range 2).
        /// </summary>
        private static WireWriter AbilityEntry(long abilityId)
        {
            WireWriter entry = new WireWriter().Int(1, abilityId);
            if (abilityId == FighterAttackAbilityId)
            {
                entry.Message(100, new WireWriter().Message(1, new WireWriter()
                        .Int(1, 1)
                        .Message(2, new WireWriter().Int(1, FighterAttackDamage).Int(2, FighterAttackDamage))));
            }
            return entry;
        }
    }
}
