/*
 * Idler AI for panicking units: after the base setup, its fun controller plays only the panic
 * animation, and it moves at run speed with the panic run animation.
 */
using Sh.Animations;

namespace Sh.Units {
    internal class UnitPanicAi : UnitIdlerAi {
        private static readonly string[] idleAnimations = {"panic"};

        public override void Init(Unit unit, bool fromLoad) {
            base.Init(unit, fromLoad);
            _funAnimationController.InitWithCustomAnimations(idleAnimations, 0);
        }

        protected override float GetSpeed() {
            return GameSettings.UnitRunSpeedOnLocation;
        }

        protected override AnimationData WalkAnimation() {
            return AnimationData.RUN_PANIC;
        }
    }
}
