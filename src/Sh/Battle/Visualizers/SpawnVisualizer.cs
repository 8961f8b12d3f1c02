using System.Collections.Generic;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Runs several visualizers side by side and completes when all of them have. OnEnter enters
    /// the visualizers added before it; an owner that never enters the spawn enters what it adds.
    /// </summary>
    public class SpawnVisualizer : IBattleVisualizer
    {
        private readonly List<IBattleVisualizer> _visualizers = new List<IBattleVisualizer>();

        public void Add(IBattleVisualizer visualizer)
        {
            _visualizers.Add(visualizer);
        }

        public void OnEnter()
        {
            foreach (var visualizer in _visualizers)
            {
                visualizer.OnEnter();
            }
        }

        public void Update(float dt)
        {
            foreach (var visualizer in _visualizers)
            {
                if (!visualizer.IsComplete())
                {
                    visualizer.Update(dt);
                }
            }
        }

        public bool IsComplete()
        {
            return _visualizers.TrueForAll(visualizer => visualizer.IsComplete());
        }

        public void OnExit()
        {
            foreach (var visualizer in _visualizers)
            {
                visualizer.OnExit();
            }
        }
    }
}
