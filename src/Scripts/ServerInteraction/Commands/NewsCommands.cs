/*
 * Links the admin messages to the server. A response's message list replaces the location's news.
 * Marking a message read or taking its reward sends a request under the matching request type,
 * carrying the message's id.
 */
using Sh;
using Sh.ServerInteraction;

namespace Scripts.ServerInteraction.Commands
{
    /// <summary>
    /// The player's news and mail (the admin messages) go to the location's news.
    /// </summary>
    public static class NewsCommands
    {
        public static void ProcessResponse(BaseResponse response)
        {
            // Without a location there is nowhere to keep the list, so the response is dropped.
            if (Game.LocationExists())
            {
                Game.Instance.Location.News.SetAdminMessages(response.GetExtension(AdminMessagesResponse.Cmd).MessagesList);
            }
        }

        public static void SetAdminMessageRead(int messageId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<AdminMessageIdRequest>(BaseRequest.Types.Type.SET_ADMIN_MESSAGE_READ,
                AdminMessageIdRequest.Cmd, new AdminMessageIdRequest(messageId)));
        }

        public static void TakeAdminMessageReward(int messageId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<AdminMessageIdRequest>(BaseRequest.Types.Type.GET_ADMIN_MESSAGE_REWARD,
                AdminMessageIdRequest.Cmd, new AdminMessageIdRequest(messageId)));
        }
    }
}
