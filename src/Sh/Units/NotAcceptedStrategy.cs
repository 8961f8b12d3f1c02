/*
 * Strategy for units not accepted: both Move and load restore only attach a NotAcceptedAi, and the
 * room movement hook does nothing.
 */
namespace Sh.Units {
    public class NotAcceptedStrategy : UnitMovementStrategy {
        public NotAcceptedStrategy() : base() {
        }

        public override void Move(Unit unit) {
            SetIdleAnimation(unit);
        }

        public override void InitFromLoad(Unit unit) {
            SetIdleAnimation(unit);
        }

        private void SetIdleAnimation(Unit unit) {
            this.SetMovementAI<NotAcceptedAi>(unit);
        }

        protected override void SetRoomMovement(Unit unit) {
            
        }
    }
}
