/*
 * Keeps this object on the world position of a named bone, read again every frame from the
 * animation given to Init. Init therefore has to run before the first Update.
 */
using Sh.Animations;
using UnityEngine;

namespace Sh.VisualEffects
{
    public class EffectBonePlacement : MonoBehaviour
    {
        SkeletonAnimationComponent _animation;
        string _boneName;
        
        public void Init(SkeletonAnimationComponent animation, string boneName)
        {
            _animation = animation;
            _boneName = boneName;
        }

        protected void Update() => transform.position = _animation.GetBoneWorldPosition(_boneName);
    }
}
