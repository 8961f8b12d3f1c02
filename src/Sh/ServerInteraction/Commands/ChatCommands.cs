/*
 * Moves chat traffic between the server and the session's chat state. The three message handlers
 * differ only in the ChatType they give ProcessMessages, which picks that chat's mutable
 * controller and hands it the response's message list. Statuses and complaint results go straight
 * to the session's chat object. The Send* methods build a request and pass it to ServerConnector
 * with no callback attached, so nothing here waits for an answer.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Chat traffic: the Process* handlers hand server messages and statuses to the session's
    /// chats, the Send* methods send the player's messages, subscription and complaints.
    /// </summary>
    public static class ChatCommands
    {
        public static void ProcessChatMessages(BaseResponse baseResponse)
        {
            ProcessMessages(baseResponse, ChatType.GLOBAL);
        }

        public static void ProcessTourneyChatMessages(BaseResponse baseResponse)
        {
            ProcessMessages(baseResponse, ChatType.TOURNEY);
        }

        public static void ProcessClanWarChatMessages(BaseResponse baseResponse)
        {
            ProcessMessages(baseResponse, ChatType.CLAN_WAR);
        }

        /// <summary>
        /// Shared by the three message handlers; the chat type alone decides which controller gets
        /// the batch, so tourney messages never reach the global chat's controller.
        /// </summary>
        private static void ProcessMessages(BaseResponse baseResponse, ChatType chatType)
        {
            ChatMessagesResponse response = baseResponse.GetExtension(ChatMessagesResponse.Cmd);
            Main.Instance.Session.Chat.GetMutableChatController(chatType).ProcessNewMessages(response.MessagesList);
        }

        public static void ProcessChatStatus(BaseResponse baseResponse)
        {
            ChatStatusResponse response = baseResponse.GetExtension(ChatStatusResponse.Cmd);
            Main.Instance.Session.Chat.ProcessStatus(response.StatusesList);
        }

        public static void ProcessComplainResult(BaseResponse baseResponse)
        {
            ComplainChatMsgResultResponse response = baseResponse.GetExtension(ComplainChatMsgResultResponse.Cmd);
            Main.Instance.Session.Chat.ProcessComplainResult(response.ResultType);
        }

        /// <summary>
        /// The request has no body; its type alone carries what is asked.
        /// </summary>
        public static void SendSubscribe()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.SUBSCRIBE_ON_CHAT));
        }

        /// <summary>
        /// Each chat has its own request type; the body is the same for all.
        /// </summary>
        public static void SendChatMessage(ChatType chatType, ChatMsgBody body)
        {
            BaseRequest.Types.Type type;
            // Only TOURNEY and CLAN_WAR have their own request types; GLOBAL and any other chat
            // type fall to the default and go out as SEND_CHAT_MSG.
            switch (chatType)
            {
                case ChatType.TOURNEY:
                    type = BaseRequest.Types.Type.SEND_TOURNEY_CHAT_MSG;
                    break;
                case ChatType.CLAN_WAR:
                    type = BaseRequest.Types.Type.SEND_CLAN_WAR_CHAT_MSG;
                    break;
                default:
                    type = BaseRequest.Types.Type.SEND_CHAT_MSG;
                    break;
            }
            ServerConnector.Instance.Send(new ExtendedGameRequest<SendChatMsgRequest>(type, SendChatMsgRequest.Cmd, new SendChatMsgRequest(body)));
        }

        /// <summary>
        /// Both the message id and its author's game id go in the request, so a caller needs both
        /// at hand to complain.
        /// </summary>
        public static void SendComplainChatMessage(long messageId, int authorGameId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ComplainChatMsgRequest>(BaseRequest.Types.Type.COMPLAIN_CHAT_MSG,
                ComplainChatMsgRequest.Cmd, new ComplainChatMsgRequest(messageId, authorGameId)));
        }
    }
}
