/*
 * Removes a dead unit from the calculator as soon as it is added, but holds back its destroy event
 * until OnFightReady. That call announces every queued unit and then empties the queue.
 */
using System.Collections.Generic;

namespace BattleEmulation
{
    public class DelayedDeadRemovalStrategy : IDeadUnitManagementStrategy
    {
        private readonly BattleCalculator _battleCalculator;
        private readonly List<BattleUnit> _unitsToRemove = new List<BattleUnit>();

        public DelayedDeadRemovalStrategy(BattleCalculator battleCalculator)
        {
            _battleCalculator = battleCalculator;
        }

        public void AddUnit(BattleUnit unit)
        {
            _unitsToRemove.Add(unit);
            _battleCalculator.RemoveUnit(unit);
        }

        public void OnFightReady()
        {
            foreach (BattleUnit unit in _unitsToRemove)
            {
                _battleCalculator.BattleEvents.UnitDestroy(unit.Id);
            }

            // Clearing makes sure each unit's destroy event is sent only once.
            _unitsToRemove.Clear();
        }
    }
}
