// Stand-in for the game's server (not the real product): the chat of a started tourney (the
// tourneys are Events.cs's: one a player, with the server's rivals). Its first rival greets the
// tourney when it starts; the player's messages come back to the player.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type SEND_TOURNEY_CHAT_MSG, BaseResponse.Types.Type TOURNEY_CHAT_MESSAGES
        private const int RequestSendTourneyChatMessage = 251;
        private const int ResponseTourneyChatMessages = 107;
        // SimpleMsgBody's extension field of ChatMsgBody
        private const int SimpleChatBodyField = 101;
        public const string TourneyRivalGreeting = "Good luck to all!";

        // Per player: the chat of the tourney they play now.
        private readonly Dictionary<int, TourneyChat> _tourneyChats = new Dictionary<int, TourneyChat>();

        private List<WireWriter> AnswerTourneyChat(Player player, int type, int number, WireMessage request)
        {
            if (type != RequestSendTourneyChatMessage)
            {
                return null;
            }
            WireWriter response = new WireWriter();
            TourneyChat chat = StartedTourneyChat(player);
            if (chat != null)
            {
                byte[] message = ChatMessage(player, request.GetMessage(SendChatMessageRequestField));
                chat.Messages.Add(message);
                chat.Had = chat.Messages.Count;
                response.Bytes(1, message);
            }
            return new List<WireWriter> { Header(ResponseTourneyChatMessages, number).Message(ChatMessagesResponseField, response) };
        }

        /// <summary>
        /// The chat of the player's started tourney (a new one for a new tourney, with its first
        /// rival's greeting), or null while the player plays none.
        /// </summary>
        private TourneyChat StartedTourneyChat(Player player)
        {
            int[] entry;
            if (!_tourneyEntries.TryGetValue(player.GameId, out entry) || entry[1] + TourneyWaitSeconds > Now())
            {
                return null;
            }
            TourneyChat chat;
            if (!_tourneyChats.TryGetValue(player.GameId, out chat) || chat.JoinTime != entry[1])
            {
                WireWriter rival = new WireWriter().Int(1, TourneyRivalFirstId).String(2, "Rival 1").Int(3, 1).Int(4, 0).Int(5, 1);
                chat = new TourneyChat { JoinTime = entry[1] };
                chat.Messages.Add(new WireWriter()
                        .Int(1, ++_lastChatMessageId)
                        .Int(2, entry[1] + TourneyWaitSeconds)
                        .Message(3, new WireWriter().Message(SimpleChatBodyField, new WireWriter().String(1, TourneyRivalGreeting)))
                        .Message(4, new WireWriter().Int(1, ChatAuthorCharacter).Message(PlayerChatAuthorField, new WireWriter()
                                .Message(1, new WireWriter().Message(1, rival))))
                        .ToArray());
                _tourneyChats[player.GameId] = chat;
            }
            return chat;
        }

        /// <summary>
        /// Adds to a player's answer the messages of their started tourney's chat they have not had.
        /// </summary>
        private void AddNewTourneyChatMessages(Player player, WireWriter answer)
        {
            TourneyChat chat = StartedTourneyChat(player);
            if (chat == null || chat.Had >= chat.Messages.Count)
            {
                return;
            }
            WireWriter response = new WireWriter();
            chat.Messages.GetRange(chat.Had, chat.Messages.Count - chat.Had).ForEach(message => response.Bytes(1, message));
            chat.Had = chat.Messages.Count;
            answer.Message(1, Header(ResponseTourneyChatMessages, 0).Message(ChatMessagesResponseField, response));
        }

        private class TourneyChat
        {
            public int JoinTime;
            // How many of the messages the player has had.
            public int Had;
            public readonly List<byte[]> Messages = new List<byte[]>();
        }
    }
}
