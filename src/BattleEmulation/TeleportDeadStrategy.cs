/*
 * Sends dead units off the field in two steps. AddUnit at once announces a zero-speed move flagged
 * with true and queues the unit. OnFightReady then shifts each queued unit 20 along x, reports the
 * move as done, and empties the queue.
 */
using static Sh.ServerInteraction.BattleObject.Types;
using System.Collections.Generic;

namespace BattleEmulation
{
    public class TeleportDeadStrategy : IDeadUnitManagementStrategy
    {
        private readonly BattleCalculator _battleCalculator;
        private readonly List<BattleUnit> _unitsToTeleportInFight = new List<BattleUnit>();

        public TeleportDeadStrategy(BattleCalculator battleCalculator)
        {
            _battleCalculator = battleCalculator;
        }

        public void AddUnit(BattleUnit unit)
        {
            _battleCalculator.BattleEvents.MoveBegin(unit.Id, unit.CurPos, Vector2d.zero, 0, true);
            _unitsToTeleportInFight.Add(unit);
        }

        public void OnFightReady()
        {
            foreach (BattleUnit unit in _unitsToTeleportInFight)
            {
                var diff = unit.Side == Side.ATTACKER ? 1 : -1;
                // Attackers move toward larger x and defenders toward smaller x. Example: an
                // attacker at x 3 ends at x 23.
                double newX = 20 * diff;
                unit.SetPos(new Vector2d(unit.CurPos.x + newX, unit.CurPos.y));
                _battleCalculator.OnUnitMoveDone(unit.Id, unit.CurPos, true);
            }

            // Clearing means each unit is teleported only once.
            _unitsToTeleportInFight.Clear();
        }
    }
}
