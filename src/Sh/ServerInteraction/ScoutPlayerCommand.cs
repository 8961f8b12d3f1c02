using Sh.ServerInteraction.Commands;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Scouting the opponent of a pvp point; the answer is the opponent's location, loaded like
    /// our own.
    /// </summary>
    public static class ScoutPlayerCommand
    {
        public static IServerCommandHandler CreateHandler()
        {
            return LocationResponseCommand.CreateHandler();
        }

        public static void ScoutPlayer(int pvpPointId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<TravelPointRequest>(BaseRequest.Types.Type.SCOUT_PLAYER,
                TravelPointRequest.Cmd, new TravelPointRequest(pvpPointId)));
        }
    }
}
