/*
 * Coordinates the game's chat channels. ChatController owns the global, clan, tourney and clan war
 * controllers, routes sends and status updates to them by chat type, and keeps the GUI unread
 * counter current. A single ban checker is shared by all channels and is updated from server
 * status lists. A blacklist of character ids persists in shared data as a semicolon-joined string.
 * The controller forwards time steps to every channel, and because its constructor subscribes to
 * each channel's new-message event and to the time updater, Dispose must be called to detach them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Chat {
    /// <summary>
    /// When a ban is active, shows an attention dialog and returns true; otherwise it shows nothing
    /// and returns false.
    /// </summary>
    public class ChatBanChecker {
        protected BannedChatStatus BannedChatStatus;

        public bool Check() {
            if (!IsBanned()) {
                return false;
            }

            SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitOkDialog(
                Localization.Get("LID.Attention"),
                GetLocalizedBanMessage(), Localization.Get("LID.Ok"));
            return true;
        }

        private bool IsBanned() {
            // A ban counts as active up to and including its finish second; a null status means
            // not banned.
            return BannedChatStatus != null && (BannedChatStatus.BanFinishTime >= GameTime.ServerTime);
        }

        private string GetLocalizedBanMessage() {
            if (BannedChatStatus == null) {
                return string.Empty;
            }

            // Non-LID reasons are shown as raw text. LID reasons are localization keys, falling
            // back to a default key when empty, and receive the remaining time as an argument; for
            // example, finish 1000 and server time 400 pass 600 seconds to the formatter.
            return BannedChatStatus.ReasonType != BanReasonType.LID
                ? BannedChatStatus.Reason
                : Localization.Get(
                    string.IsNullOrEmpty(BannedChatStatus.Reason) || string.IsNullOrEmpty(BannedChatStatus.Reason)
                        ? "LID.Chat.Send.Fail.Reason.Ban"
                        : BannedChatStatus.Reason,
                    DateUtils.FormatSeconds(BannedChatStatus.BanFinishTime - GameTime.ServerTime, 3));
        }
    }

    /// <summary>
    /// Subclass that lets the owning controller replace the ban status; passing null clears the
    /// ban.
    /// </summary>
    public class MutableChatBanChecker: ChatBanChecker {
        public void UpdateState(BannedChatStatus state) {
            BannedChatStatus = state;
        }
    }

    public class ChatBlackList {
        private const string BlackListSharedDataName = "CHAT_BLACK_LIST";

        /// <summary>
        /// Character ids in insertion order; Contains scans this list linearly.
        /// </summary>
        private readonly List<int> _blackList = new List<int>();
        private readonly ChatController _chatController;

        public ChatBlackList(ChatController chatController) {
            _chatController = chatController;
            Load();
        }

        private void Load() {
            // Stored as ids joined by ';'. Entries that fail to parse as integers are skipped, so
            // an empty or missing value gives an empty list.
            var blacklistAsJoinedString = SharedData.Common.LoadString(BlackListSharedDataName, string.Empty);
            _blackList.Clear();
            foreach (string element in blacklistAsJoinedString.Split(';')) {
                int elementAsInt;
                if (int.TryParse(element, out elementAsInt)) {
                    _blackList.Add(elementAsInt);
                }
            }
        }

        private void Save() {
            StringBuilder builder = new StringBuilder();
            foreach (var id in _blackList) {
                builder.Append(id).Append(';');
            }
            // Trims the trailing separator, so ids 12 and 34 are saved as "12;34"; an empty list
            // saves an empty string.
            SharedData.Common.SaveString(BlackListSharedDataName, builder.Length <= 0 ? String.Empty : builder.ToString(0, builder.Length - 1));
        }

        public void Add(int characterId) {
            _blackList.Add(characterId);
            Save();

            // cleanup
            ChatMessagesContainer container = _chatController.GetMessages(ChatType.GLOBAL);
            container.RemoveAll(message => message.ShouldBeIgnored());
        }

        public bool Contains(int characterId) {
            return _blackList.Contains(characterId);
        }
    }

    public class ChatController {
        // fields
        private readonly MutableChatBanChecker _banChecker;

        // chats
        public readonly ChatBlackList BlackList;
        /// <summary>
        /// Indexed by chat type minus one, so this list order must match the ChatType numbering.
        /// </summary>
        protected readonly List<BaseChatController> AllChats;
        private readonly GlobalChatController _global;
        private readonly ClanChatController _clan;
	    private readonly TourneyChatController _tourney;
	    private readonly ClanWarChatController _clanWar;

	    /// <summary>
	    /// The constructor is protected, so instances come from a subclass such as
	    /// MutableChatController.
	    /// </summary>
	    protected ChatController() {
            _banChecker = new MutableChatBanChecker();

	        // BlackList only loads from storage here; it uses this controller later, when Add
	        // prunes messages.
	        BlackList = new ChatBlackList(this);

	        _global = new GlobalChatController(_banChecker);
	        _clan = new ClanChatController(_banChecker, new ClanChatMessageFilter());
			_tourney = new TourneyChatController(_banChecker);
		    _clanWar = new ClanWarChatController(_banChecker);

	        AllChats = new List<BaseChatController> {
	            _global,
	            _clan,
				_tourney,
			    _clanWar
	        };

			foreach (BaseChatController chat in AllChats) {
                // Any channel's new-message event triggers a recount across all channels.
                chat.GetNewMessages().OnNewMessages += DispatchNewMessages;
            }
	            
            Main.Instance.TimeUpdater.TimeStepPerformed += UpdateGameTime;
        }
        

        // public interfaces
        public IChatController Global { get { return _global; } }
        public IChatController Clan { get { return _clan; } }
		public IChatController Tourney { get { return _tourney; } }
		public IChatController ClanWar { get { return _clanWar; } }
        
        // methods
        public void Dispose() {
            foreach (BaseChatController chat in AllChats) {
                chat.GetNewMessages().OnNewMessages -= DispatchNewMessages;
                chat.Dispose();
            }
            Main.Instance.TimeUpdater.TimeStepPerformed -= UpdateGameTime;
        }
        
        private void UpdateGameTime() {
            for (int i = 0; i < AllChats.Count; i++) {
                BaseChatController chat = AllChats[i];
                chat.UpdateGameTime();
            }
        }

        protected int CastChatTypeToIndex(ChatType chatType) {
            // For example, an enum value of 1 maps to index 0; a value of 0, or one above the
            // channel count, would throw on lookup.
            return (int)chatType - 1;
        }

        public IChatController this[ChatType type] {
            get { return AllChats[CastChatTypeToIndex(type)]; }
        }

        public ChatMessagesContainer GetMessages(ChatType type) {
            return this[type].GetMessages();
        }

        public bool TrySendSimpleChatMessage(string text, ChatType chatType) {
            // Null or empty text is rejected before the channel is consulted.
            return !String.IsNullOrEmpty(text)
                && this[chatType].TrySendSimpleMessage(text);
        }

        public bool TrySendReplayMessage(long replayId, string text, CopiedLocationChanges copiedLocationChanges, ChatType chatType) {
            return this[chatType].TrySendReplayMessage(replayId, text, copiedLocationChanges);
        }

        public bool TrySendEquipmentMessage(EquipmentEntry equipment, string text, ChatType chatType) {
            return this[chatType].TrySendEquipmentMessage(equipment, text);
        }

        public bool TrySendEquipmentViewMessage(int equipmentViewId, string text, ChatType chatType) {
	        return this[chatType].TrySendEquipmentViewMessage(equipmentViewId, text);
        }

        public bool TrySendRuneMessage(int runeId, string text, ChatType chatType) {
	        return this[chatType].TrySendRuneMessage(runeId, text);
        }

        public bool TrySendResourceMessage(ResourceType resource, string text, int count, ChatType chatType) {
            return this[chatType].TrySendResourceMessage(resource, count, text);
        }

        public bool TrySendGemstoneMessage(GemstoneEntry gemstone, string text, ChatType chatType) {
            return this[chatType].TrySendGemstoneMessage(gemstone, text);
        }

        public bool TrySendCraftPieceMessage(CraftPiece craftPiece, string text, int count, ChatType chatType) {
            return this[chatType].TrySendCraftPieceMessage(craftPiece, count, text);
        }

        /// <summary>
        /// True as soon as any channel's replay cooldown has expired; false only if every channel
        /// is still cooling down.
        /// </summary>
        public bool IsReplaySharingAvailable() {
            for (int i = 0; i < AllChats.Count; i++) {
                if (!AllChats[i].GetReplayCooldown().IsUnderCooldown()) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Waits one frame before letting each channel handle its fake empty messages, so that work
        /// runs after the current status pass.
        /// </summary>
        private IEnumerator ProcessFakeEmptyMessages() {
            yield return null;

            foreach (BaseChatController chat in AllChats) {
                chat.ProcessFakeEmptyMessages();
            }
        }

        public void ProcessStatus(IList<ChatStatus> statusList) {
            // reset status
            foreach (BaseChatController chat in AllChats) {
                // Every channel re-checks its state before the new statuses are applied.
                chat.CheckState();
            }

            // Only an empty list clears the ban; a non-empty list with no ban entry keeps the
            // previous ban status.
            if (statusList.Count == 0) {
                _banChecker.UpdateState(null);
            }
            
            foreach (ChatStatus status in statusList) {
                switch (status.Type) {
                    case ChatStatusType.STATUS_PLAYER_BANNED:
                    case ChatStatusType.INITIAL_BAN:
                        _banChecker.UpdateState(status.GetExtension(BannedChatStatus.Ext));
                        break;

                    case ChatStatusType.STATUS_REPLAY_MSG_COOLDOWN:
                    case ChatStatusType.INITIAL_REPLAY:
                        var replayStatus = status.GetExtension(MsgCooldownStatus.Ext);
                        // The cooldown status names its channel, which is mapped to the list index
                        // with the same minus-one rule as CastChatTypeToIndex.
                        AllChats[(int)replayStatus.ChatType - 1].UpdateReplayCooldown(replayStatus);
                        break;

                    case ChatStatusType.STATUS_MSG_COOLDOWN:
                        var messageCooldownStatus = status.GetExtension(MsgCooldownStatus.Ext);
                        AllChats[(int)messageCooldownStatus.ChatType - 1].UpdateSimpleMessageCooldown(messageCooldownStatus);
                        break;

                    default:
                        // Unrecognized status types are logged and skipped, so the rest of the
                        // list is still applied.
                        Sh.Utils.Log.Logger.WarningFormat("Unknown chat status {0}, skip it", status.Type);
                        break;
                }
            }

            Main.Instance.StartCoroutine(ProcessFakeEmptyMessages());
        }

        public void ComplainAboutMessage(ISimpleChatMessage message) {
            // Only messages from player authors can be complained about; others are silently
            // ignored.
            if (!message.GetAuthor().IsCharacter()) {
                return;
            }

            ChatCommands.SendComplainChatMessage(message.GetId(), message.GetAuthor().GetCharacter().Id);
        }

        /// <summary>
        /// Success shows a normal message, limit and duplicate results show red messages, and
        /// unknown results are only logged.
        /// </summary>
        public void ProcessComplainResult(ComplainChatMsgResultResponse.Types.ComplainResultType resultType) {
            switch (resultType) {
                case ComplainChatMsgResultResponse.Types.ComplainResultType.COMPLAIN_OK:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Chat.Complain.Complete"));
                    break;

                case ComplainChatMsgResultResponse.Types.ComplainResultType.COMPLAIN_LIMIT_ACHIEVED:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Chat.Complain.LimitAchieved"), Color.red);
                    break;

                case ComplainChatMsgResultResponse.Types.ComplainResultType.COMPLAIN_DUPLICATE:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Chat.Complain.Duplicate"), Color.red);
                    break;

                default:
                    Sh.Utils.Log.Logger.ErrorFormat("Unsupported resultType: {0}", resultType);
                    break;
            }
        }

        /// <summary>
        /// Sums unread counts over channels that report themselves available, so an unavailable
        /// channel's unread messages never reach the GUI counter.
        /// </summary>
        public int GetNewMessagesCount() {
            int result = 0;
            foreach (BaseChatController chat in AllChats) {
                if (!chat.IsAvailable()) {
                    continue;
                }

                result += chat.GetNewMessages().GetCount();
            }
            return result;
        }

        /// <summary>
        /// The event's count argument is ignored; the total is recomputed across all channels and
        /// pushed to the GUI counter.
        /// </summary>
        private void DispatchNewMessages(int unused) {
            int count = this.GetNewMessagesCount();
            Main.Instance.GuiManager.SetChatCounter(count);
        }

	    public IClanChatMessageFilter GetClanFilter() {
		    return _clan.Filter;
	    }
    }

    public class MutableChatController : ChatController {
        /// <summary>
        /// Exposes the concrete channel controllers, which the public indexer returns only as
        /// IChatController.
        /// </summary>
        public BaseChatController GetMutableChatController(ChatType chatType) {
            return AllChats[CastChatTypeToIndex(chatType)];
        }
    }
}
