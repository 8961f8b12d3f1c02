/*
 * Move sends the unit to its working room and installs a working AI on arrival. InitFromLoad
 * installs it at once with fromLoad true. Living rooms get UnitLivingRoomWorkAi, and every other
 * room type gets UnitWorkAi.
 */
using static Sh.Settings.Room.Types;

namespace Sh.Units
{
    internal class WorkStrategy : UnitMovementStrategy
    {
        public override void Move(Unit unit)
        {
            MoveToRoom(unit);
        }

        protected override void SetRoomMovement(Unit unit)
        {
            InitInternal(unit, false);
        }

        public override void InitFromLoad(Unit unit)
        {
            InitInternal(unit, true);
        }

        private void InitInternal(Unit unit, bool fromLoad)
        {
            Rooms.WorkersContainer item = unit.GetWorker().CurrentWorkingRoom;
            switch(item.Room.Type)
            {
                case Sh.Settings.Room.Types.Type.LIVING_ROOM:
                    SetMovementAI<UnitLivingRoomWorkAi>(unit).Init(item, fromLoad);
                    break;
                default:
                    SetMovementAI<UnitWorkAi>(unit).Init(item, fromLoad);
                    break;
            }
        }
    }
}
