using System.Collections.Generic;
using Sh.ServerInteraction;

namespace BattleTest
{
    /// <summary>
    /// The two sides of a test battle, as the custom battle request sends them.
    /// </summary>
    public class BattleTestSettings
    {
        public BattleTestSettings(List<StartCustomBattleRequest.Types.CustomBattleUnit> attackerUnits,
            List<StartCustomBattleRequest.Types.CustomBattleUnit> defenderUnits)
        {
            AttackerUnits = attackerUnits;
            DefenderUnits = defenderUnits;
        }

        public List<StartCustomBattleRequest.Types.CustomBattleUnit> AttackerUnits { get; private set; }
        public List<StartCustomBattleRequest.Types.CustomBattleUnit> DefenderUnits { get; private set; }
    }
}
