/*
 * Base class for unit movers built on AbstractMoverByPath. It keeps the unit and its skeleton
 * animation and forwards the mover's scale, direction and walk-refresh hooks to that animation.
 * The defaults are walk speed and a zero path offset, and subclasses override speed, animation or
 * offset.
 */
using System;
using Sh.Animations;
using UnityEngine;

namespace Sh.Units {
    public abstract class UnitMovementAI : AbstractMoverByPath {
        protected Unit _unit;
        protected SkeletonAnimationComponent _animation;
        protected Action<Unit> _movementComplete;
        
        protected UnitMovementAI() {
            
        }

        protected void Init(Unit unit) {
            _unit = unit;
            _animation = unit.SkeletonAnimation;
        }

        public virtual void OnRemove() {
            
        }
        
        protected virtual AnimationData WalkAnimation() {
            // Children, and units outside the normal location, always walk normally; others walk
            // sadly at happiness 20 or less, so 20 gives WALK_SAD and 21 gives WALK.
            if (_unit.IsChild() || Game.IsNotOurNormalLocation()) {
                return AnimationData.WALK;
            }
            return Game.Instance.Location.Happiness.GetCurrent() <= 20 ? AnimationData.WALK_SAD : AnimationData.WALK;
        }
        
        protected override float GetSpeed() {
            return GameSettings.UnitWalkSpeedOnLocation;
        }

        protected virtual AnimationData GetAnimation() {
            return WalkAnimation();
        }
        
        protected override void SetAnimationScale(float value) {
            _animation.SetScale(value);
        }

        protected override void RefreshWalkAnimation() {
            _animation.SetAnimation(GetAnimation());
        }

        protected override void SetAnimationDirection(AnimationDirection value) {
            _animation.SetDirection(value);
        }

        protected override Vector3 GetPathPositionAdjust() {
            return Vector3.zero;
        }
    }
}
