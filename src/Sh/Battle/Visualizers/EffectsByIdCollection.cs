using System.Collections.Generic;
using Sh.VisualEffects;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// The lasting effects shown on a target, by the ability instance that put them there, so the
    /// ability's end can stop them.
    /// </summary>
    public class EffectsByIdCollection
    {
        private readonly Dictionary<int, IVisualEffect> _effects = new Dictionary<int, IVisualEffect>();

        public IVisualEffect TryGetEffect(int abilityInstanceId)
        {
            IVisualEffect effect;
            return _effects.TryGetValue(abilityInstanceId, out effect) ? effect : null;
        }

        public void StoreEffect(IVisualEffect effect, int abilityInstanceId)
        {
            _effects[abilityInstanceId] = effect;
        }

        public void Remove(int abilityInstanceId)
        {
            _effects.Remove(abilityInstanceId);
        }
    }
}
