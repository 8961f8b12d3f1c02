/*
 * Movement strategy for inactive units: Move goes through the base room movement, and both the
 * room hook and load restore attach a UnitIdlerAi, telling it whether state comes from a load.
 */
using UnityEngine;

namespace Sh.Units {
    internal class InactiveStrategy : UnitMovementStrategy {
        public InactiveStrategy() : base() {
        }

        public override void Move(Unit unit) {
            MoveToRoom(unit);
        }

        protected override void SetRoomMovement(Unit unit) {
            StartIdle(unit, false);
        }

        public override void InitFromLoad(Unit unit) {
            StartIdle(unit, true);
        }

        private void StartIdle(Unit unit, bool fromLoad) {
            this.SetMovementAI<UnitIdlerAi>(unit)
                .Init(unit, fromLoad);
        }
    }
}
