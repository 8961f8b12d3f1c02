/*
 * Wraps the chat messages the server sends, one class per kind of body. Each class overrides
 * GetExtension to pull its own protocol buffer extension out of a ChatMsgBody, and its getters
 * then read fields of that Extension. The generic arguments bind each kind to the interface its
 * view reads and to the carousel content type that draws it. Text and plain values are returned as
 * sent, while equipment views, craft pieces and runes arrive as ids and are resolved through
 * DataHelper tables on every call. Player kinds build the tooltip from the author's character; the
 * system kind has none.
 */
using System;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh.Chat
{
    /// <summary>
    /// Base for player messages: the tooltip shows the author.
    /// </summary>
    public abstract class BasePlayerChatMessage<TProtoMessage, TChatMessage, TChatMessageView> : BaseChatMessage<TProtoMessage, TChatMessage, TChatMessageView>
        where TProtoMessage : Google.ProtocolBuffers.IMessageLite
        where TChatMessage : class, IChatMessage
        where TChatMessageView : ChatCarouselItemContent<TChatMessage>
    {
        /// <summary>
        /// Builds a default tooltip from the author's character; a kind whose author is not a
        /// character must override this, as SystemChatMessage does.
        /// </summary>
        public override CharacterTooltipContext CreateTooltipContext()
        {
            return CharacterTooltipContext.CreateDefault(GetAuthor().GetCharacter());
        }
    }

    /// <summary>
    /// Text a player typed, returned exactly as it came in the extension.
    /// </summary>
    public class SimpleChatMessage : BasePlayerChatMessage<SimpleMsgBody, ISimpleChatMessage, ChatCarouselItemContentSimpleMessage>, ISimpleChatMessage
    {
        protected override SimpleMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(SimpleMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }
    }

    public class SystemChatMessage : BasePlayerChatMessage<SystemMsgBody, ISimpleChatMessage, ChatCarouselItemContentSystemMessage>, ISimpleChatMessage
    {
        protected override SystemMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(SystemMsgBody.Ext);
        }

        /// <summary>
        /// The server is not a character: no tooltip.
        /// </summary>
        public override CharacterTooltipContext CreateTooltipContext()
        {
            return null;
        }

        /// <summary>
        /// Unlike the player kinds, the stored text is a localization key, looked up with
        /// Localization.Get each time it is read, so what is shown comes from the localization
        /// table rather than the message.
        /// </summary>
        public string GetText()
        {
            return Localization.Get(Extension.Text);
        }
    }

    public class ReplayChatMessage : BasePlayerChatMessage<ReplayMsgBody, IReplayChatMessage, ChatCarouselItemContentReplayMessage>, IReplayChatMessage
    {
        protected override ReplayMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(ReplayMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }

        /// <summary>
        /// A replay the server sent without its fighters cannot be watched.
        /// </summary>
        public bool IsAvailable()
        {
            return Extension.Attacker != null && Extension.Defender != null;
        }

        public long GetReplayId()
        {
            return Extension.ReplayId;
        }

        public CharacterWithClanInfo GetAttacker()
        {
            return Extension.Attacker;
        }

        public CharacterWithClanInfo GetDefender()
        {
            return Extension.Defender;
        }

        /// <summary>
        /// Reads Attacker without a null check, so this is meant only for messages where
        /// IsAvailable is true; the same holds for the defender variant below.
        /// </summary>
        public CharacterTooltipContext CreateAttackerTooltipContext()
        {
            return CharacterTooltipContext.CreateDefault(Extension.Attacker.Character);
        }

        public CharacterTooltipContext CreateDefenderTooltipContext()
        {
            return CharacterTooltipContext.CreateDefault(Extension.Defender.Character);
        }

        /// <summary>
        /// The location changes the sender attached, matching the argument of
        /// IChatController.TrySendReplayMessage.
        /// </summary>
        public CopiedLocationChanges GetCopiedLocationChanges()
        {
            return Extension.CopiedLocationChanges;
        }
    }

    public class EquipmentChatMessage : BasePlayerChatMessage<EquipmentMsgBody, IEquipmentChatMessage, ChatCarouselItemContentEquipmentMessage>, IEquipmentChatMessage
    {
        protected override EquipmentMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(EquipmentMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }

        public EquipmentEntry GetEquipment()
        {
            return Extension.Equipment;
        }
    }

    public class EquipmentViewChatMessage : BasePlayerChatMessage<EquipmentViewMsgBody, IEquipmentViewChatMessage, ChatCarouselItemContentEquipmentViewMessage>, IEquipmentViewChatMessage
    {
        protected override EquipmentViewMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(EquipmentViewMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }

        /// <summary>
        /// The message carries only EquipmentViewId, and the view itself is fetched from the
        /// equipment data table at each call.
        /// </summary>
        public EquipmentView GetEquipmentView()
        {
            return DataHelper.EquipmentData.GetEquipmentView(Extension.EquipmentViewId);
        }
    }

    public class TourneyWinChatMessage : BasePlayerChatMessage<TourneyWinMsgBody, ITourneyWinChatMessage, ChatCarouselItemContentTourneyWinMessage>, ITourneyWinChatMessage
    {
        protected override TourneyWinMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(TourneyWinMsgBody.Ext);
        }

        /// <summary>
        /// A tourney win carries no text: views read the place and the chest flag instead, and
        /// callers of GetText get an empty string.
        /// </summary>
        public string GetText()
        {
            return string.Empty;
        }

        public int GetPlace()
        {
            return Extension.TourneyPlace;
        }

        public bool HasChest()
        {
            return Extension.HasChest;
        }
    }

    public class ResourceChatMessage : BasePlayerChatMessage<ResourceMsgBody, IResourceChatMessage, ChatCarouselItemContentResourceMessage>, IResourceChatMessage
    {
        protected override ResourceMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(ResourceMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }

        /// <summary>
        /// The resource kind and its amount come as separate fields, so a view can show them
        /// without parsing the text.
        /// </summary>
        public ResourceType GetResourceType()
        {
            return Extension.Resource;
        }

        public int GetCount()
        {
            return Extension.Count;
        }
    }

    public class GemstoneChatMessage : BasePlayerChatMessage<GemstoneMsgBody, IGemstoneChatMessage, ChatCarouselItemContentGemstoneMessage>, IGemstoneChatMessage
    {
        protected override GemstoneMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(GemstoneMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }

        public GemstoneEntry GetGemstone()
        {
            return Extension.Gemstone;
        }
    }

    public class CraftPieceChatMessage : BasePlayerChatMessage<CraftPieceMsgBody, ICraftPieceChatMessage, ChatCarouselItemContentCraftPieceMessage>, ICraftPieceChatMessage
    {
        protected override CraftPieceMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(CraftPieceMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }

        /// <summary>
        /// Resolved by CraftPieceId through the craft tables; the amount shared is GetCount, not
        /// part of the piece.
        /// </summary>
        public CraftPiece GetCraftPiece()
        {
            return DataHelper.Craft.GetCraftPiece(Extension.CraftPieceId);
        }

        public int GetCount()
        {
            return Extension.Count;
        }
    }

    public class RuneChatMessage : BasePlayerChatMessage<RuneMsgBody, IRuneChatMessage, ChatCarouselItemContentRuneMessage>, IRuneChatMessage
    {
        protected override RuneMsgBody GetExtension(ChatMsgBody message)
        {
            return message.GetExtension(RuneMsgBody.Ext);
        }

        public string GetText()
        {
            return Extension.Text;
        }

        /// <summary>
        /// Like craft pieces, the rune is looked up by RuneId at each call instead of being carried
        /// in the message.
        /// </summary>
        public Rune GetRune()
        {
            return DataHelper.Runes.GetRune(Extension.RuneId);
        }
    }
}
