/*
 * Both public methods build a CLIENT_STATISTICS payload and queue it through the one private Send.
 * Only customization clicks fill in the category and item id, and common statistics leave them
 * null.
 */
using Sh.Settings;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Reports of what the player opened or clicked, for the server's statistics.
    /// </summary>
    public static class StatisticsCommands
    {
        public static void SendCommonStatistics(ClientStatisticsType type)
        {
            Send(new ClientStatisticsRequest(type, null, null));
        }

        public static void SendCustomizationItemSelected(CustomizeCastleType category, int itemId)
        {
            Send(new ClientStatisticsRequest(ClientStatisticsType.CUSTOMIZE_ITEM_CLICKED, category, itemId));
        }

        private static void Send(ClientStatisticsRequest request)
        {
            // Reports go through the ordered queue like any other game request, so each one waits
            // behind the requests queued before it.
            ServerConnector.Instance.Send(new ExtendedGameRequest<ClientStatisticsRequest>(BaseRequest.Types.Type.CLIENT_STATISTICS,
                ClientStatisticsRequest.Cmd, request));
        }
    }
}
