using Sh.Units;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The server's timing of a unit's training cycle replaces the one the client counted, for a
    /// unit that still trains in a training room.
    /// </summary>
    public static class TrainResultCommand
    {
        public static void Handle(BaseResponse response)
        {
            TrainResultResponse result = response.GetExtension(TrainResultResponse.Cmd);
            Unit unit = Game.LocationExists() ? Game.Instance.Location.Units.GetUnitById(result.UnitId) : null;
            if (unit == null || unit.TrainInfo.TrainingRoom == null)
            {
                return;
            }

            unit.TrainInfo.Init(unit.TrainInfo.Stat, result.StartTime, result.Duration);
            if (unit.GetTrainTimer() != null)
            {
                unit.GetTrainTimer().SetTime(unit.TrainInfo.GetLeftTime());
            }
        }
    }
}
