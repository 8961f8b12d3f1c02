/*
 * Defines the envelope message for requests: an operation type from a fixed numeric enum, an
 * optional sequence number, a session id string, an operation time and an optional resend try
 * count, plus room for protocol-buffer extensions. A static class of the same name in the Proto
 * namespace holds a Descriptor that stays null and registers no extensions, and the message's
 * static constructor touches it by its fully qualified name. The stream constructor fills readonly
 * fields tag by tag. WriteTo and SerializedSize share CalcSerializedSize, and both handle the
 * optional fields only when their presence flags are set.
 */
#pragma warning disable 1591, 0612, 0114, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
namespace Sh.ServerInteraction.Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class BaseRequest {
    #region Static variables
    /// <summary>
    /// Stays null, because the static constructor assigns null and nothing in this class sets it
    /// again; the message's static constructor reads it only to run this class's initialization.
    /// </summary>
    internal static readonly object Descriptor;
    #endregion
    static BaseRequest() {
      Descriptor = null;
    }
    #region Descriptor
    /// <summary>
    /// Adds nothing to the registry, since no extensions are declared here.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
  }
}

namespace Sh.ServerInteraction {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BaseRequest : pb::ExtendableMessageLite<BaseRequest> {
    /// <summary>
    /// Default request: type PING, operation time 0 and a null session id. Because it passes 0
    /// rather than null for number and resend try number, HasNumber and HasResendTryNumber are both
    /// true on this instance.
    /// </summary>
    private static readonly BaseRequest defaultInstance = new BaseRequest(global::Sh.ServerInteraction.BaseRequest.Types.Type.PING, 0, 0, null, 0);
    /// <summary>
    /// Presence flag for number_, needed because 0 is a legitimate value and cannot mark absence;
    /// hasResendTryNumber does the same for resendTryNumber_.
    /// </summary>
    private readonly bool hasNumber;
    private readonly int number_;
    private readonly string sessionId_;
    private readonly int operationTime_;
    private readonly bool hasResendTryNumber;
    private readonly int resendTryNumber_;
    /// <summary>
    /// Starts at PING because the enum has no member with value 0, so a parsed request without
    /// field 1 reads as PING.
    /// </summary>
    private readonly global::Sh.ServerInteraction.BaseRequest.Types.Type type_ = global::Sh.ServerInteraction.BaseRequest.Types.Type.PING;
    
    static BaseRequest() {
      // Fully qualified because this class shares the name BaseRequest with the static Proto
      // class; the result of the comparison is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.BaseRequest.Descriptor, null);
    }
    
    private BaseRequest() {}
    
    /// <summary>
    /// A null number or resend try number leaves the field 0 and its flag false; any value, 0
    /// included, sets the flag.
    /// </summary>
    public BaseRequest(global::Sh.ServerInteraction.BaseRequest.Types.Type _type, int _operationTime, int? _number, string _sessionId, int? _resendTryNumber) {
      type_ = _type;
      if (_number != null) {
        number_ = _number.Value;
        hasNumber = true;
      }
      sessionId_ = _sessionId;
      operationTime_ = _operationTime;
      if (_resendTryNumber != null) {
        resendTryNumber_ = _resendTryNumber.Value;
        hasResendTryNumber = true;
      }
    }
    
    public BaseRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Tags are (field << 3) | wire type: 8, 16, 32 and 40 are fields 1, 2, 4 and 5 as varints,
      // and 26 is field 3 length-delimited. A field that appears twice keeps the value read last,
      // and one that never appears keeps its initial value, so sessionId_ can stay null.
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadEnum<global::Sh.ServerInteraction.BaseRequest.Types.Type>(ref type_);
            break;
          }
          case 16: {
            // The flag takes ReadInt32's return value, so it is set only when the number was read.
            hasNumber = input.ReadInt32(out number_);
            break;
          }
          case 26: {
            input.ReadString(out sessionId_);
            break;
          }
          case 32: {
            input.ReadInt32(out operationTime_);
            break;
          }
          case 40: {
            hasResendTryNumber = input.ReadInt32(out resendTryNumber_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BaseRequest(input, extensionRegistry);
    }
    
    public static BaseRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BaseRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public global::Sh.ServerInteraction.BaseRequest.Types.Type Type {
      get { return type_; }
    }
    
    public bool HasNumber {
      get { return hasNumber; }
    }
    
    /// <summary>
    /// Returns 0 when HasNumber is false; check the flag to tell an absent number from a real 0.
    /// </summary>
    public int Number {
      get { return number_; }
    }
    
    public string SessionId {
      get { return sessionId_; }
    }
    
    public int OperationTime {
      get { return operationTime_; }
    }
    
    public bool HasResendTryNumber {
      get { return hasResendTryNumber; }
    }
    
    public int ResendTryNumber {
      get { return resendTryNumber_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // The extension writer is created before the regular fields and drained after them;
      // 536870912 is one above the largest legal protobuf field number, so WriteUntil emits every
      // extension at the end.
      pb::ExtendableMessageLite<BaseRequest>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      // The enum goes out as its integer value, so the numbers in Types.Type are what appears on
      // the wire.
      output.WriteEnum(1, (int) type_, type_);
      if (hasNumber) {
        output.WriteInt32(2, number_);
      }
      // Session id, type and operation time are written unconditionally; number and resend try
      // number only when flagged.
      output.WriteString(3, sessionId_);
      output.WriteInt32(4, operationTime_);
      if (hasResendTryNumber) {
        output.WriteInt32(5, resendTryNumber_);
      }
      extensionWriter.WriteUntil(536870912, output);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Mirrors WriteTo field by field, so a field added to one must be added to the other. Example:
    /// type PING costs 2 bytes, session id "ab" 1 + 1 + 2 = 4, and operation time 100 another 2,
    /// for 8 bytes plus extensions when number and resend try number are absent.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      if (hasNumber) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, number_);
      }
      size += pb::CodedOutputStream.ComputeStringSize(3, sessionId_);
      size += pb::CodedOutputStream.ComputeInt32Size(4, operationTime_);
      if (hasResendTryNumber) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, resendTryNumber_);
      }
      size += ExtensionsSerializedSize;
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Presence flags must match, and values are compared only where present, so a request built
    /// with number 0 differs from one built with null. Session ids compare by content through the
    /// string operator, and base.Equals is consulted last.
    /// </summary>
    public override bool Equals(object obj) {
      BaseRequest other = obj as BaseRequest;
      if (other == null) return false;
      if (type_ != other.type_) return false;
      if (hasNumber != other.hasNumber || (hasNumber && !number_.Equals(other.number_))) return false;
      if (sessionId_ != other.sessionId_) return false;
      if (operationTime_ != other.operationTime_) return false;
      if (hasResendTryNumber != other.hasResendTryNumber || (hasResendTryNumber && !resendTryNumber_.Equals(other.resendTryNumber_))) return false;
      if (!base.Equals(other)) return false;
      return true;
    }
    
    /// <summary>
    /// Optional fields print only when their flags are set; base.PrintTo appends its output after
    /// the regular fields.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("number", hasNumber, number_, writer);
      PrintField("sessionId", true, sessionId_, writer);
      PrintField("operationTime", true, operationTime_, writer);
      PrintField("resendTryNumber", hasResendTryNumber, resendTryNumber_, writer);
      base.PrintTo(writer);
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Each member's number is its wire value, written through an (int) cast, so changing a
      /// number changes what goes on the wire for that request type. The numbering has gaps, such
      /// as no 20, 31, 47 to 53 or 84 to 90, and a received value in a gap names no member.
      /// </summary>
      public enum Type {
        /// <summary>
        /// The lowest value; it is also the field initializer and the default instance's type.
        /// </summary>
        PING = 1,
        COMMANDS_PACK = 2,
        AUTHORIZE = 3,
        LOCATION = 4,
        BUY_ROOM = 5,
        UPGRADE_ROOM = 6,
        INSTANT_UPGRADE_ROOM = 7,
        MOVE_UNIT_TO_ROOM = 8,
        MOVE_UNIT_TO_BASE = 9,
        SET_UNIT_NAME = 10,
        COLLECT_RESOURCES = 11,
        PREGNANCY_STATUS = 12,
        EXTRACT_CHILD = 13,
        GET_UNIT_TRAIN_RESULT = 14,
        EQUIP_UNIT = 15,
        UNEQUIP_UNIT = 16,
        USE_EQUIPMENT = 17,
        SELL_STORAGE_ITEM = 18,
        SELL_UNIT_EQUIPMENT = 19,
        RESET_GAME = 21,
        START_TUTORIAL_BATTLE = 22,
        REMOVE_OBSTACLE = 23,
        FORCE_BUILD = 24,
        FORCE_REMOVE = 25,
        MANAGE_BREEDERS_PAIR = 26,
        OPEN_CHEST = 27,
        APPLY_EDITOR_CHANGES = 28,
        VISIT_PLAYER = 29,
        TRAINING_COMPLETE = 30,
        REMOVING_OBSTACLE_COMPLETE = 32,
        GROW_UP_CHILD = 33,
        WISH_SUCCESS = 34,
        ROOM_CONSTRUCTED = 35,
        ATTACK_PVE_POINT = 36,
        GET_BATTLE_REPLAY = 37,
        GET_QUEST_STATE = 38,
        CLAIM_QUEST_REWARD = 39,
        CLAIM_CHAPTER_REWARD = 40,
        RESET_DAILY_QUEST = 41,
        RELOAD_GAME = 42,
        BUY_CHEST = 43,
        BUY_RESOURCES = 44,
        DEPORTATION_UNIT = 45,
        GET_TRAVEL_MAP = 46,
        GET_ACHIEVEMENT_STATE = 54,
        CLAIM_ACHIEVEMENT_REWARD = 55,
        CLIENT_HAPPINESS_STATE = 56,
        CLAIM_LEVEL_REWARD = 57,
        SET_CHARACTER_NAME = 58,
        GET_TUTORIAL_STATE = 59,
        SET_TUTORIAL_STEP = 60,
        CHECK_ACCOUNTS = 61,
        SET_ACCOUNT_DATA = 62,
        GET_PLAYERS_TOP = 63,
        LINK_GAME = 64,
        APPLY_NOTIFICATION = 65,
        SCOUT_PLAYER = 66,
        ATTACK_PLAYER = 67,
        ATTACK_SPECIFIC_PLAYER = 68,
        BATTLE_RESULT = 69,
        FIND_FRIENDS = 70,
        SEND_GIFT = 71,
        TAKE_GIFT = 72,
        GIFTS_STATE = 73,
        GET_BATTLE_HISTORY = 74,
        GET_PVP_POINT_INFO = 75,
        GET_NEW_DEFENDS = 76,
        GET_LIVING_ROOM_PAIRS = 77,
        TAKE_SENT_GIFT_REWARD = 78,
        BUY_WORKER = 79,
        ACCEPT_EQUIPMENT_SLOT = 80,
        ACCEPT_RANDOM_EVENT = 81,
        ACCEPT_RANDOM_EVENT_PROPAGATION = 82,
        RESOLVE_RANDOM_EVENT = 83,
        SELECT_ACTIVE_DEFENCE_SUBTYPE = 91,
        UPGRADE_DEFENCE_TYPE = 92,
        FORCE_UPGRADE_DEFENCE_TYPE = 93,
        INSTANT_UPGRADE_DEFENCE_TYPE = 94,
        GET_INVASION = 95,
        START_CRAFT = 96,
        COMPLETE_CRAFT = 97,
        DISENCHANT = 98,
        ADD_ITEM = 99,
        SET_UNIT_STAT = 100,
        ATTACK_SPECIFIC_PVE_POINT = 101,
        START_SPELL_PRODUCTION = 102,
        FORCE_SPELL_PRODUCTION = 103,
        CANCEL_SPELL_PRODUCTION = 104,
        START_SPELL_UPGRADE = 105,
        FORCE_SPELL_UPGRADE = 106,
        PLACE_SPELL_TO_BATTLE_SLOT = 107,
        SWITCH_SPELL_BATTLE_SLOT = 108,
        REMOVE_SPELL_FROM_BATTLE_SLOT = 109,
        USE_PLAYER_ABILITY_IN_BATTLE = 110,
        GET_FAKE_SOCIAL_NETWORK_STATE = 120,
        START_CUSTOM_BATTLE = 121,
        SET_ADVERTISING_ID = 122,
        GET_LEADERBOARD_COUNTERS_STATE = 123,
        CANCEL_BUILD_ROOM = 124,
        SET_OPEN_UDID = 125,
        DEBUG_CHECK_LOCATION_STATE = 126,
        SCOUT_REVENGE_REQUEST = 127,
        /// <summary>
        /// From 128 upward a value needs two varint bytes, so field 1 costs 3 bytes instead of 2
        /// for this and every later member.
        /// </summary>
        ATTACK_REVENGE_REQUEST = 128,
        CHANGE_PVP_OPPONENT = 129,
        SET_RATE_ME_STATE = 130,
        GET_RATE_ME_STATE = 131,
        GET_ADMIN_MESSAGES = 132,
        GET_ADMIN_MESSAGE_REWARD = 133,
        SET_ADMIN_MESSAGE_READ = 134,
        SUBSCRIBE_ON_CHAT = 135,
        SEND_CHAT_MSG = 136,
        COMPLAIN_CHAT_MSG = 137,
        GET_PORTAL = 138,
        GET_FIRST_PORTAL_LEVEL_WINS = 139,
        BUY_PORTAL_SHOP_GOOD = 140,
        ATTACK_PORTAL_LEVEL = 141,
        GET_PORTAL_FARMERS_TOP = 142,
        GET_TUTORIAL_ASSISTANTS_STATE = 145,
        CHANGE_TUTORIAL_ASSISTANTS = 146,
        CHANGE_RATING = 147,
        FIRE_ACHIEVEMENT_EVENT = 150,
        GET_CLIENT_VERSION_INFO = 151,
        GET_ACTIVE_OFFERS = 152,
        GET_PREMIUM_ACCOUNT_STATE = 153,
        BUY_SETTLER_STAR = 154,
        CREATE_DUEL_BID = 196,
        CANCEL_DUEL_BID = 197,
        GET_DUEL_BID_INFO = 198,
        ACCEPT_DUEL_BID = 199,
        CREATE_CLAN = 200,
        EDIT_CLAN = 201,
        LEAVE_CLAN = 202,
        KICK_FROM_CLAN = 203,
        SEARCH_FOR_CLANS = 204,
        JOIN_CLAN = 205,
        GET_CLAN_INFO = 206,
        GET_PLAYER_CLAN = 207,
        GET_CLANS_FOR_JOIN = 208,
        CHANGE_CLAN_MEMBER_ROLE = 209,
        SEND_CLAN_MSG = 210,
        SEND_JOIN_CLAN_REQUEST = 211,
        ACCEPT_JOIN_CLAN_REQUEST = 212,
        DECLINE_JOIN_CLAN_REQUEST = 213,
        SEND_INVITE_TO_CLAN = 214,
        ACCEPT_CLAN_INVITE = 215,
        DECLINE_CLAN_INVITE = 216,
        GET_CLANS_TOP_REQUEST = 217,
        PLACE_CLAN_DONATE_BID = 218,
        DONATE_CLAN_BID = 219,
        TEST_PURCHASE = 220,
        SET_ANIMAL_NAME = 221,
        BUY_RELATIVE_RESOURCE = 222,
        BUY_PERIODIC_CHEST = 223,
        BUY_AUTO_CLICKER = 224,
        CANCEL_AUTO_CLICKER = 225,
        GET_PUSH_NOTIFICATION_SETTINGS = 226,
        UPDATE_PUSH_NOTIFICATION_SETTINGS = 227,
        CHAT_STATUS = 228,
        WISH_FAIL = 229,
        GET_PLAYER_PROFILE = 230,
        GET_TROPHY_STATE = 231,
        PUT_TROPHY_ON_PEDESTAL = 232,
        REMOVE_TROPHY_FROM_PEDESTAL = 233,
        CLAIM_ALL_TROPHIES_GRADES = 234,
        BUY_TROPHY_PEDESTAL = 235,
        GET_FULL_TOURNEY_INFO = 240,
        GET_TOURNEY_STATE = 241,
        START_TOURNEY = 242,
        LEAVE_TOURNEY = 243,
        ATTACK_TOURNEY_PARTICIPANT = 244,
        GET_TOURNEY_SEASON_TOP = 245,
        GET_TOURNEY_CURRENT_SEASON = 246,
        GET_TOURNEY_SEASONS_HISTORY = 247,
        ACCEPT_TOURNEY_FINISH = 248,
        BUY_TOURNEY_SHOP_GOOD = 249,
        PLAYER_PROFILE_POSTED_IN_FACEBOOK = 250,
        SEND_TOURNEY_CHAT_MSG = 251,
        GET_TOURNEY_SHOP = 253,
        UPDATE_TOURNEY_SHOP_REPLACEABLE_GOODS = 254,
        SET_PUSH_NOTIFICATION_TOKEN = 255,
        REGENERATE_HEALTH_FOR_ALL_UNITS = 256,
        GET_AVAILABLE_FOR_ATTACK_STATE = 257,
        GET_BATTLE_STATISTIC_FROM_REPLAY = 258,
        CLIENT_STATISTICS = 260,
        JOIN_CLAN_WARS = 270,
        CANCEL_JOINING_CLAN_WARS = 271,
        GET_CLAN_WAR_STATE = 272,
        GET_CLAN_WAR_CHANGES = 273,
        MOVE_CLAN_WAR_SQUAD = 274,
        PLACE_CLAN_WAR_SQUAD = 275,
        REMOVE_CLAN_WAR_SQUAD = 276,
        LOCK_CLAN_WAR_MAP = 277,
        COMPLETE_EDITIING_CLAN_WAR_MAP = 278,
        CANCEL_EDITING_CLAN_WAR_MAP = 279,
        GET_SHORT_CLAN_WAR_STATE = 280,
        GIVE_OUT_CLAN_WAR_REWARD = 281,
        GET_CLAN_REWARD_STATE = 282,
        GET_CLAN_WAR_TOP = 283,
        SET_CLAN_MESSAGE_OF_THE_DAY = 284,
        CHANGE_CLAN_WAR_POINT_MESSAGE = 285,
        GET_CLAN_WAR_SQUAD_UNITS_IN_POINT = 286,
        GET_CLAN_WARS_HISTORY = 287,
        GET_CLAN_WAR_RESULT = 288,
        REPLACE_CLAN_WAR_SQUAD = 289,
        SEND_CLAN_WAR_CHAT_MSG = 290,
        BIND_STEAM_ACCOUNT = 291,
        APPLY_EQUIPMENT_VIEW = 292,
        REVERT_EQUIPMENT_VIEW_FROM_UNIT = 293,
        REVERT_EQUIPMENT_VIEW_FROM_STORAGE = 294,
        ADD_GEMSTONE_EXPERIENCE = 295,
        GEMSTONE_MODIFICATION = 296,
        START_CRAFT_PIECE_DIFFUSE = 297,
        COMPLETE_CRAFT_PIECE_DIFFUSE = 298,
        INSERT_GEMSTONE = 299,
        EXTRACT_GEMSTONE = 300,
        GET_CRUSADE_FULL_STATE = 301,
        GET_CRUSADE_SHORT_STATE = 302,
        START_CRUSADE = 303,
        START_CRUSADE_BATTLE = 304,
        BUY_CRUSADE_MERCENARY = 305,
        BUY_CRUSADE_SPELL = 306,
        COLLECT_CRUSADE_REWARD = 307,
        SWAP_ACTIVE_CRUSADE_UNITS = 308,
        SWAP_RESERVED_CRUSADE_UNITS = 309,
        SWAP_CRUSADE_UNIT = 310,
        SWAP_ACTIVE_CRUSADE_SPELLS = 311,
        SWAP_RESERVED_CRUSADE_SPELLS = 312,
        SWAP_CRUSADE_SPELLS = 313,
        GET_CRUSADE_PERIOD_TOP = 314,
        OPEN_ADS_CHEST = 315,
        GET_CAPTCHA_DEBUFF_STATE = 316,
        VALIDATE_CAPTCHA = 317,
        RESERVE_REAL_PURCHASE_GOOD = 321,
        SET_CUSTOMIZE_CASTLE_ITEM = 322,
        UNLOCK_CUSTOMIZE_CASTLE_ITEM = 323,
        COMPLETE_OFFER = 324,
        SELECT_OFFER_REWARD = 325,
        GET_FESTIVAL_STATE = 326,
        GET_LOTTERY_STATE = 327,
        SPIN_LOTTERY = 328,
        CLAIM_QUEST_POINTS_REWARD = 329,
        GET_VALIDATION_REPLAY_IDS = 330,
        GET_INITIAL_STATE_FROM_REPLAY = 331,
        VALIDATE_BATTLE_RESULT = 332,
        GET_CLAN_GIFT = 333,
        BUY_FESTIVAL_GOOD = 334,
        UNLOCK_COMMANDER_PATH_SLOT = 335,
        BUY_FESTIVAL_RESOURCES_PACK = 336,
        GET_FESTIVAL_CONTENT_STATE_BY_TYPE = 337,
        BUY_CRUSADE_GOOD = 338,
        SEND_PRESENT = 339,
        REMOVE_PRESENT = 341,
        INSERT_RUNE = 342,
        EXTRACT_RUNE = 343,
        HARVEST_COLLECTION_REWARD = 344,
        HARVEST_COLLECTION_GROUP_REWARD = 345,
        HARVEST_COLLECTION_MAIN_REWARD = 346,
        FORCE_RESET_FESTIVAL_TRAVEL_ZONE = 347,
        GET_VOTINGS = 348,
        VOTE = 349,
        COLLECT_GLOBAL_FESTIVAL_PROGRESS_REWARD = 350,
        GET_FESTIVAL_POINT_INFO = 351,
        CHANGE_CLAN_ROLE_NAME = 352,
        CLOSE_CAPTCHA_WINDOW = 353,
        GET_PRESENTS_STATE = 354,
        APPLY_LOTTERY_REWARD = 355,
        GET_ADS_STATE = 356,
        /// <summary>
        /// The highest value, 357, is still below 16384 and so still fits in a two-byte varint.
        /// </summary>
        APPLY_ADS_MAIN_REWARD = 357,
      }
    }
    #endregion
    
  }
  
  #endregion
  
}

#endregion Designer generated code
