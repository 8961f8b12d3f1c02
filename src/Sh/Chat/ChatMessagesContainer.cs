/*
 * Holds one chat's messages, sorted newest first, and tidies them on each incoming batch. AddRange
 * drops nulls, ignored messages and ids already held, then merges and re-sorts. It then trims
 * replay posts and promotes a pending clan-war search notice before applying the filter. Listeners
 * hear OnBeforeNewMessages before the merge and OnAfterNewMessages with the accepted batch after
 * it. Clear and RemoveAll raise MessagesRemoved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.UnityUI;

namespace Sh.Chat
{
    public class ChatMessagesContainer
    {
        private const int _userReplaysPerChat = 3;

        public event Action OnBeforeNewMessages;
        public event Action<List<IChatMessage>> OnAfterNewMessages;
        public event Action MessagesRemoved;

        private readonly List<IChatMessage> _messages = new List<IChatMessage>();
        private readonly IChatMessageFilter _filter;

        public ChatMessagesContainer(IChatMessageFilter filter)
        {
            _filter = filter;
        }

        /// <summary>
        /// Sorts in descending order: the larger sort time comes first, and ties are broken by the
        /// larger id. For example, sort times 100 and 90 put 100 ahead.
        /// </summary>
        public static int MessagesComparator(IChatMessage lhs, IChatMessage rhs)
        {
            int result = -lhs.GetSortTime().CompareTo(rhs.GetSortTime());
            if (result == 0)
            {
                result = -lhs.GetId().CompareTo(rhs.GetId());
            }

            return result;
        }

        /// <summary>
        /// Rejects null, any message flagged to be ignored, and any whose id is already stored.
        /// </summary>
        private bool ShouldAddMessage(IChatMessage message)
        {
           return message != null && !_messages.Exists(element => element.GetId() == message.GetId()) && !message.ShouldBeIgnored()
                ;
        }

        /// <summary>
        /// Runs on the sorted list, so walking from index 0 sees the newest messages first. Each
        /// character keeps at most _userReplaysPerChat distinct replays, namely the newest ones.
        /// For example, replays A, B, A, C, D keep A, B, C and drop the second A and D. The loop
        /// iterates over a copy because it removes from the list.
        /// </summary>
        private void WorkWithNewMessages()
        {
            var charIdToReplaysForAllChats = new Dictionary<int, List<long>>();
            ClanChatMessageClanWarSearchStarted searchStarted = null;
            foreach (var message in _messages.ToList())
            {
                var replayChatMessage = message as IReplayChatMessage;
                if (replayChatMessage != null)
                {
                    var character = message.GetAuthor();
                    if (character.IsCharacter())
                    {
                        int characterId = character.GetCharacter().Id;
                        if (!charIdToReplaysForAllChats.ContainsKey(characterId))
                        {
                            charIdToReplaysForAllChats[characterId] = new List<long>();
                        }

                        if (charIdToReplaysForAllChats[characterId].Contains(replayChatMessage.GetReplayId()) || charIdToReplaysForAllChats[characterId].Count >= _userReplaysPerChat)
                        {
                            _messages.Remove(message);
                        }
                        else
                        {
                            charIdToReplaysForAllChats[characterId].Add(replayChatMessage.GetReplayId());
                        }
                    }
                }
            }

            // Walking from oldest to newest, each cancel marks the latest earlier start as
            // canceled. What remains in searchStarted is the newest start with no later cancel.
            for (int i = _messages.Count - 1; i >= 0; i--)
            {
                var message2 = _messages[i];
                var clanStarted = message2 as ClanChatMessageClanWarSearchStarted;
                if (clanStarted != null)
                {
                    searchStarted = clanStarted;
                }
                var searchCanceled = message2 as ClanChatMessageClanWarSearchCanceled;
                if (searchCanceled != null && searchStarted != null)
                {
                    searchStarted.SetCanceled();
                    searchStarted = null;
                }
            }

            // That start, unless already canceled or given its own sort time, is stamped with the
            // current server time and moved to the front, which keeps the newest-first order.
            if (searchStarted != null)
            {
                if (!searchStarted.Canceled && !searchStarted.HasCustomSortTime())
                {
                    _messages.Remove(searchStarted);
                    searchStarted.SetSortTime(GameTime.ServerTime);
                    _messages.Insert(0, searchStarted);
                }
            }
        }

        public void AddRange(IList<IChatMessage> messages)
        {
            if (messages.Count <= 0)
            {
                return;
            }

            // An empty or fully rejected batch raises no events.
            var result = messages.Where((message, i) => ShouldAddMessage(message)).ToList();
            if (result.Count > 0)
            {
                if (OnBeforeNewMessages != null)
                {
                    OnBeforeNewMessages();
                }

                _messages.AddRange(result);
                _messages.Sort(MessagesComparator);
                WorkWithNewMessages();
                // The filter runs after replay trimming, so filtered-out replays still counted
                // toward the per-character limit. The list passed to OnAfterNewMessages is the
                // accepted batch, which can include messages removed here.
                _messages.RemoveAll(message => !_filter.CheckEnabled(message));

                if (OnAfterNewMessages != null)
                {
                    OnAfterNewMessages(result);
                }
            }
        }

        public void Clear()
        {
            _messages.Clear();

            if (MessagesRemoved != null)
            {
                MessagesRemoved();
            }
        }

        public int Count
        {
            get { return _messages.Count; }
        }

        /// <summary>
        /// Returns the live list, so outside edits bypass sorting and events.
        /// </summary>
        public IList<IChatMessage> AsList()
        {
            return _messages;
        }

        public IChatMessage this[int index]
        {
            get { return _messages[index]; }
        }

        /// <summary>
        /// Raises MessagesRemoved even when nothing matched.
        /// </summary>
        public void RemoveAll(Func<IChatMessage, bool> checkFunction)
        {
            _messages.RemoveAll(message => checkFunction(message));
            if (MessagesRemoved != null)
            {
                MessagesRemoved();
            }
        }
    }
}
