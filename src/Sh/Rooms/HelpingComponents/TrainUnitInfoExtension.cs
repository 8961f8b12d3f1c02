/*
 * Extension form of the training check, reached outside TrainUnitInfo where the same-named private
 * method is inaccessible. It is true while room and stat are set and the stat is below both caps,
 * and it requires CurrentWorkingRoom to be non-null.
 */
using Sh.Rooms.HelpingComponents;
using Sh.Settings;

namespace Sh.Rooms.HelpingComponents {
    public static class TrainUnitInfoExtension {
        public static bool CanTrainUnitInRoom(this TrainUnitInfo info) {
            if (info.TrainingRoom == null || info.Stat == UnitStat.UNKNOWN_UNIT_STAT) {
                return false;
            }

            if (info.Unit.GetWorker().CurrentWorkingRoom.GetRoom().IsUnderConstruction()) {
                return false;
            }

            int unitTrainCap = info.GetUnitTrainCap();
            int roomTrainCap = info.GetRoomTrainCap();
            int value = info.Unit.GetStats().GetBase(info.TrainingRoom.Stat).ExactInt();
            return value < roomTrainCap && value < unitTrainCap;
        }
    }
}
