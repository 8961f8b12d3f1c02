/*
 * Follows one given path at a given speed, then calls the completion callback and removes itself.
 * Nothing moves until Init sets _initialized. Each frame StepForward advances the unit, and a
 * false result marks the end. The animation is set once in Init: walking when the speed equals the
 * walk speed within Epsilon, running otherwise.
 */
using System;
using Sh.Animations;
using Sh.Waypoints;
using UnityEngine;

namespace Sh.Units {
    public class UnitMovePathAI : UnitMovementAI {
        private bool _initialized;
        
        private float _speed;
        
        private SkeletonAnimationComponent _skeletonAnimation;
        
        public UnitMovePathAI() {
            
        }

        public void Init(Unit unit, Path path, Action<Unit> movementComplete, float speed) {
            Init(unit);
            _path = path;
            _movementComplete = movementComplete;
            _speed = speed;
            _initialized = true;
            _skeletonAnimation = unit.SkeletonAnimation;
            _skeletonAnimation.SetAnimation(GetAnimation());
        }

        private void Update() {
            if (!_initialized) {
                return;
            }
            
            if (StepForward()) {
                return;
            }
            _movementComplete?.Invoke(_unit);
            // The callback runs before this component is destroyed.
            Destroy(this);
        }

        protected override AnimationData GetAnimation() {
            return Math.Abs(_speed - GameSettings.UnitWalkSpeedOnLocation) < AbstractMoverByPath.Epsilon ? WalkAnimation() : AnimationData.RUN;
        }

        protected override float GetSpeed() {
            return _speed;
        }
    }
}
