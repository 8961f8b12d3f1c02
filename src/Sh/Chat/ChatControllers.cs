/*
 * Provides the chat controllers for each chat type on top of BaseChatController. The global,
 * tourney and clan war chats share one path. ProcessNewMessages turns the server's ChatMsg list
 * into messages, sorts them, counts the unread ones, appends a welcome entry and adds the batch to
 * the stored messages. Their sends build a body with ChatFactory and send it by chat type through
 * ChatCommands. The clan chat instead mirrors the clan manager's events: it subscribes once on the
 * first game time update, unsubscribes in Dispose, and sends through the clan manager.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Clans;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;

namespace Sh.Chat
{
    /// <summary>
    /// Base for the chats whose messages come from the server as ChatMsg lists (global, tourney,
    /// clan war): they are built with ChatFactory, stored newest first, and messages of other
    /// players add to the unread count.
    /// </summary>
    public abstract class ServerChatController : BaseChatController
    {
        protected ServerChatController(ChatBanChecker banChecker, ChatType chatType, ChatNewMessagesProvider.Mutable newMessagesProvider = null)
            : base(banChecker, chatType, newMessagesProvider: newMessagesProvider)
        {
        }

        public override void ProcessNewMessages(IList<ChatMsg> messages)
        {
            // Messages the factory cannot build come back null and are dropped here, so they are
            // never sorted, stored or counted.
            List<IChatMessage> newMessages = messages.Select(ChatFactory.CreateMessage).Where(message => message != null).ToList();
            newMessages.Sort(ChatMessagesContainer.MessagesComparator);
            // The unread count covers only messages by other players that are not ignored, and it
            // is taken before the welcome entry is added. For example, a batch of three messages,
            // one by the player and one ignored, adds one.
            int unread = newMessages.Count(message => !message.GetAuthor().IsSessionOwner() && !message.ShouldBeIgnored());
            // The welcome entry is built from the sorted batch and appended after sorting, so it
            // is the last entry of the batch as added.
            newMessages.Add(CreateWelcomeMessage(newMessages));
            GetMessages().AddRange(newMessages);
            // The count is only raised, and only when the batch holds unread messages; an empty
            // batch, or one of only the player's own messages, leaves it as it was.
            if (unread > 0)
            {
                UpdateNewMessagesCount(NewMessages.GetCount() + unread);
            }
        }

        /// <summary>
        /// A chat with no messages still shows its welcome entry.
        /// </summary>
        public override void ProcessFakeEmptyMessages()
        {
            // Only an empty list gets the welcome entry, so repeated calls add no duplicate once
            // any message or welcome entry is stored.
            if (GetMessages().Count == 0)
            {
                GetMessages().AddRange(new List<IChatMessage> {CreateWelcomeMessage(new List<IChatMessage>())});
            }
        }

        protected override bool TrySendSimpleMessageImpl(string text)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateSimpleChatMessageBody(text));
            // Returns true as soon as the command is sent; no server answer is awaited here.
            return true;
        }
    }

    /// <summary>
    /// The chat of all players. The player subscribes to it when the chat panel opens.
    /// </summary>
    public class GlobalChatController : ServerChatController
    {
        /// <summary>
        /// Keeps the subscribe command to one send per controller; nothing here resets it.
        /// </summary>
        private bool _subscribed;

        public GlobalChatController(ChatBanChecker banChecker) : base(banChecker, ChatType.GLOBAL)
        {
        }

        public override bool IsAvailable()
        {
            return true;
        }

        protected override bool MustCheckBan()
        {
            return true;
        }

        public override void Subscribe()
        {
            if (_subscribed)
            {
                return;
            }
            // The flag is set before sending, so a repeated call returns early even while the
            // first subscription is still under way.
            _subscribed = true;
            ChatCommands.SendSubscribe();
        }

        /// <summary>
        /// Each typed send builds its own body through ChatFactory and sends it with this chat's
        /// type, in the same way as a simple message.
        /// </summary>
        protected override bool TrySendReplayMessageImpl(long replayId, string text, CopiedLocationChanges copiedLocationChanges)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateReplayChatMessageBody(replayId, text, copiedLocationChanges));
            return true;
        }

        protected override bool TrySendEquipmentMessageImpl(EquipmentEntry equipment, string text)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateEquipmentChatMessageBody(equipment, text));
            return true;
        }

        protected override bool TrySendEquipmentViewMessageImpl(int equipmentViewId, string text)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateEquipmentViewChatMessageBody(equipmentViewId, text));
            return true;
        }

        protected override bool TrySendRuneMessageImpl(int runeId, string text)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateRuneChatMessageBody(runeId, text));
            return true;
        }

        protected override bool TrySendResourceMessageImpl(ResourceType resource, int count, string text)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateResourceChatMessageBody(resource, count, text));
            return true;
        }

        protected override bool TrySendGemstoneMessageImpl(GemstoneEntry gemstone, string text)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateGemstoneChatMessBody(gemstone, text));
            return true;
        }

        protected override bool TrySendCraftPieceMessageImpl(CraftPiece craftPiece, int count, string text)
        {
            ChatCommands.SendChatMessage(GetChatType(), ChatFactory.CreateCraftPieceChatMessBody(craftPiece, count, text));
            return true;
        }
    }

    /// <summary>
    /// The chat of the tourney's participants, open while the tourney state lets them write.
    /// </summary>
    public class TourneyChatController : ServerChatController
    {
        public TourneyChatController(ChatBanChecker banChecker) : base(banChecker, ChatType.TOURNEY)
        {
        }

        public override bool IsAvailable()
        {
            // Availability follows the tourney's current state, so it can change between calls.
            return Main.Instance.Session.TourneyManager.GetState().GetUiHelper().ChatAvailable();
        }

        protected override bool MustCheckBan()
        {
            return true;
        }

    }

    /// <summary>
    /// The chat of the clans fighting one clan war, open until the war's chat delay runs out.
    /// </summary>
    public class ClanWarChatController : ServerChatController
    {
        /// <summary>
        /// Unlike the global and tourney chats, this chat gives the base its own new-messages
        /// provider.
        /// </summary>
        public ClanWarChatController(ChatBanChecker banChecker) : base(banChecker, ChatType.CLAN_WAR, new ClanWarChatNewMessagesProvider())
        {
        }

        public override bool IsAvailable()
        {
            return Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsChatAvailable();
        }

        protected override bool MustCheckBan()
        {
            return true;
        }

        /// <summary>
        /// The messages of a finished war are dropped.
        /// </summary>
        public override void CheckState()
        {
            // Once the war chat is unavailable, the stored messages and the unread count are
            // reset. While it is available nothing changes, so calling this often is harmless.
            if (!IsAvailable())
            {
                GetMessages().Clear();
                UpdateNewMessagesCount(0);
            }
        }
    }

    /// <summary>
    /// The clan chat shows the player's clan events: each event's chat entry is added when the
    /// event arrives and removed with it. Sending goes through the clan manager.
    /// </summary>
    public class ClanChatController : BaseChatController
    {
        /// <summary>
        /// Records whether the clan events were joined, so Dispose detaches handlers only when they
        /// were attached.
        /// </summary>
        private bool _subscribed;

        public ClanChatController(ChatBanChecker banChecker, ClanChatMessageFilter filter) : base(banChecker, ChatType.CLAN, filter: filter)
        {
            // The filter is passed to the base and also kept here, exposed through the filter
            // interface.
            Filter = filter;
        }

        public IClanChatMessageFilter Filter { get; private set; }

        private static ClanManager ClanManager
        {
            get { return Main.Instance.Session.ClanManager; }
        }

        public override bool IsAvailable()
        {
            return ClanManager.IsPlayerInClan();
        }

        protected override bool MustCheckBan()
        {
            return false;
        }

        /// <summary>
        /// The clan manager is created after the chat, so the clan events are joined on the first
        /// time step.
        /// </summary>
        public override void UpdateGameTime()
        {
            if (_subscribed)
            {
                return;
            }
            // Set before the handlers are attached, so the subscription happens once however often
            // game time updates.
            _subscribed = true;
            Clans.ClanEvents events = ClanManager.GetClanEvents();
            events.EventsAdded += OnEventsAdded;
            events.EventsRemoved += OnEventsRemoved;
            events.EventsCleared += OnEventsCleared;
            // Events present before subscribing go through the same path as new ones, so the chat
            // starts with the clan's current events.
            OnEventsAdded(events.AsList());
        }

        private void OnEventsAdded(ReadOnlyCollection<IClanEvent> events)
        {
            // Events with no chat entry give null and are dropped; if none remain, the messages
            // and the count are left untouched.
            List<IChatMessage> messages = events.Select(clanEvent => clanEvent.CreateClanChatMessage()).Where(message => message != null).ToList();
            if (messages.Count == 0)
            {
                return;
            }
            messages.Sort(ChatMessagesContainer.MessagesComparator);
            GetMessages().AddRange(messages);
            // Here only the author decides unread; ignored authors are not excluded as they are in
            // the server chats.
            int unread = messages.Count(message => !message.GetAuthor().IsSessionOwner());
            UpdateNewMessagesCount(NewMessages.GetCount() + unread);
        }

        private void OnEventsRemoved(ReadOnlyCollection<IClanEvent> events)
        {
            // A stored message goes when its id equals the id of any removed event, since each
            // entry carries its event's id.
            GetMessages().RemoveAll(message => events.Any(clanEvent => clanEvent.Id == message.GetId()));
        }

        private void OnEventsCleared()
        {
            GetMessages().Clear();
            UpdateNewMessagesCount(0);
        }

        /// <summary>
        /// Clan messages never arrive as server chat lists, so both server paths do nothing for
        /// this chat.
        /// </summary>
        public override void ProcessNewMessages(IList<ChatMsg> messages)
        {
        }

        public override void ProcessFakeEmptyMessages()
        {
        }

        public override void Dispose()
        {
            // Without a subscription there are no handlers to detach.
            if (!_subscribed)
            {
                return;
            }
            Clans.ClanEvents events = ClanManager.GetClanEvents();
            events.EventsAdded -= OnEventsAdded;
            events.EventsRemoved -= OnEventsRemoved;
            events.EventsCleared -= OnEventsCleared;
        }

        protected override bool TrySendSimpleMessageImpl(string text)
        {
            // The send is handed to the clan manager, and true is returned without reading any
            // result from it.
            ClanManager.TrySendChatMessage(text);
            return true;
        }

        protected override bool TrySendReplayMessageImpl(long replayId, string text, CopiedLocationChanges copiedLocationChanges)
        {
            ClanManager.TrySendReplayChatMessage(replayId, text, copiedLocationChanges);
            return true;
        }

        protected override bool TrySendEquipmentMessageImpl(EquipmentEntry equipment, string text)
        {
            ClanManager.TrySendEquipmentChatMessage(equipment, text);
            return true;
        }

        protected override bool TrySendEquipmentViewMessageImpl(int equipmentViewId, string text)
        {
            ClanManager.TrySendEquipmentViewChatMessage(equipmentViewId, text);
            return true;
        }

        protected override bool TrySendRuneMessageImpl(int runeId, string text)
        {
            ClanManager.TrySendRuneChatMessage(runeId, text);
            return true;
        }

        protected override bool TrySendResourceMessageImpl(ResourceType resource, int count, string text)
        {
            ClanManager.TrySendResourceChatMessage(resource, count, text);
            return true;
        }

        protected override bool TrySendGemstoneMessageImpl(GemstoneEntry gemstone, string text)
        {
            ClanManager.TrySendGemstoneChatMessage(gemstone, text);
            return true;
        }

        protected override bool TrySendCraftPieceMessageImpl(CraftPiece craftPiece, int count, string text)
        {
            ClanManager.TrySendCraftPieceChatMessage(craftPiece, count, text);
            return true;
        }
    }
}
