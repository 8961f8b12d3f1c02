/*
 * Movement strategy for construction work: Move goes through the base room movement, and both the
 * room hook and load restore attach a UnitConstructAi, passing whether the state comes from a
 * load.
 */
namespace Sh.Units {
    internal class ConstructStrategy : UnitMovementStrategy {
        public ConstructStrategy() : base() {
        }

        public override void Move(Unit unit) {
            MoveToRoom(unit);
        }

        protected override void SetRoomMovement(Unit unit) {
            StartConstruct(unit, false);
        }

        public override void InitFromLoad(Unit unit) {
            StartConstruct(unit, true);
        }

        private void StartConstruct(Unit unit, bool fromLoad) {
            this.SetMovementAI<UnitConstructAi>(unit)
                .Init(unit, fromLoad);
        }
    }
}
