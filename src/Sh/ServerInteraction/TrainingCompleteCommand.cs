using Sh.Settings;
using Sh.Units;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// A finished training cycle: the client reports the stat's new value (and the diamonds paid
    /// to force it); the server reports a unit whose cycle it counts as complete.
    /// </summary>
    public static class TrainingCompleteCommand
    {
        public static void Send(int unitId, UnitStat stat, int statValue, int? forceCost = null)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<TrainingCompleteRequest>(BaseRequest.Types.Type.TRAINING_COMPLETE,
                TrainingCompleteRequest.Cmd, new TrainingCompleteRequest(unitId, (int) stat, statValue, forceCost)));
        }

        /// <summary>
        /// The cycle's time is taken as run out, so the training room shows it ready to collect.
        /// </summary>
        public static void Process(BaseResponse response)
        {
            TrainingCompleteResponse complete = response.GetExtension(TrainingCompleteResponse.Cmd);
            Unit unit = Game.LocationExists() ? Game.Instance.Location.Units.GetUnitById(complete.UnitId) : null;
            if (unit == null || unit.TrainInfo.GetTrainStartTime() <= 0)
            {
                return;
            }

            unit.TrainInfo.SetTrainStartTime(GameTime.ServerTime - unit.TrainInfo.Duration);
        }
    }
}
