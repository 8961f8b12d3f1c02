/*
 * Records the end of a battle with its result type and one health dictionary per side, keyed by
 * int with int pairs as values. Both dictionaries are stored by reference, not copied. Init sets
 * them and then calls the base Init.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace BattleEmulation
{
    public class BattleEventBattleDone : BattleEvent
    {
        public BattleResultType Result { get; private set; }
        public Dictionary<int, KeyValuePair<int, int>> AttackerResultHealths { get; private set; }
        public Dictionary<int, KeyValuePair<int, int>> DefenderResultHealths { get; private set; }

        public void Init(BattleEventType type, double time, BattleResultType result,
            Dictionary<int, KeyValuePair<int, int>> attackerResultHealths,
            Dictionary<int, KeyValuePair<int, int>> defenderResultHealths)
        {
            Result = result;
            AttackerResultHealths = attackerResultHealths;
            DefenderResultHealths = defenderResultHealths;

            Init(type, time);
        }
    }
}
