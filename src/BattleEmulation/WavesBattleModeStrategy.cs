/*
 * Runs a battle where only the defender has further waves. Each time the defenders are wiped and a
 * wave remains, that wave spawns, the attacker advances to the next zone and its win streak grows.
 * Otherwise the battle ends in WIN or DEFEAT.
 */
using System.Collections.Generic;
using System.Linq;
using static Sh.ServerInteraction.BattleObject.Types;
using Sh.Settings;

namespace BattleEmulation
{
    class WavesBattleModeStrategy : IBattleModeStrategy
    {
        private readonly BattleCalculator _battleCalculator;
        private readonly ConsecutiveWinsCounter _consecutiveWinsCounter;

        public WavesBattleModeStrategy(BattleCalculator battleCalculator)
        {
            _battleCalculator = battleCalculator;
            _consecutiveWinsCounter = new ConsecutiveWinsCounter();
        }

        public bool ShouldProcessUnit(BattleUnit unit)
        {
            return true;
        }

        private bool HasRevives(IEnumerable<BattleUnit> units)
        {
            return units.Any(unit => unit.Resurrector != null);
        }

        private bool HasDying(IEnumerable<BattleUnit> units)
        {
            return units.Any(unit => unit.IsDying());
        }

        public bool TryFinishBattle(ref BattleResultType battleResult)
        {
            List<BattleUnit> defenders = _battleCalculator.GetDefenderUnits();
            List<BattleUnit> attackers = _battleCalculator.GetAttackerUnits();

            // While any unit has a resurrector or is dying, the check waits, since the outcome
            // could still change.
            if (HasRevives(attackers) || HasRevives(defenders))
            {
                return false;
            }

            if (HasDying(attackers) || HasDying(defenders))
            {
                return false;
            }

            // Defenders are checked first, so if both sides are wiped and no defender wave
            // remains, the result is WIN.
            bool isAttackerDead = defenders.Count == 0 || defenders.All(unit => unit.IsDead());
            if (isAttackerDead)
            {
                if (_battleCalculator.HasNextWave(Side.DEFENDER))
                {
                    // The order matters: prepare the zone, advance the wave, spawn it, move the
                    // attacker, then update the streak before the new zone fight begins.
                    _battleCalculator.PrepareZoneToChange(Side.DEFENDER);
                    _battleCalculator.SetNextWave(Side.DEFENDER);
                    _battleCalculator.SpawnTroop(Side.DEFENDER);
                    _battleCalculator.MoveToZone(_battleCalculator.GetZoneNum(), Side.ATTACKER);
                    // Only attacker wins are recorded here, so the streak only grows: 1, 2, 3 and
                    // so on.
                    _consecutiveWinsCounter.HandleWin(Side.ATTACKER);
                    _battleCalculator.UpdateConsecutiveWins(_consecutiveWinsCounter.GetConsecutiveWins());
                    _battleCalculator.ChangeZoneBattleBegin(_battleCalculator.GetZoneNum(), Side.ATTACKER);
                    return false;
                }

                battleResult = BattleResultType.WIN;
                return true;
            }

            bool isDefeated = attackers.Count == 0 || attackers.All(unit => unit.IsDead());
            // Attackers have no waves in this mode, so a wiped attacker side always means DEFEAT.
            if (isDefeated)
            {
                battleResult = BattleResultType.DEFEAT;
                return true;
            }

            return false;
        }
    }
}
