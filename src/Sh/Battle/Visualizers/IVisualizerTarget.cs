using Sh.VisualEffects;
using UnityEngine;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Something on the battle scene that effects can be shown on: a unit, the player or a point.
    /// </summary>
    public interface IVisualizerTarget
    {
        Vector3 GetPhysicalPosition();
        void AddEffect(IVisualEffect effect, bool attachToTransform);
        EffectsByIdCollection GetEffectsCollection();
    }
}
