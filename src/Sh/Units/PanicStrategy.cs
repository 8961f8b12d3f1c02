/*
 * Panic movement: the unit goes to its room through the base movement, then gets a UnitPanicAi
 * whose speed depends on happiness and worker count.
 */
using System.Linq;

namespace Sh.Units {
    internal class PanicStrategy : UnitMovementStrategy {
        public PanicStrategy() : base() {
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
            this.SetMovementAI<UnitPanicAi>(unit)
                .Init(unit, fromLoad);
        }
        
        protected override float GetUnitsSpeed(Rooms.RoomBase room) {
            // Example: happiness 35 with 3 workers walks; happiness 35 with exactly 1 worker, or
            // happiness 50, runs.
            return Game.Instance.Location.Happiness.GetCurrent() <= 40 && room.GetWorkers().Count() != 1 ? GameSettings.UnitWalkSpeedOnLocation : GameSettings.UnitRunSpeedOnLocation;
        }
    }
}
