namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Shows one turn through the visualizer the factory makes for its action. The visualizer is
    /// made on enter, since making it may already change the battle view.
    /// </summary>
    public class TurnVisualizer
    {
        private readonly BattleTurn _turn;
        private readonly VisualizersFactory _visualizersFactory;
        private IBattleVisualizer _visualizer;

        public TurnVisualizer(BattleTurn turn, VisualizersFactory visualizersFactory)
        {
            _turn = turn;
            _visualizersFactory = visualizersFactory;
        }

        public void OnEnter()
        {
            _visualizer = _visualizersFactory.CreateForAction(_turn._data.Action, _turn);
            _visualizer.OnEnter();
        }

        public void Update(float dt)
        {
            _visualizer.Update(dt);
        }

        public bool IsComplete()
        {
            return _visualizer.IsComplete();
        }

        public void OnExit()
        {
            _visualizer.OnExit();
        }

        /// <summary>
        /// True while the turn waits for something outside the battle (the tutorial) to go on.
        /// </summary>
        public bool IsWaitingForAction()
        {
            var waitAction = _visualizer as WaitActionVisualizer;
            return waitAction != null && waitAction.IsWaiting;
        }
    }
}
