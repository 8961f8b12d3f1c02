/*
 * Turns clan events into chat entries that the chat carousel can show. Each entry wraps one
 * IClanEvent and takes its id and its times from it, and GetViewType chooses the carousel item
 * type that draws it. Authors wrap a ClanEventParticipant. The base class replaces a null author
 * with the shared empty author, so GetAuthor never returns null. Text entries go through
 * ClanChatMessageWithText and add one payload each. The other entries expose their typed event for
 * the view to read. All state is set in the constructors.
 */
using System;
using Sh.Chat;
using Sh.Clans.Events;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh.Clans
{
    /// <summary>
    /// The author of a clan chat entry: the member named by the event.
    /// </summary>
    public class ClanChatMessageAuthor : IChatMessageAuthor
    {
        /// <summary>
        /// The participant may have no Character, as ClanEventParticipant.Invalid has none, so
        /// members that read the character have to allow for null.
        /// </summary>
        private readonly ClanEventParticipant _participant;

        public ClanChatMessageAuthor(ClanEventParticipant participant)
        {
            _participant = participant;
        }

        public bool IsCharacter()
        {
            // This is false for a participant without a character, such as Invalid, and in that
            // case GetCharacter returns null.
            return _participant.Character != null;
        }

        public string GetName()
        {
            return _participant.Name;
        }

        public bool IsIgnored()
        {
            // This is always false, so the author never hides a clan chat entry.
            return false;
        }

        public IClanData GetClanInfo()
        {
            // The clan comes from the session's clan manager at each call and not from the
            // participant, so every clan author reports the player's current clan.
            return Main.Instance.Session.ClanManager.GetPlayerClanSafe();
        }

        public Character GetCharacter()
        {
            return _participant.Character;
        }

        public bool IsSessionOwner()
        {
            // The author is the session owner when the participant's GameId matches Game.Id.
            // Invalid carries GameId 0.
            return _participant.GameId == Game.Id;
        }
    }

    /// <summary>
    /// Base for the clan chat entries: id and time are the event's, the author the member who
    /// caused it (none when null).
    /// </summary>
    public abstract class BaseClanEventChatMessage : IChatMessage
    {
        /// <summary>
        /// The event supplies the id and both times. Subclasses keep their own typed reference when
        /// the view needs more than IClanEvent offers.
        /// </summary>
        private readonly IClanEvent _event;
        private readonly IChatMessageAuthor _author;

        protected BaseClanEventChatMessage(IClanEvent clanEvent, IChatMessageAuthor author)
        {
            _event = clanEvent;
            // A null author becomes EmptyChatMessageAuthor.Instance, so GetAuthor and
            // CreateTooltipContext can call the author without a null check. The duel, gift and
            // donate entries take the author from their caller and can reach this case. The others
            // always pass a new ClanChatMessageAuthor.
            _author = author ?? EmptyChatMessageAuthor.Instance;
        }

        public long GetId()
        {
            return _event.Id;
        }

        public int GetTime()
        {
            return _event.CreateTime;
        }

        /// <summary>
        /// This is virtual so that an entry could be ordered by another time than its creation. No
        /// class here overrides it, so the sort time equals GetTime.
        /// </summary>
        public virtual int GetSortTime()
        {
            return _event.CreateTime;
        }

        public bool ShouldBeIgnored()
        {
            // This is always false, so no clan entry is filtered out of the chat.
            return false;
        }

        public abstract Type GetViewType();

        public IChatMessageAuthor GetAuthor()
        {
            return _author;
        }

        public CharacterTooltipContext CreateTooltipContext()
        {
            // With no character, as with the empty author or an Invalid participant, no tooltip
            // context is made and null is returned.
            Character character = _author.GetCharacter();
            return character == null ? null : CharacterTooltipContext.CreateDefault(character);
        }
    }

    /// <summary>
    /// Base for member texts in the clan chat: shown by the same views as the global chat's.
    /// </summary>
    public abstract class ClanChatMessageWithText : BaseClanEventChatMessage, ISimpleChatMessage
    {
        private readonly string _text;

        /// <summary>
        /// Every text entry wraps its participant in a ClanChatMessageAuthor, so its author is
        /// never the empty one. A null participant would still reach the wrapper unchecked.
        /// </summary>
        protected ClanChatMessageWithText(IClanEvent clanEvent, ClanEventParticipant author, string text)
            : base(clanEvent, new ClanChatMessageAuthor(author))
        {
            _text = text;
        }

        public string GetText()
        {
            return _text;
        }
    }

    /// <summary>
    /// A plain member text with no payload. It is drawn by the simple message item.
    /// </summary>
    public class ClanChatMessageSimpleChat : ClanChatMessageWithText
    {
        public ClanChatMessageSimpleChat(ClanEventParticipant author, string text, IClanEvent clanEvent) : base(clanEvent, author, text)
        {
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentSimpleMessage);
        }
    }

    public class ClanChatMessageReplay : ClanChatMessageWithText, IReplayChatMessage
    {
        private readonly ReplayMsgBody _body;

        /// <summary>
        /// The text is read from body.Text in the base call, so a null body fails before _body is
        /// stored.
        /// </summary>
        public ClanChatMessageReplay(ReplayMsgBody body, ClanEventParticipant author, IClanEvent clanEvent) : base(clanEvent, author, body.Text)
        {
            _body = body;
        }

        /// <summary>
        /// A replay is offered only when both sides are present. CreateAttackerTooltipContext and
        /// CreateDefenderTooltipContext dereference Attacker and Defender without a check, so they
        /// rely on this being true.
        /// </summary>
        public bool IsAvailable()
        {
            return _body.Attacker != null && _body.Defender != null;
        }

        public long GetReplayId()
        {
            return _body.ReplayId;
        }

        public CharacterWithClanInfo GetAttacker()
        {
            return _body.Attacker;
        }

        public CharacterWithClanInfo GetDefender()
        {
            return _body.Defender;
        }

        public CharacterTooltipContext CreateAttackerTooltipContext()
        {
            return CharacterTooltipContext.CreateDefault(_body.Attacker.Character);
        }

        public CharacterTooltipContext CreateDefenderTooltipContext()
        {
            return CharacterTooltipContext.CreateDefault(_body.Defender.Character);
        }

        /// <summary>
        /// This passes on the body's location changes as they are and does not copy them.
        /// </summary>
        public CopiedLocationChanges GetCopiedLocationChanges()
        {
            return _body.CopiedLocationChanges;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentReplayMessage);
        }
    }

    public class ClanChatMessageEquipment : ClanChatMessageWithText, IEquipmentChatMessage
    {
        private readonly EquipmentEntry _equipment;

        /// <summary>
        /// The equipment entry is stored as given. The text is kept separately by the base class.
        /// </summary>
        public ClanChatMessageEquipment(EquipmentEntry equipment, ClanEventParticipant author, string text, IClanEvent clanEvent) : base(clanEvent, author, text)
        {
            _equipment = equipment;
        }

        public EquipmentEntry GetEquipment()
        {
            return _equipment;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentEquipmentMessage);
        }
    }

    public class ClanChatMessageEquipmentView : ClanChatMessageWithText, IEquipmentViewChatMessage
    {
        private readonly EquipmentView _equipmentView;

        /// <summary>
        /// This is the same as the equipment entry, but it carries an EquipmentView for its own
        /// view type.
        /// </summary>
        public ClanChatMessageEquipmentView(EquipmentView equipmentView, ClanEventParticipant author, string text, IClanEvent clanEvent) : base(clanEvent, author, text)
        {
            _equipmentView = equipmentView;
        }

        public EquipmentView GetEquipmentView()
        {
            return _equipmentView;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentEquipmentViewMessage);
        }
    }

    public class ClanChatMessageGemstone : ClanChatMessageWithText, IGemstoneChatMessage
    {
        private readonly GemstoneEntry _gemstone;

        public ClanChatMessageGemstone(GemstoneEntry gemstone, ClanEventParticipant author, string text, IClanEvent clanEvent) : base(clanEvent, author, text)
        {
            _gemstone = gemstone;
        }

        public GemstoneEntry GetGemstone()
        {
            return _gemstone;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentGemstoneMessage);
        }
    }

    public class ClanChatMessageResource : ClanChatMessageWithText, IResourceChatMessage
    {
        private readonly ResourceType _resource;
        private readonly int _count;

        /// <summary>
        /// The resource type and its count are kept apart from the text, so the view can show the
        /// amount without parsing it.
        /// </summary>
        public ClanChatMessageResource(ResourceType resource, int count, ClanEventParticipant author, string text, IClanEvent clanEvent) : base(clanEvent, author, text)
        {
            _resource = resource;
            _count = count;
        }

        public ResourceType GetResourceType()
        {
            return _resource;
        }

        public int GetCount()
        {
            return _count;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentResourceMessage);
        }
    }

    public class ClanChatMessageCraftPiece : ClanChatMessageWithText, ICraftPieceChatMessage
    {
        private readonly CraftPiece _craftPiece;
        private readonly int _count;

        /// <summary>
        /// The count is stored as given and is not checked here, so a zero or negative count
        /// reaches the view unchanged.
        /// </summary>
        public ClanChatMessageCraftPiece(CraftPiece craftPiece, int count, ClanEventParticipant author, string text, IClanEvent clanEvent) : base(clanEvent, author, text)
        {
            _craftPiece = craftPiece;
            _count = count;
        }

        public CraftPiece GetCraftPiece()
        {
            return _craftPiece;
        }

        public int GetCount()
        {
            return _count;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentCraftPieceMessage);
        }
    }

    public class ClanChatMessageRune : ClanChatMessageWithText, IRuneChatMessage
    {
        private readonly Rune _rune;

        /// <summary>
        /// Only the rune and the text are kept, and the rune is returned by GetRune as stored.
        /// </summary>
        public ClanChatMessageRune(Rune rune, ClanEventParticipant author, string text, IClanEvent clanEvent) : base(clanEvent, author, text)
        {
            _rune = rune;
        }

        public Rune GetRune()
        {
            return _rune;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentRuneMessage);
        }
    }

    public class ClanChatMessageTourneyWin : ClanChatMessageWithText, ITourneyWinChatMessage
    {
        private readonly int _place;
        private readonly bool _hasChest;

        /// <summary>
        /// A tourney win has no member text, so string.Empty is passed on. The view shows it from
        /// the place and the chest flag.
        /// </summary>
        public ClanChatMessageTourneyWin(int place, bool hasChest, ClanEventParticipant author, IClanEvent clanEvent) : base(clanEvent, author, string.Empty)
        {
            _place = place;
            _hasChest = hasChest;
        }

        public int GetPlace()
        {
            return _place;
        }

        public bool HasChest()
        {
            return _hasChest;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentTourneyWinMessage);
        }
    }

    /// <summary>
    /// A request to join the clan, answered from the chat.
    /// </summary>
    public class ClanChatMessageJoinRequest : BaseClanEventChatMessage
    {
        /// <summary>
        /// The typed join request is kept in Event so the view can answer it. The base class only
        /// sees it as IClanEvent.
        /// </summary>
        public ClanChatMessageJoinRequest(ClanEventParticipant author, ClanEventJoinRequest clanEvent) : base(clanEvent, new ClanChatMessageAuthor(author))
        {
            Event = clanEvent;
        }

        public ClanEventJoinRequest Event { get; private set; }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentJoinRequest);
        }
    }

    /// <summary>
    /// One entry for the member changes: a new member, one who left, one who was kicked.
    /// </summary>
    public class ClanChatMessageMultiUse : BaseClanEventChatMessage
    {
        public enum UseType
        {
            NewMember,
            Leave,
            Kick
        }

        /// <summary>
        /// The author, and so the tooltip, is the initiator. Target is the member the change is
        /// about. For a kick, the initiator is the one who kicked and the target is the one who was
        /// removed.
        /// </summary>
        public ClanChatMessageMultiUse(UseType type, IClanEvent clanEvent, ClanEventParticipant target, ClanEventParticipant initiator)
            : base(clanEvent, new ClanChatMessageAuthor(initiator))
        {
            Type = type;
            Target = target;
            Initiator = initiator;
        }

        public UseType Type { get; private set; }

        public ClanEventParticipant Target { get; private set; }

        public ClanEventParticipant Initiator { get; private set; }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentClanMessageMultiuse);
        }
    }

    public class ClanChatMessageDuelInitiate : BaseClanEventChatMessage
    {
        /// <summary>
        /// The author comes from the caller and may be null, in which case the base class falls
        /// back to the empty author.
        /// </summary>
        public ClanChatMessageDuelInitiate(ClanEventDuelInitiate clanEvent, IChatMessageAuthor author) : base(clanEvent, author)
        {
            Event = clanEvent;
        }

        public ClanEventDuelInitiate Event { get; private set; }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentClanDuelInitiate);
        }
    }

    public class ClanChatMessageDuelAccepted : BaseClanEventChatMessage
    {
        /// <summary>
        /// Event keeps the typed accept event, as the initiate entry above does, for the view to
        /// read.
        /// </summary>
        public ClanChatMessageDuelAccepted(ClanEventDuelAccept clanEvent, IChatMessageAuthor author) : base(clanEvent, author)
        {
            Event = clanEvent;
        }

        public ClanEventDuelAccept Event { get; private set; }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentClanDuelAccepted);
        }
    }

    public class ClanChatMessageDuelResult : BaseClanEventChatMessage
    {
        /// <summary>
        /// The duel result is exposed typed through Event. The author comes from the caller, as in
        /// the other duel entries.
        /// </summary>
        public ClanChatMessageDuelResult(ClanEventDuelResult clanEvent, IChatMessageAuthor author) : base(clanEvent, author)
        {
            Event = clanEvent;
        }

        public ClanEventDuelResult Event { get; private set; }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentClanDuelResult);
        }
    }

    /// <summary>
    /// A clan gift shown in the chat; Gift is its settings entry (price, icon).
    /// </summary>
    public class ClanChatMessageClanGift : BaseClanEventChatMessage
    {
        public ClanChatMessageClanGift(ClanEventClanGift clanEvent, IChatMessageAuthor author) : base(clanEvent, author)
        {
            Data = clanEvent;
        }

        public ClanEventClanGift Data { get; private set; }

        public ClanGift Gift
        {
            // The gift is looked up each time it is read, using the event's gift id, so it is not
            // cached and reflects the settings at the moment of the read.
            get { return DataHelper.GetClanGift(Data.ClanGift.ClanGiftId); }
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentClanGift);
        }
    }

    public class ClanRequestDonateChatMessage : BaseClanEventChatMessage
    {
        /// <summary>
        /// The typed donate request is kept for GetEvent, so the view can read the bid data the
        /// base class does not expose.
        /// </summary>
        private readonly ClanEventRequestDonate _event;

        public ClanRequestDonateChatMessage(ClanEventRequestDonate clanEvent, IChatMessageAuthor author) : base(clanEvent, author)
        {
            _event = clanEvent;
        }

        public ClanEventRequestDonate GetEvent()
        {
            return _event;
        }

        /// <summary>
        /// The view type is fixed per class. For example, a donate request always maps to
        /// ChatCarouselItemContentClanDonateRequest, whatever its data.
        /// </summary>
        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentClanDonateRequest);
        }
    }
}
