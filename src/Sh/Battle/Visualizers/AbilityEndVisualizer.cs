/*
 * Ends an ability's lasting visual: OnEnter stops the effect stored on the target under the
 * ability instance id and removes it from the collection, and does nothing if none is stored.
 */
using Sh.ServerInteraction;
using Sh.VisualEffects;

namespace Sh.Battle.Visualizers
{
    public class AbilityEndVisualizer : IBattleVisualizer
    {
        private readonly IVisualizerTarget _target;
        private readonly AbilityResultEndAction _action;

        public AbilityEndVisualizer(IVisualizerTarget target, AbilityResultEndAction action)
        {
            this._target = target;
            this._action = action;
        }

        public void OnEnter()
        {
            EffectsByIdCollection effCollection = _target.GetEffectsCollection();
            var eff = effCollection.TryGetEffect(_action.AbilityInstanceId);
            if (eff != null)
            {
                eff.Stop();
                effCollection.Remove(_action.AbilityInstanceId);
            }
        }

        public void Update(float dt) { }

        /// <summary>
        /// All the work happens in OnEnter, so this visualizer finishes at once.
        /// </summary>
        public bool IsComplete()
        {
            return true;
        }

        public void OnExit() { }
    }
}
