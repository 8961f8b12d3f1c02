/*
 * Shows each chat message in a carousel slot by swapping in a content view chosen from the
 * message's view type. ChatCarouselItem keeps one prefab per content type. The first time a type
 * is needed it creates an instance under the content holder and caches it. Later messages of that
 * type reuse the instance. Init stores the message, renames the GameObject and activates the
 * matching content. Each generic ChatCarouselItemContent<T> casts the incoming message to its own
 * type and then calls RefreshContent to fill its widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Chat;
using UnityEngine;
using UnityEngine.Assertions;

namespace Sh.UnityUI {

    [DisallowMultipleComponent]
    public class ChatCarouselItem : CarouselItem<IChatMessage> {
        /// <summary>
        /// Serialized group of prefab slots, one per content view, assigned in the Inspector.
        /// </summary>
        [Serializable]
        class ChatCarouselItemContents {
            public ChatCarouselItemContentClanDonateRequest ClanDonateRequest;

            public ChatCarouselItemContentClanDuelAccepted ClanDuelAccepted;

            public ChatCarouselItemContentClanDuelInitiate ClanDuelInitiate;

            public ChatCarouselItemContentClanDuelResult ClanDuelResult;

            public ChatCarouselItemContentClanMessageMultiuse ClanMessageMultiuse;

            public ChatCarouselItemContentEquipmentMessage EquipmentMessage;

            public ChatCarouselItemContentJoinRequest JoinRequest;

            public ChatCarouselItemContentReplayMessage ReplayMessage;

            public ChatCarouselItemContentSimpleMessage SimpleMessage;

            public ChatCarouselItemContentSystemMessage SystemMessage;

            public ChatCarouselItemContentTourneyWinMessage TourneyWinMessage;

            public ChatCarouselItemContentWarningMessage WarningMessage;

            public ChatCarouselItemContentWelcomeMessage WelcomeMessage;

            public ChatCarouselItemContentClanWarSearchStarted ClanWarSearchStarted;

            public ChatCarouselItemContentClanChestRewardMessage ClanReward;

            public ChatCarouselItemContentEquipmentViewMessage EquipmentViewMessage;

            public ChatCarouselItemContentResourceMessage ResourceMessage;

            public ChatCarouselItemContentGemstoneMessage GemstoneMessage;

            public ChatCarouselItemContentCraftPieceMessage CraftPieceMessage;

            public ChatCarouselItemContentClanGift ClanGiftMessage;

            public ChatCarouselItemContentRuneMessage RuneMessage;

            List<ChatCarouselItemContent> _contentPrefabs;

            /// <summary>
            /// Builds the list on the first call and caches it, so later reassignments of the
            /// fields are not picked up.
            /// </summary>
            public List<ChatCarouselItemContent> GetList() {
                if (_contentPrefabs == null) {
                    _contentPrefabs = new List<ChatCarouselItemContent> {
                        SimpleMessage,
                        ClanDonateRequest,
                        ClanDuelAccepted,
                        ClanDuelInitiate,
                        ClanDuelResult,
                        ClanMessageMultiuse,
                        EquipmentMessage,
                        JoinRequest,
                        ReplayMessage,
                        SystemMessage,
                        TourneyWinMessage,
                        WarningMessage,
                        WelcomeMessage,
                        ClanWarSearchStarted,
                        ClanReward,
                        EquipmentViewMessage,
                        ResourceMessage,
                        GemstoneMessage,
                        CraftPieceMessage,
                        ClanGiftMessage,
                        RuneMessage
                    };
                }

                return _contentPrefabs;
            }
        }

        [SerializeField] RectTransform _contentHolder;

        [SerializeField] ChatCarouselItemContents _contentItemPrefabs;

        /// <summary>
        /// Holds at most one instance per content type, each created by GetOrCreateContent and then
        /// reused.
        /// </summary>
        readonly List<ChatCarouselItemContent> _contentCache = new List<ChatCarouselItemContent>();

        ChatCarouselItemContent _currentContent;

        public override IChatMessage Data { get; protected set; }

        /// <summary>
        /// Matches on the exact runtime type. A subclass of viewType does not count. First throws
        /// if no prefab of that type is in the list.
        /// </summary>
        ChatCarouselItemContent GetOrCreateContent(Type viewType) {

            var prefabInCache = _contentCache.FirstOrDefault(
                itemContent => viewType == itemContent.GetType()
            );

            if (prefabInCache != null) {
                return prefabInCache;
            }

            var prefab = _contentItemPrefabs.GetList().First(
                element => viewType == element.GetType()
            );

            var item = Instantiate(prefab);
            // Passing false keeps the prefab's local RectTransform values rather than its world
            // position.
            item.transform.SetParent(_contentHolder, false);
            _contentCache.Add(item);

            return item;
        }

        /// <summary>
        /// Hides the previous view before showing the next. If both messages use the same type, the
        /// same instance is hidden and then shown again.
        /// </summary>
        void UpdateActiveContent() {
            if (_currentContent != null) {
                _currentContent.gameObject.SetActive(false);
            }

            _currentContent = GetOrCreateContent(Data.GetViewType());
            _currentContent.gameObject.SetActive(true);

            // Refresh runs after SetActive(true), so the view is already active while it fills
            // itself.
            _currentContent.Refresh(Data);
        }

        public override void Init(IChatMessage data) {
            Data = data;
            // For example, a message of type ClanChatMessageDuelResult with id 17 gives
            // "ChatMessageClanChatMessageDuelResult_17".
            this.gameObject.name = string.Format("ChatMessage{0}_{1}", Data.GetType().Name, Data.GetId());
            UpdateActiveContent();
        }

        /// <summary>
        /// Only the name is reset. The active content and the cache stay as they are.
        /// </summary>
        public override void Clear() {
            this.gameObject.name = "ChatMessage_unknown";
        }
    }

    public abstract class ChatCarouselItemContent : MonoBehaviour {

        public abstract void Refresh(IChatMessage message);
    }

    [DisallowMultipleComponent]
    public abstract class ChatCarouselItemContent<TChatMessage> : ChatCarouselItemContent
        where TChatMessage : IChatMessage {

        protected TChatMessage ChatMessage;

        /// <summary>
        /// Read through the session on every access, so it always reflects the player's current
        /// clan.
        /// </summary>
        protected Clans.IClanData Clan {
            get {
                return Main.Instance.Session.ClanManager.GetPlayerClanSafe();
            }
        }

        protected abstract void RefreshContent();

        /// <summary>
        /// If the cast fails, an error is logged and ChatMessage stays at its default value.
        /// RefreshContent is still called afterwards.
        /// </summary>
        public override void Refresh(IChatMessage message) {
            var viewData = default(TChatMessage);

            try {
                viewData = (TChatMessage)message;
            } catch (Exception) {
                Utils.Log.Logger.Error("ChatMessageViewHelper.InitView wrong parameters ");
            }

            ChatMessage = viewData;

            RefreshContent();
        }
    }
}
