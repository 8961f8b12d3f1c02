/*
 * Path-following AI that always uses the walk animation, so it never switches to running whatever
 * its speed.
 */
using Sh.Animations;

namespace Sh.Units.Movement.AI {
    public class UnitUnemployedAI : UnitMovePathAI {
        public UnitUnemployedAI() {
            
        }

        protected override AnimationData GetAnimation() {
            return WalkAnimation();
        }
    }
}
