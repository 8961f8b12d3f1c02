using Sh.ServerInteraction.Commands;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// A visit to another player's castle, as it is or with the changes copied from a battle; the
    /// answer is a location, loaded like our own.
    /// </summary>
    public static class VisitPlayerCommand
    {
        public static IServerCommandHandler CreateHandler()
        {
            return LocationResponseCommand.CreateHandler();
        }

        public static void Send(int playerId)
        {
            SendWithChanges(playerId, null);
        }

        public static void SendWithChanges(int playerId, CopiedLocationChanges locationChanges)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<VisitPlayerRequest>(BaseRequest.Types.Type.VISIT_PLAYER,
                VisitPlayerRequest.Cmd, new VisitPlayerRequest(playerId, locationChanges)));
        }
    }
}
