/*
 * Defines a response envelope with three optional scalar fields, a type code, a number and a
 * current time, plus extension fields that carry type-specific payloads such as the battle
 * responses. The static class Proto.BaseResponse supplies only a Descriptor field, whose first
 * read runs its static constructor, and a RegisterAllExtensions method that registers nothing. The
 * message class of the same name in the outer namespace reads that Descriptor from its own static
 * constructor. Each scalar field has a has-flag, set either by passing a non-null constructor
 * argument or by a successful read from the stream. WriteTo, CalcSerializedSize, Equals and
 * PrintTo all go by those flags. The nested Type enum lists the numeric codes written to field 1.
 */
using System;
using Google.ProtocolBuffers;
using Sh.ServerInteraction.Proto;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction.Proto
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class BaseResponse {
        /// <summary>
        /// Always null; reading it serves only to force this class's static constructor to run.
        /// </summary>
        internal static readonly object Descriptor;

        static BaseResponse() {
            Descriptor = null;
        }

        /// <summary>
        /// Adds nothing to the registry. The battle extensions of BaseResponse are added by
        /// BattleResponses.RegisterAllExtensions instead.
        /// </summary>
        public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
        }
    }
}

namespace Sh.ServerInteraction
{
    /// <summary>
    /// An extendable message: besides its three scalar fields it can hold extensions such as
    /// BattleResultResponse.Cmd (401) and BattleReplayResponse.Cmd (402), which the base class
    /// reads and writes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class BaseResponse : global::Google.ProtocolBuffers.ExtendableMessageLite<BaseResponse> {
        /// <summary>
        /// All three arguments are non-null, so the default instance reports HasType, HasNumber and
        /// HasCurrentTime as true, holding UNKNOWN, 0 and 0, and serializes all three fields.
        /// </summary>
        private static readonly BaseResponse defaultInstance = new BaseResponse(Types.Type.UNKNOWN, default(int), default(int));

        /// <summary>
        /// Runs after defaultInstance is assigned, then forces the Proto.BaseResponse static
        /// constructor to run.
        /// </summary>
        static BaseResponse() {
            object.ReferenceEquals(global::Sh.ServerInteraction.Proto.BaseResponse.Descriptor, null);
        }

        /// <summary>
        /// Each null argument leaves its has-flag false and its value at the type default. For
        /// example, new BaseResponse(Types.Type.ERROR, null, 5) sets the type and current time and
        /// leaves number absent.
        /// </summary>
        public BaseResponse(global::Sh.ServerInteraction.BaseResponse.Types.Type? _type, int? _number,
            int? _currentTime) {
            if (_type != null) {
                type_ = _type.Value;
                hasType = true;
            }
            if (_number != null) {
                number_ = _number.Value;
                hasNumber = true;
            }
            if (_currentTime != null) {
                currentTime_ = _currentTime.Value;
                hasCurrentTime = true;
            }
        }
        
        /// <summary>
        /// Each flag records presence separately from its value, so a set field holding 0 can be
        /// told apart from an absent one.
        /// </summary>
        private readonly bool hasType;
        private readonly global::Sh.ServerInteraction.BaseResponse.Types.Type type_;
        private readonly bool hasNumber;
        private readonly int number_;
        private readonly bool hasCurrentTime;
        private readonly int currentTime_;

        override public pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new BaseResponse(input, extensionRegistry);
        }

        /// <summary>
        /// Reads tags until the stream ends or an end-group tag appears. A tag is the field number
        /// shifted left by 3, OR-ed with the wire type, so 8, 16 and 24 are fields 1, 2 and 3 as
        /// varints. Any other nonzero tag, including an extension field, goes to ParseUnknownField
        /// together with the caller's registry.
        /// </summary>
        public BaseResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            uint tag;

            while (input.ReadTag(out tag)) {
                switch (tag) {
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
                        // hasType is set only when ReadEnum returns true. Otherwise it keeps its
                        // earlier value, so a later valid field 1 can still set it.
                        if (input.ReadEnum(ref type_)) {
                            hasType = true;
                        }

                        break;
                    }
                    case 16: {
                        // A repeated field 2 or 3 overwrites the value, and the flag takes the
                        // result of the latest read.
                        hasNumber = input.ReadInt32(out number_);
                        break;
                    }
                    case 24: {
                        hasCurrentTime = input.ReadInt32(out currentTime_);
                        break;
                    }
                }
            }

            input.CheckLastTagZero();
        }

        public static BaseResponse DefaultInstance {
            get { return defaultInstance; }
        }

        override public BaseResponse DefaultInstanceForType {
            get { return DefaultInstance; }
        }

        public bool HasType {
            get { return hasType; }
        }

        public global::Sh.ServerInteraction.BaseResponse.Types.Type Type {
            get { return type_; }
        }

        public bool HasNumber {
            get { return hasNumber; }
        }

        public int Number {
            get { return number_; }
        }

        public bool HasCurrentTime {
            get { return hasCurrentTime; }
        }

        public int CurrentTime {
            get { return currentTime_; }
        }

        /// <summary>
        /// Writes the set scalar fields in ascending field-number order, then the extensions, which
        /// is the same content CalcSerializedSize counts.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
            int size = SerializedSize;
            var extensionWriter = CreateExtensionWriter(this);

            if (hasType) {
                output.WriteEnum(1, (int) type_, type_);
            }
            if (hasNumber) {
                output.WriteInt32(2, number_);
            }
            if (hasCurrentTime) {
                output.WriteInt32(3, currentTime_);
            }
            // 536870912 is 2^29, one above the largest legal protobuf field number, so every
            // extension number falls below this limit and is written after the three regular
            // fields.
            extensionWriter.WriteUntil(536870912, output);
        }

        override public int SerializedSize {
            get {
                return CalcSerializedSize();
            }
        }

        /// <summary>
        /// Must count exactly what WriteTo writes. For example, type ERROR (3) and number 7 with
        /// current time unset give 2 + 2 = 4 bytes, plus ExtensionsSerializedSize. A current time
        /// of 1,700,000,000 would add 1 tag byte and a 5-byte varint.
        /// </summary>
        private int CalcSerializedSize() {
            int size = 0;
            if (hasType) {
                size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
            }
            if (hasNumber) {
                size += pb::CodedOutputStream.ComputeInt32Size(2, number_);
            }
            if (hasCurrentTime) {
                size += pb::CodedOutputStream.ComputeInt32Size(3, currentTime_);
            }
            size += ExtensionsSerializedSize;
            return size;
        }

        /// <summary>
        /// Every instance hashes to 0, so hashing stays consistent with Equals however the fields
        /// compare.
        /// </summary>
        override public int GetHashCode() {
            return 0;
        }

        /// <summary>
        /// A field's value is compared only when both sides have it set, so two instances that
        /// differ only in an unset field's stored value are equal. The base class comparison then
        /// decides the rest.
        /// </summary>
        override public bool Equals(object obj) {
            var other = obj as BaseResponse;
            if (other == null) return false;

            if (hasType != other.hasType || hasType && !type_.Equals(other.type_)) return false;

            if (hasNumber != other.hasNumber || hasNumber && !number_.Equals(other.number_)) return false;

            if (hasCurrentTime != other.hasCurrentTime
                || hasCurrentTime && !currentTime_.Equals(other.currentTime_)) return false;

            if (!base.Equals(other)) return false;

            return true;
        }

        /// <summary>
        /// Prints each scalar under its field name together with its has-flag, then lets the base
        /// class print its own part.
        /// </summary>
        override public void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("type", hasType, type_, writer);
            PrintField("number", hasNumber, number_, writer);
            PrintField("currentTime", hasCurrentTime, currentTime_, writer);
            base.PrintTo(writer);
        }
        
        /// <summary>
        /// Nesting gives the enum the full name BaseResponse.Types.Type, which the constructor, the
        /// fields and the accessors use.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types
        {
          /// <summary>
          /// The int values are what WriteEnum writes for field 1, so renumbering a member changes
          /// the meaning of data already exchanged. The numbering skips some values, such as 21, 33
          /// and 50 to 55, which have no member.
          /// </summary>
          public enum Type : int {
            /// <summary>
            /// UNKNOWN, value 0, is the type held by the default instance.
            /// </summary>
            UNKNOWN = 0,
            STATUS = 1,
            COMMANDS_PACK = 2,
            ERROR = 3,
            AUTHORIZE = 4,
            AUTHORIZE_FAIL = 5,
            LOCATION = 6,
            NEW_BORN = 7,
            PREGNANCY_STATUS = 8,
            TRAIN_RESULT = 9,
            REMOVE_OBSTACLE = 10,
            BATTLE_RESULT = 11,
            OPEN_CHEST_RESULT = 12,
            VISIT_PLAYER = 13,
            TRAINING_COMPLETE = 14,
            ROOM_CONSTRUCTED = 15,
            BATTLE_REPLAY = 16,
            QUEST_CHANGES = 17,
            QUEST_STATE = 18,
            NEW_WISHES = 19,
            TRAVEL_MAP = 20,
            NEW_UNITS = 22,
            CHANGE_SERVER_URL = 23,
            SHOW_MAINTENANCE = 24,
            LEVEL_REWARDS = 25,
            TUTORIAL_STATE = 26,
            SHOW_WINDOW = 27,
            CHECK_ACCOUNTS = 28,
            MOVE_GAME = 29,
            CHAPTER_REWARDS = 30,
            PLAYERS_TOP = 31,
            LINK_GAME = 32,
            NOTIFICATIONS = 34,
            SCOUT_PLAYER = 35,
            ATTACK_RESULT = 36,
            ATTACK_FAILED = 37,
            FIND_FRIENDS_RESULT = 38,
            GIFTS_STATE = 39,
            NEW_GIFT_WAS_DELIVERED = 40,
            BATTLE_HISTORY = 41,
            PVP_POINT_INFO = 42,
            NEW_DEFENDS = 43,
            LIVING_ROOM_PAIRS = 44,
            ACHIEVEMENT_CHANGES = 45,
            ACHIEVEMENT_STATE = 46,
            RANDOM_EVENT = 47,
            RANDOM_EVENT_UPDATE = 48,
            INVASION = 49,
            COMPLETE_CRAFT = 56,
            TUTORIAL_BATTLE = 58,
            ADD_ITEM = 59,
            FAKE_SOCIAL_NETWORK_STATE = 61,
            FAKE_SOCIAL_NETWORK_CHANGES = 62,
            SERVER_STOP_PLANNED = 63,
            LEADERBOARD_COUNTERS_CHANGES = 64,
            LEADERBOARD_COUNTERS_STATE = 65,
            TUTORIAL_STEP_REWARD = 66,
            SCOUT_REVENGE_RESPONSE = 67,
            PVP_OPPONENT_CHANGED = 68,
            RATE_ME_STATE = 69,
            ADMIN_MESSAGES = 70,
            CHAT_MESSAGES = 71,
            CHAT_STATUS = 72,
            PORTAL = 73,
            FIRST_PORTAL_LEVEL_WINS = 74,
            RANDOM_REWARD_GOOD = 75,
            PORTAL_FARMERS_TOP = 76,
            TUTORIAL_ASSISTANTS_STATE = 77,
            CLAN_OPERATION_RESULT = 80,
            PLAYER_CLAN = 81,
            FULL_CLAN_INFO = 82,
            SEARCH_FOR_CLANS_RESULT = 83,
            CLANS_TOP_RESPONSE = 84,
            CLAN_EVENTS = 85,
            PREMIUM_ACCOUNT_STATE = 86,
            OFFER_CHANGES = 87,
            CLIENT_VERSION_INFO = 90,
            COMPLAIN_CHAT_MSG_RESULT = 91,
            OFFER_APPLICATION_FAILED = 92,
            PUSH_NOTIFICATION_SETTINGS = 93,
            DUEL_BID_INFO = 94,
            PLAYER_PROFILE = 95,
            TROPHY_STATE = 96,
            TROPHY_CHANGES = 97,
            FULL_TOURNEY_INFO = 100,
            TOURNEY_STATE = 101,
            TOURNEY_SEASON_TOP = 102,
            TOURNEY_CURRENT_SEASON = 103,
            TOURNEY_SEASONS_HISTORY = 104,
            TOURNEY_BATTLE = 105,
            PLAYER_PROFILE_FACEBOOK_POST_REWARDS = 106,
            TOURNEY_CHAT_MESSAGES = 107,
            TOURNEY_SHOP = 108,
            GENERATED_EQUIPMENT_COMPLETE = 109,
            AVAILABLE_FOR_ATTACK = 111,
            PLAYER_WAS_ATTACKED = 112,
            BATTLE_STATISTIC_FROM_REPLAY = 113,
            CLAN_WAR_SHORT_STATE = 120,
            CLAN_WAR_STATE = 121,
            CLAN_WAR_STATE_CHANGES = 122,
            CLAN_WAR_TOP = 123,
            CLAN_REWARD_STATE = 130,
            CLAN_WAR_SQUAD_UNITS_IN_POINT = 131,
            CLAN_WARS_HISTORY = 132,
            CLAN_WAR_CHAT_MESSAGES = 133,
            GEMSTONE_MODIFICATION_RESULT = 136,
            CRUSADE_BATTLE = 140,
            CRUSADE_SHORT_STATE = 141,
            CRUSADE_STATE = 142,
            CRUSADE_BATTLE_RESULT = 143,
            CRUSADE_BUY_MERCENARY = 144,
            CRUSADE_BUY_SPELL = 145,
            CRUSADE_PERIOD_TOP = 146,
            CRUSADE_DISABLED = 147,
            CAPTCHA_DEBUFF_STATE = 148,
            CAPTCHA_VALIDATION_RESULT = 149,
            FESTIVAL_STATE = 151,
            LOTTERY_STATE = 152,
            SPIN_LOTTERY_REWARD = 153,
            SHOW_FESTIVAL_ADS_REWARDS = 154,
            CLAIM_QUEST_POINTS_REWARD_RESULT = 155,
            VALIDATION_REPLAY_IDS_RESPONSE = 156,
            INITIAL_STATE_FROM_REPLAY_RESPONSE = 157,
            VALIDATE_BATTLE_RESULT = 158,
            COMMANDER_PATH_SLOT_REWARD = 160,
            FESTIVAL_CONTENT_STATE_BY_TYPE = 161,
            REWARDS_LIST_GOOD = 162,
            SUPER_EVENT_RESPONSE = 163,
            SEND_PRESENT_RESULT = 164,
            INSERT_RUNE_RESPONSE = 165,
            HARVEST_MAIN_REWARD = 166,
            VOTINGS_RESPONSE = 167,
            FESTIVAL_POINT_INFO = 168,
            PRESENTS_STATE = 169,
            ADS_STATE = 170,
            AD_VIDEO = 171,
            APPLY_SPECIAL_OFFER_NOT_APPLIED = 172,
            ATTACK_LOG = 173,
            ATTACK_PLAYER = 174,
            ATTACK_PLAYER_FAIL = 175,
            AUTHORIZE_FAILED = 176,
            BUY_CRUSADE_MERCENARY_RESPONSE = 177,
            BUY_CRUSADE_SPELL_RESPONSE = 178,
            CAPTCHA_UPDATED_PERFORMANCE_STATE = 179,
            CAPTCHA_VALIDATION = 180,
            CLANS_TOP_RATING = 181,
            CLAN_DUEL_INFO = 182,
            CLAN_EVENTS_PROGRESS_CHANGES = 183,
            CLAN_INFO = 184,
            CLAN_RESEARCH_STATE = 185,
            CLAN_WAR_CLAN_WAR_STATE = 186,
            CLAN_WAR_CLAN_WAR_STATE_CHANGES = 187,
            CLAN_WAR_ESTIMATION_CURRENCY_UPDATE = 188,
            CLAN_WAR_HISTORY = 189,
            CLAN_WAR_RATING = 190,
            CLAN_WAR_SHORT_CLAN_WAR_STATE = 191,
            CLIENT_VERSION_CONTROL = 192,
            COMMANDER_PATH_UNLOCK_REWARD_RESULT = 193,
            COMPLAIN_RESULT = 194,
            COMPLETE_CHAPTER = 195,
            CRUSADE_DISABLED_RESPONSE = 196,
            CRUSADE_TOP_RESPONSE = 197,
            CURRENT_LOCATION_DATA = 198,
            DEBUG_SHORT_NAME_FOR_LOG = 199,
            /// <summary>
            /// EMPTY is an ordinary code with value 200, separate from UNKNOWN.
            /// </summary>
            EMPTY = 200,
            FACEBOOK_RESPONSE = 201,
            FAKE_SOCIAL_NETWORK_CHANGED_STATE = 202,
            FESTIVALS_STATE = 203,
            FESTIVAL_CONTENT_NOTIFICATION = 204,
            FESTIVAL_CONTENT_REWARD = 205,
            FESTIVAL_POINTS_CANGED = 206,
            FIND_FRIENDS = 207,
            FIND_OPONENTS = 208,
            FINISH_CRAFT_RESPONSE = 209,
            FRIENDS_GIFTS_NEW = 210,
            FRIENDS_GIFTS_STATE = 211,
            GEMSTONE_MODIFICATION_RESPONCE = 212,
            GENERATED_EQUIPMENT_BOUGHT = 213,
            GENERATE_SLOTS = 214,
            GET_BATTLE_STATISTIC = 215,
            GIVEOUT_ITEM = 216,
            LEADERBOARD_OPEN = 217,
            LEADERBOARD_PREOPEN = 218,
            LEVEL_COMPLETE_REWARD = 219,
            LOCATION_RANDOM_EVENT_STATE = 220,
            LOCATION_RANDOM_EVENT_UPDATE = 221,
            NEWS_REQUEST = 222,
            NEW_ROOM_REPLAY = 223,
            NEW_TOURNEY_INFO = 224,
            NEW_TUTORIAL_BATTLE_REPLAY_ID = 225,
            NOTIFICATION = 226,
            OPEN_CHEST = 227,
            OPERATION_RESULT = 228,
            PLAYER_ATTACKED = 229,
            PORTAL_LEVEL_WINS = 230,
            PORTAL_RANDOM_REWARD = 231,
            PORTAL_STATE = 232,
            PORTAL_TOP_RATING = 233,
            PREMIUM_ACC_STATE = 234,
            PROMO_BUNDLE_REMINDER = 235,
            PUSH_NOTIFICATIONS_SETTINGS = 236,
            QUESTS_STATE = 237,
            QUEST_CHANGE_BRIEF = 238,
            RATE_ME_REQUEST = 239,
            SEARCH_RESULT = 240,
            SHUTDOWN_SERVER = 241,
            SLOT_MACHINE_RESULT = 242,
            SPECIAL_OFFER_STATE_CHANGES = 243,
            STOP_RUN = 244,
            SUPER_EVENTS_STATE = 245,
            TOURNEY_SEASON_DATA = 246,
            TOURNEY_SEASON_HISTORY = 247,
            TROPHY_STATE_CHANGES = 248,
            UPDATE_REGIONAL_STATE = 249,
            UPDATE_TRAIN = 250,
            USER_PROFILE = 251,
            VOTE_YES = 252,
            WHEEL_SMASH_STATE = 253,
            WOMAN_NEED_GIVE_BIRTH = 254,
            WOMAN_NEW_BORN = 255,
            /// <summary>
            /// WOMAN_PAIRS_STATS is the highest value. Values from 128 upward need two varint
            /// bytes, so ComputeEnumSize(1, 256) is 3 bytes including the tag.
            /// </summary>
            WOMAN_PAIRS_STATS = 256,
          }
        }
    }
}
