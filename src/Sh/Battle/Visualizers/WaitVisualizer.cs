/*
 * Counts down a fixed time by the frame deltas passed to Update and reports complete once it
 * reaches zero or below; for example, 0.5 seconds after two 0.3 updates is -0.1, which is
 * complete.
 */
namespace Sh.Battle.Visualizers
{
    internal class WaitVisualizer : IBattleVisualizer
    {
        private float leftTime;

        internal WaitVisualizer(float time)
        {
            leftTime = time;
        }

        public bool IsComplete()
        {
            return leftTime <= 0.0f;
        }

        public void OnEnter()
        {
        }

        public void OnExit()
        {
        }

        public void Update(float dt)
        {
            leftTime -= dt;
        }

        internal delegate void OnCompleteDelegate();
    }
}
