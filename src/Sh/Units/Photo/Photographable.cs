/*
 * A minimal IPhotographable for objects that exist only to be photographed. Init adds a
 * SkeletonAnimationComponent built from a visual state, idle and facing left, and must run before
 * photographing because the photographer reads SkeletonAnimation. With no visual controller, the
 * photographer skips skin refresh and selection.
 */
using Sh.Animations;
using UnityEngine;

namespace Sh.Units.Photo
{
    public sealed class Photographable: MonoBehaviour, IPhotographable
    {
        /// <summary>
        /// The setter ignores its value, so restoring a saved weapon flag has no effect here.
        /// </summary>
        public bool ShowWeapon { get { return false; } set { } }
        public UnitVisualController VisualController { get { return null; } }
        public SkeletonAnimationComponent SkeletonAnimation { get; private set; }

        public void Init(SkeletonVisualState visualState)
        {
            var skeletonAnimation = gameObject.AddComponent<SkeletonAnimationComponent>();
            skeletonAnimation.SetUpdateInvisible(true);
            skeletonAnimation.SetVisualState(visualState);
            skeletonAnimation.SetAnimation(AnimationData.IDLE);
            skeletonAnimation.SetDirection(AnimationDirection.LEFT);
            SkeletonAnimation = skeletonAnimation;
        }
    }
}
