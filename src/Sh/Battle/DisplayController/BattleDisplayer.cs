using System.Collections.Generic;
using Sh.Battle.Visualizers;

namespace Sh.Battle.DisplayController
{
    /// <summary>
    /// Plays a battle's turns on the battle scene: each turn starts once the display clock reaches
    /// its time, and the clock stands still while a visualizer waits for an action. Subclasses
    /// supply the turns and say when no more will come.
    /// </summary>
    public abstract class BattleDisplayer
    {
        protected readonly BattleTimer _timer;
        private readonly BattleTurnsVisualizer _turnsVisualizer;
        private readonly List<BattleTurn> _pendingTurns = new List<BattleTurn>();

        protected BattleDisplayer(VisualizersFactory visualizersFactory, BattleTimer timer)
        {
            _timer = timer;
            _turnsVisualizer = new BattleTurnsVisualizer(visualizersFactory);
        }

        public void FixedUpdate(float dt)
        {
            InnerFixedUpdate(dt);
        }

        public void Update(float dt)
        {
            if (!_turnsVisualizer.Paused())
            {
                _timer.Advance(dt);
            }

            // Turns due by now start in their time order; a turn started by a paused visualizer's
            // neighbour waits with the clock.
            while (_pendingTurns.Count > 0 && !_turnsVisualizer.Paused() &&
                   _pendingTurns[0]._data.Time <= _timer.GetTimeFromStart())
            {
                var turn = _pendingTurns[0];
                _pendingTurns.RemoveAt(0);
                _turnsVisualizer.AddTurn(turn);
            }

            _turnsVisualizer.Update(dt);
        }

        public bool IsComplete()
        {
            return InnerIsComplete() && _pendingTurns.Count == 0 && _turnsVisualizer.IsComplete();
        }

        public BattleFinalizer CreateBattleFinalizer()
        {
            return InnerCreateBattleFinalizer();
        }

        /// <summary>
        /// Keeps the pending turns ordered by time; turns with the same time keep their order.
        /// </summary>
        protected void AddTurn(BattleTurn turn)
        {
            var index = _pendingTurns.Count;
            while (index > 0 && _pendingTurns[index - 1]._data.Time > turn._data.Time)
            {
                index--;
            }
            _pendingTurns.Insert(index, turn);
        }

        protected abstract void InnerFixedUpdate(float dt);

        protected abstract bool InnerIsComplete();

        protected abstract BattleFinalizer InnerCreateBattleFinalizer();
    }
}
