/*
 * Shared base for a chat channel's controller. It owns the message container, the new-message
 * counter and two cooldown trackers, and wraps each outgoing send in checks before handing it to a
 * subclass hook. Public TrySend methods first ask CheckBan. For simple and replay messages they
 * also check the matching cooldown, and only then call the protected Impl method. Simple and
 * replay sends also start a local cooldown afterwards, while server updates replace a cooldown's
 * status through the Update methods. Helpers build warning and welcome messages timed just after
 * the newest entry of a newest-first list.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Chat
{
    public abstract class BaseChatController : IChatController
    {
        private readonly ChatType _chatType;

        private readonly ChatMessagesContainer _messages;

        private readonly ChatBanChecker _banChecker;

        private readonly CooldownProvider _replayCooldown;

        private readonly CooldownProvider _simpleMessageCooldown;

        protected readonly ChatNewMessagesProvider.Mutable NewMessages;

        /// <summary>
        /// Built by the first CreateWelcomeMessage call and reused on every later call.
        /// </summary>
        private IChatMessage _welcomeMessage;
        /// <summary>
        /// Fixed ids shared by every welcome message (0) and every warning message (-10) built in
        /// this class.
        /// </summary>
        private const int WelcomeMessageId = 0;
        private const int WarningMessageId = -10;

        public abstract bool IsAvailable();

        public abstract void ProcessNewMessages([NotNull] IList<ChatMsg> messages);

        public abstract void ProcessFakeEmptyMessages();

        protected abstract bool MustCheckBan();

        protected abstract bool TrySendSimpleMessageImpl(string text);

        /// <summary>
        /// Cooldowns default to 0, which leaves the local cooldown step inactive until a server
        /// status supplies a configured value. A null filter means every message is kept. A caller
        /// may pass its own counter, such as ClanWarChatNewMessagesProvider.
        /// </summary>
        protected BaseChatController(ChatBanChecker banChecker, ChatType chatType, int replayCooldown = 0, int simpleMessageCooldown = 0, IChatMessageFilter filter = null, ChatNewMessagesProvider.Mutable newMessagesProvider = null)
        {
            _chatType = chatType;
            _messages = new ChatMessagesContainer(filter ?? ChatMessageFilterAlwaysTrue.Instance);
            _banChecker = banChecker;
            _replayCooldown = new CooldownProvider(chatType, replayCooldown);
            _simpleMessageCooldown = new CooldownProvider(chatType, simpleMessageCooldown);
            NewMessages = newMessagesProvider ?? new ChatNewMessagesProvider.Mutable();
        }

        public ChatType GetChatType()
        {
            return _chatType;
        }

        public ChatMessagesContainer GetMessages()
        {
            return _messages;
        }

        /// <summary>
        /// Adopts the server's status together with its configured cooldown, which later local
        /// cooldowns then reuse.
        /// </summary>
        public void UpdateReplayCooldown(MsgCooldownStatus status)
        {
            _replayCooldown.UpdateReplayStatus(status);
        }

        public ICooldownProvider GetReplayCooldown()
        {
            return _replayCooldown;
        }

        public void UpdateSimpleMessageCooldown(MsgCooldownStatus status)
        {
            _simpleMessageCooldown.UpdateReplayStatus(status);
        }

        public ICooldownProvider GetSimpleMessageCooldown()
        {
            return _simpleMessageCooldown;
        }

        public void UpdateNewMessagesCount(int newCount)
        {
            NewMessages.SetNewMessagesCount(newCount);
        }

        public IChatNewMessagesProvider GetNewMessages()
        {
            return NewMessages;
        }

        public virtual void Subscribe()
        {
        }

        /// <summary>
        /// True means the send must be blocked. Because of the short-circuit, the ban checker is
        /// only consulted when the subclass asks for it.
        /// </summary>
        private bool CheckBan()
        {
            return MustCheckBan() && _banChecker.Check();
        }

        public virtual void CheckState()
        {
        }

        /// <summary>
        /// Default for chat types that cannot carry this kind of message: it logs an error and
        /// reports failure. Subclasses override the ones they support, and the other Impl defaults
        /// below follow the same pattern.
        /// </summary>
        protected virtual bool TrySendReplayMessageImpl(long replayId, string text, CopiedLocationChanges copiedLocationChanges)
        {
            Logger.Error("TrySendReplayMessageImpl unexpected chatType " + GetChatType());
            return false;
        }

        protected virtual bool TrySendEquipmentMessageImpl(EquipmentEntry equipment, string text)
        {
            Logger.Error("TrySendEquipmentMessageImpl unexpected chatType " + GetChatType());
            return false;
        }

        protected virtual bool TrySendEquipmentViewMessageImpl(int equipmentViewId, string text)
        {
            Logger.Error("TrySendEquipmentViewMessageImpl unexpected chatType " + GetChatType());
            return false;
        }

        protected virtual bool TrySendRuneMessageImpl(int equipmentViewId, string text)
        {
            Logger.Error("TrySendRuneMessageImpl unexpected chatType " + GetChatType());
            return false;
        }

        protected virtual bool TrySendResourceMessageImpl(ResourceType resource, int count, string text)
        {
            Logger.Error("TrySendResourceMessageImpl unexpected chatType " + GetChatType());
            return false;
        }

        protected virtual bool TrySendGemstoneMessageImpl(GemstoneEntry gemstone, string text)
        {
            Logger.Error("TrySendGemstoneMessageImpl unexpected chatType " + GetChatType());
            return false;
        }

        protected virtual bool TrySendCraftPieceMessageImpl(CraftPiece craftPiece, int count, string text)
        {
            Logger.Error("TrySendCraftPieceMessageImpl unexpected chatType " + GetChatType());
            return false;
        }

        /// <summary>
        /// Checks the ban, then the cooldown, then calls the subclass send, skipping each step once
        /// an earlier one fails. The cooldown start runs whether or not the send went through, so
        /// with a configured cooldown a blocked attempt also restarts the wait.
        /// </summary>
        public bool TrySendSimpleMessage(string text)
        {
            bool result = !CheckBan();
            result = result && !_simpleMessageCooldown.IsUnderCooldown() && TrySendSimpleMessageImpl(text);
            _simpleMessageCooldown.TryCreateLocalReplayCooldownStatus();
            return result;
        }

        /// <summary>
        /// Same order of checks as simple messages, but here the local cooldown starts only after
        /// the subclass reports a successful send.
        /// </summary>
        public bool TrySendReplayMessage(long replayId, string text, CopiedLocationChanges copiedLocationChanges)
        {
            if (CheckBan())
            {
                return false;
            }

            if (_replayCooldown.IsUnderCooldown())
            {
                return false;
            }

            if (!TrySendReplayMessageImpl(replayId, text, copiedLocationChanges))
            {
                return false;
            }

            _replayCooldown.TryCreateLocalReplayCooldownStatus();
            return true;
        }

        /// <summary>
        /// Equipment, view, rune, resource, gemstone and craft-piece sends only check the ban; no
        /// cooldown applies to them.
        /// </summary>
        public bool TrySendEquipmentMessage(EquipmentEntry equipment, string text)
        {
	        return !CheckBan() && TrySendEquipmentMessageImpl(equipment, text);
        }

        public bool TrySendEquipmentViewMessage(int equipmentViewId, string text)
        {
	        return !CheckBan() && TrySendEquipmentViewMessageImpl(equipmentViewId, text);
        }

        public bool TrySendRuneMessage(int runeId, string text)
        {
            return !CheckBan() && TrySendRuneMessageImpl(runeId, text);
        }

        public bool TrySendResourceMessage(ResourceType resource, int count, string text)
        {
	        return !CheckBan() && TrySendResourceMessageImpl(resource, count, text);
        }

        public bool TrySendGemstoneMessage(GemstoneEntry gemstone, string text)
        {
	        return !CheckBan() && TrySendGemstoneMessageImpl(gemstone, text);
        }

        public bool TrySendCraftPieceMessage(CraftPiece craftPiece, int count, string text)
        {
	        return !CheckBan() && TrySendCraftPieceMessageImpl(craftPiece, count, text);
        }

        /// <summary>
        /// Index 0 is read as the newest message, matching the container's newest-first order. The
        /// warning is stamped one unit after it, so a latest time of 500 gives 501. With no
        /// messages, the current server time is used instead.
        /// </summary>
        protected static IChatMessage CreateWarningChatMessage(IList<IChatMessage> newMessages, string text)
        {
            if (newMessages.Count > 0)
            {
                var latestMessage = newMessages[0];
                return WarningChatMessage.CreateWarningChatMessage(WarningMessageId, latestMessage.GetTime() + 1, text);
            }

            return WarningChatMessage.CreateWarningChatMessage(WarningMessageId, GameTime.ServerTime, text);
        }

        /// <summary>
        /// Only the first call builds the message; later calls return the cached one and ignore
        /// their arguments. With messages present, it is timed one unit after the newest. With none
        /// and no texts, the shared WelcomeChatMessage.Instance is used. With none but some text,
        /// it gets time 0.
        /// </summary>
        protected IChatMessage CreateWelcomeMessage(List<IChatMessage> newMessages, string header = null, string description = null)
        {
            if (_welcomeMessage == null)
            {
                if (newMessages.Count > 0)
                {
                    var latestMessage = newMessages[0];
                    _welcomeMessage = WelcomeChatMessage.CreateWelcomeMessage(WelcomeMessageId, latestMessage.GetTime() + 1, header, description);
                }
                else if (header == null && description == null)
                {
                    _welcomeMessage = WelcomeChatMessage.Instance;
                }
                else
                {
                    _welcomeMessage = WelcomeChatMessage.CreateWelcomeMessage(WelcomeMessageId, 0, header, description);
                }
            }

            return _welcomeMessage;
        }

        public virtual void UpdateGameTime()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
