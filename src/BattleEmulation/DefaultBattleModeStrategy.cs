/*
 * Ends the battle as soon as one side has no living units, and processes every unit. Defenders are
 * checked first, so if both sides are wiped at once the result is WIN.
 */
using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    internal class DefaultBattleModeStrategy : IBattleModeStrategy
    {
        private readonly BattleCalculator _battleCalculator;

        public DefaultBattleModeStrategy(BattleCalculator battleCalculator)
        {
            _battleCalculator = battleCalculator;
        }

        public bool ShouldProcessUnit(BattleUnit unit)
        {
            return true;
        }

        public bool TryFinishBattle(ref BattleResultType battleResult)
        {
            var defenderUnits = _battleCalculator.GetDefenderUnits();
            // An empty unit list counts as wiped out, just like a list of dead units.
            if (defenderUnits.Count == 0 || defenderUnits.All(unit => unit.IsDead()))
            {
                battleResult = BattleResultType.WIN;
                return true;
            }

            var attackerUnits = _battleCalculator.GetAttackerUnits();
            if (attackerUnits.Count == 0 || attackerUnits.All(unit => unit.IsDead()))
            {
                battleResult = BattleResultType.DEFEAT;
                return true;
            }

            // The battle continues and battleResult is left as the caller passed it.
            return false;
        }
    }
}
