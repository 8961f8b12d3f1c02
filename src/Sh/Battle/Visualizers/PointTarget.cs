/*
 * Gives a fixed scene position the same target interface that units provide, so ability effects
 * can be shown at a point. An added effect is always positioned at the stored point, and it is
 * first put under the effects holder only when attaching is asked for. Each point has its own
 * effects collection.
 */
using Sh.VisualEffects;
using UnityEngine;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// A point on the battle scene as an effect target; attached effects go under the effects
    /// holder.
    /// </summary>
    public class PointTarget : IVisualizerTarget
    {
        private readonly Vector3 _position;
        private readonly Transform _effectsParent;
        /// <summary>
        /// Made together with the point, so effects stored by ability instance are never shared
        /// with another target.
        /// </summary>
        private readonly EffectsByIdCollection _effectsCollection = new EffectsByIdCollection();

        public PointTarget(Vector3 position, Transform effectsParent)
        {
            _position = position;
            _effectsParent = effectsParent;
        }

        public Vector3 GetPhysicalPosition()
        {
            return _position;
        }

        public void AddEffect(IVisualEffect effect, bool attachToTransform)
        {
            if (attachToTransform)
            {
                effect.SetParent(_effectsParent);
            }
            effect.PositionToTarget(new ProjectileTargetPoint(_position));
        }

        public EffectsByIdCollection GetEffectsCollection()
        {
            return _effectsCollection;
        }
    }
}
