using Sh.Battle.Visualizers;
using Sh.ServerInteraction;

namespace Sh.Battle.DisplayController
{
    /// <summary>
    /// Plays the turns of a battle whose result is already known (a replay or a result from the
    /// server).
    /// </summary>
    public class AlreadyCalculatedBattleDisplayer : BattleDisplayer
    {
        private readonly BattleResult _battleResult;

        public AlreadyCalculatedBattleDisplayer(VisualizersFactory visualizersFactory, BattleTimer timer, BattleResult battleResult)
            : base(visualizersFactory, timer)
        {
            _battleResult = battleResult;
            foreach (var turn in battleResult.TurnsList)
            {
                AddTurn(new BattleTurn(turn));
            }
        }

        protected override void InnerFixedUpdate(float dt)
        {
        }

        protected override bool InnerIsComplete()
        {
            return true;
        }

        protected override BattleFinalizer InnerCreateBattleFinalizer()
        {
            return new BattleFinalizer.WithBattleResult(_battleResult);
        }
    }
}
