/*
 * Holds battle playback until the tutorial scenario signals to continue, then shows the battle UI
 * again; without a tutorial manager it completes as soon as it is entered.
 */
namespace Sh.Battle.Visualizers
{
    internal class WaitActionVisualizer : Visualizers.IBattleVisualizer
    {
        private readonly BattleController _battleController;

        internal WaitActionVisualizer(BattleController battleController)
        {
            _battleController = battleController;
        }

        public bool IsWaiting
        {
            get;
            private set;
        }

        public bool IsComplete()
        {
            return !IsWaiting;
        }

        /// <summary>
        /// Subscribing before WaitBattleScenario means a continue signal raised during that call
        /// still reaches Continue.
        /// </summary>
        public void OnEnter()
        {
            IsWaiting = true;
            if (TutorialScenarioManager.HasInstance)
            {
                TutorialScenarioManager.Instance.OnContinueBattleScenario += Continue;
                TutorialScenarioManager.Instance.WaitBattleScenario();
            }
            else
            {
                IsWaiting = false;
            }
        }

        public void OnExit()
        {
            if (TutorialScenarioManager.HasInstance)
                TutorialScenarioManager.Instance.OnContinueBattleScenario -= Continue;
        }

        public void Update(float dt)
        {
        }

        /// <summary>
        /// Clears the wait even when no battle controller was supplied; only the UI step needs the
        /// controller.
        /// </summary>
        private void Continue()
        {
            IsWaiting = false;
            if (_battleController == null)
                return;
            _battleController.UI.SetVisible(true);
        }
    }
}
