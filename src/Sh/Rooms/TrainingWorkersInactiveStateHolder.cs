/*
 * Marks a worker inactive whenever its training info says it cannot train in this room.
 */
using Sh.Rooms.HelpingComponents;
using Sh.Units;

namespace Sh.Rooms {
    public class TrainingWorkersInactiveStateHolder : WorkersInactiveStateHolder {
        protected override void UpdateWorkerInactiveState(Unit unit) {
            unit.SetInactive(!unit.TrainInfo.CanTrainUnitInRoom());
        }
    }
}
