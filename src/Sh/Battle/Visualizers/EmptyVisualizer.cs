using Sh.Utils.Log;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Shows nothing and completes at once; the warning instance logs that a turn had nothing to
    /// show.
    /// </summary>
    public class EmptyVisualizer : IBattleVisualizer
    {
        public static readonly EmptyVisualizer SilentInstance = new EmptyVisualizer(false);
        public static readonly EmptyVisualizer WithWarningInstance = new EmptyVisualizer(true);

        private readonly bool _warning;

        private EmptyVisualizer(bool warning)
        {
            _warning = warning;
        }

        public void OnEnter()
        {
            if (_warning)
            {
                Logger.Warning("EmptyVisualizer: the turn's action has nothing to show");
            }
        }

        public void Update(float dt)
        {
        }

        public bool IsComplete()
        {
            return true;
        }

        public void OnExit()
        {
        }
    }
}
