using UnityEngine;

namespace Sh.VisualEffects
{
    /// <summary>
    /// Where an effect or projectile goes: a unit's body points or a plain point.
    /// </summary>
    public interface IProjectileTarget
    {
        Vector3 GetTargetPosition(bool useRandom);
        Vector3 GetFloorPosition();
        Vector3 GetAboveHeadPosition();
        Vector3 GetFXPosition();
        float GetEffectsScale();
        bool IsMirrored();
    }
}
