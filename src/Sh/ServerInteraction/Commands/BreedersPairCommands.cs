using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The pairs a living room has just made are reported with their start times.
    /// </summary>
    public static class BreedersPairCommands
    {
        public static void ManagePairs(int roomId, IList<BreedersPair> pairs)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ManageBreedersPairRequest>(BaseRequest.Types.Type.MANAGE_BREEDERS_PAIR,
                ManageBreedersPairRequest.Cmd, new ManageBreedersPairRequest(roomId, pairs.Select(pair => pair.Save()).ToList())));
        }
    }
}
