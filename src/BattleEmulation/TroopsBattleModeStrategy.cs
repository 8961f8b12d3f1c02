/*
 * Decides on each check whether a troops battle ends or advances to a new zone. Nothing is decided
 * while any unit holds a resurrector or is dying. When a side is wiped, any wiped side with a
 * further wave gets it set and spawned, the other side advances and the streak updates; with no
 * waves left the result is WIN, DEFEAT or ALL_DEFEAT. Every zone change returns false so the
 * battle goes on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static Sh.ServerInteraction.BattleObject.Types;
using Sh.Settings;

namespace BattleEmulation
{
    class TroopsBattleModeStrategy : IBattleModeStrategy
    {
        private readonly BattleCalculator _battleCalculator;
        private readonly ConsecutiveWinsCounter _consecutiveWinsCounter;

        public TroopsBattleModeStrategy(BattleCalculator battleCalculator)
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

            // A pending revive can still bring a side back, so judging now could be premature.
            if (HasRevives(attackers) || HasRevives(defenders))
            {
                return false;
            }

            if (HasDying(attackers) || HasDying(defenders))
            {
                return false;
            }

            // Despite its name, isAttackerDead is true when every defender is dead (or there are
            // none); isDefeated is true when every attacker is.
            bool isAttackerDead = defenders.Count == 0 || defenders.All(unit => unit.IsDead());
            bool isDefeated = attackers.Count == 0 || attackers.All(unit => unit.IsDead());

            if (!isDefeated && !isAttackerDead)
            {
                return false;
            }

            List<Side> sidesWithTroopsToSpawn = new List<Side>();
            bool attackerHasNextWave = _battleCalculator.HasNextWave(Side.ATTACKER);
            bool defenderHasNextWave = _battleCalculator.HasNextWave(Side.DEFENDER);
            // Both sides wiped and neither has a wave left ends the battle for everyone.
            if (isAttackerDead && !defenderHasNextWave && isDefeated && !attackerHasNextWave)
            {

                battleResult = BattleResultType.ALL_DEFEAT;
                return true;
            }

            Side sideToMove = Side.NO_SIDE;

            if (isAttackerDead)
            {
                if (defenderHasNextWave)
                {
                    sidesWithTroopsToSpawn.Add(Side.DEFENDER);
                    sideToMove = Side.ATTACKER;
                }
                else if (!isDefeated)
                {

                    // Defenders wiped with no wave left while attackers survive is a WIN.
                    battleResult = BattleResultType.WIN;
                    return true;
                }
            }

            if (isDefeated)
            {
                // If both are wiped and only the attacker has a wave, the attacker's wave spawns
                // and DEFENDER is the side that moves. The reverse also holds: if only the
                // defender has a wave, ATTACKER moves.
                if (attackerHasNextWave)
                {
                    sidesWithTroopsToSpawn.Add(Side.ATTACKER);
                    sideToMove = Side.DEFENDER;
                }
                else if (!isAttackerDead)
                {

                    battleResult = BattleResultType.DEFEAT;
                    return true;
                }
            }

            // When both sides are wiped and both have waves, both spawn and nobody advances. No
            // MoveToZone runs and the streak is left unchanged.
            if (isDefeated)
            {
                if (attackerHasNextWave)
                {
                    if (isAttackerDead)
                    {
                        if (defenderHasNextWave)
                        {
                            sideToMove = Side.NO_SIDE;
                        }
                    }
                }
            }

            // Reaching here means at least one wiped side has a wave, so the list is never empty.
            // The zone is prepared before the waves are set and spawned.
            _battleCalculator.PrepareZoneToChange(sidesWithTroopsToSpawn);
            foreach (Side side in sidesWithTroopsToSpawn)
            {
                _battleCalculator.SetNextWave(side);
            }
            _battleCalculator.SpawnTroop(sidesWithTroopsToSpawn);

            if (sideToMove != Side.NO_SIDE)
            {
                _battleCalculator.MoveToZone(_battleCalculator.GetZoneNum(), sideToMove);
                _consecutiveWinsCounter.HandleWin(sideToMove);
                _battleCalculator.UpdateConsecutiveWins(_consecutiveWinsCounter.GetConsecutiveWins());
            }
            // This is called even when no side moved, with NO_SIDE.
            _battleCalculator.ChangeZoneBattleBegin(_battleCalculator.GetZoneNum(), sideToMove);
            return false;
        }
    }
}
