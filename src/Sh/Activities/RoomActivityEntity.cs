/*
 * Adapts a room GameObject under construction to the activity interface. It takes its timers from
 * the room's BuildStateHolder and treats a missing build state as zero seconds; RoomGradeHelper
 * performs the forced build.
 */
using Sh.Rooms;
using Sh.Settings;
using UnityEngine;

namespace Sh.Activities
{
    public class RoomActivityEntity : ActivityEntity
    {
        private readonly RoomBase _room;

        public RoomActivityEntity(GameObject entry) : base(entry)
        {
            _room = _entry.GetComponent<RoomBase>();
        }

        public override int GetLeftTime()
        {
            BuildStateHolder buildState = _room.GetBuildState();
            // This is the value LocationActivityManager compares when choosing which activity to
            // force.
            return buildState != null ? buildState.SecondsLeft() : 0;
        }

        public override ActivityEntity.Type GetEntityType()
        {
            return Type.ROOM;
        }

        public override void ForceActivity(bool withConfirmDialog)
        {
            var helper = new RoomGradeHelper(_room);
            helper.ForceBuild(withConfirmDialog);
        }

        public override bool CanForceFoFree()
        {
            // DataHelper decides whether forcing this room is free; when it is, the manager prices
            // the force at zero.
            return DataHelper.IsForceBuildForFree(_room);
        }

        public override int GetAllTime()
        {
            BuildStateHolder buildState = _room.GetBuildState();
            return buildState != null ? buildState.GetBaseBuildTime() : 0;
        }

        public override string GetName()
        {
            return _room.Room.Name;
        }

        public override int GetLeftForceTime()
        {
            // Pricing reads BaseSecondsLeft, while the ordering in LocationActivityManager reads
            // SecondsLeft through GetLeftTime.
            BuildStateHolder buildState = _room.GetBuildState();
            return buildState != null ? buildState.BaseSecondsLeft() : 0;
        }

        public override ProcessTimeCost.Types.ProcessType GetForceProcessType()
        {
            return ProcessTimeCost.Types.ProcessType.BUILD_PROCESS;
        }

        public RoomBase GetRooom()
        {
            return _room;
        }
    }
}
