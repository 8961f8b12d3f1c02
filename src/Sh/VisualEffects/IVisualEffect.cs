using Sh.Animations;
using UnityEngine;

namespace Sh.VisualEffects
{
    /// <summary>
    /// A visual effect as the battle and the location use it: placed on a target or a bone,
    /// flipped, re-parented and stopped.
    /// </summary>
    public interface IVisualEffect
    {
        void SetParent(Transform parent);
        void Flip(bool flip);
        void PositionToTarget(IProjectileTarget target);
        /// <summary>
        /// The projectile part of the effect, null if it has none.
        /// </summary>
        IProjectile AsProjectile();
        void PositionAtBone(SkeletonAnimationComponent animator, string boneName);
        void Stop();
    }
}
