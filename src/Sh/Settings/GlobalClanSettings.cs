/*
 * Holds clan-wide settings as an immutable protocol buffer message, with nested message types for
 * one role's definition and for that role's boolean permissions. Each message is built either from
 * constructor arguments or by reading tagged fields from an ICodedInputStream. Each is written
 * back with WriteTo, whose field numbers match the tags its parsing constructor accepts.
 * CalcSerializedSize applies the same presence checks as WriteTo, so SerializedSize agrees with
 * the bytes written. The outer message holds a list of ClanRoleDefinition, each of which may hold
 * a RoleAuthorities, so reading, writing, sizing, equality and printing recurse down that chain.
 */
namespace Sh.Settings {
    
    /// <summary>
    /// Every instance field is readonly and set only inside a constructor, so an instance never
    /// changes once built. Optional message fields count as present when non-null. The one optional
    /// int32 field keeps a separate has-flag. Both repeated fields are never null after
    /// construction.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class GlobalClanSettings : Google.ProtocolBuffers.GeneratedMessageLite<GlobalClanSettings> {
        /// <summary>
        /// Both public constructors chain here, so roles_ and minClanRatingIntervals_ start as
        /// cached empty read-only collections before any argument or stream is read. Because this
        /// constructor does not chain with this(), the field initializers run in it, which is how
        /// resetDonationPeriodSeconds_ gets 86400 on every construction path.
        /// </summary>
        private GlobalClanSettings() {
            roles_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition>();
            minClanRatingIntervals_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
        }
        /// <summary>
        /// Shared empty instance: all messages are null, both lists are empty, and all counts and
        /// lifetimes are 0. Unlike the other scalars, resetDonationPeriodSeconds is passed
        /// explicitly as 86400. DefaultInstance therefore reports HasResetDonationPeriodSeconds as
        /// true, and its WriteTo emits field 19.
        /// </summary>
        private readonly static GlobalClanSettings defaultInstance = new GlobalClanSettings((IntRange) null, (IntRange) null, (Resources) null, 0, 0, 0, 0, 0, 0, 0, (IntRange) null, (global::System.Collections.Generic.IList<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition>) null, (global::System.Collections.Generic.IList<int>) null, (ClanDonateSettings) null, new int?(86400), (ClanDuelSettings) null);
        
        /// <summary>
        /// Reading Clan.Descriptor forces Clan's type initializer to run before this type is first
        /// used; the comparison result is thrown away.
        /// </summary>
        static GlobalClanSettings() {
            object.ReferenceEquals(Clan.Descriptor, null);
        }
        
        /// <summary>
        /// Builds a message from values the caller already holds. Message arguments may be null and
        /// then read as absent. Plain int arguments have no way to be absent.
        /// _resetDonationPeriodSeconds alone carries presence through its nullability.
        /// </summary>
        public GlobalClanSettings(
               IntRange _nameLength, 
               IntRange _descriptionLength, 
               Resources _createClanPrice, 
               int _maxClanMembersCount, 
               int _maxHighRanksCount, 
               int _joinRequestTimeToLive, 
               int _inviteRequestsTimeToLive, 
               int _kickFromClanNotificationTimeToLive, 
               int _joinDeclinedNotificationTimeToLive, 
               int _maxMessageOfTheDayLength, 
               IntRange _clanAliasLengthRange, 
               global::System.Collections.Generic.IList<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition> _roles, 
               global::System.Collections.Generic.IList<int> _minClanRatingIntervals, 
               ClanDonateSettings _clanDonateSetting, 
               int? _resetDonationPeriodSeconds, 
               ClanDuelSettings _duelSettings)
            : this() {
            
            nameLength_ = _nameLength;
            descriptionLength_ = _descriptionLength;
            createClanPrice_ = _createClanPrice;
            // ReadOnlyCollection wraps the caller's list rather than copying it, so later changes
            // to that list show through RolesList. A null list falls back to the same cached empty
            // collection the private constructor set.
            if (_roles != null) {
                roles_ = new System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition>(_roles);
            } else {
                roles_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition>();
            }
            maxClanMembersCount_ = _maxClanMembersCount;
            maxHighRanksCount_ = _maxHighRanksCount;
            joinRequestTimeToLive_ = _joinRequestTimeToLive;
            inviteRequestsTimeToLive_ = _inviteRequestsTimeToLive;
            // Same wrap-or-empty rule as roles_, so MinClanRatingIntervalsList is never null
            // whichever path built the instance.
            if (_minClanRatingIntervals != null) {
                minClanRatingIntervals_ = new System.Collections.ObjectModel.ReadOnlyCollection<int>(_minClanRatingIntervals);
            } else {
                minClanRatingIntervals_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>();
            }
            kickFromClanNotificationTimeToLive_ = _kickFromClanNotificationTimeToLive;
            joinDeclinedNotificationTimeToLive_ = _joinDeclinedNotificationTimeToLive;
            clanDonateSetting_ = _clanDonateSetting;
            // A null argument leaves the value at its 86400 initializer with the has-flag false.
            // Any non-null value is recorded as present, 86400 included, and so is written as
            // field 19.
            if (_resetDonationPeriodSeconds != null) {
                resetDonationPeriodSeconds_ = _resetDonationPeriodSeconds.Value;
                hasResetDonationPeriodSeconds = true;
            }
            duelSettings_ = _duelSettings;
            maxMessageOfTheDayLength_ = _maxMessageOfTheDayLength;
            clanAliasLengthRange_ = _clanAliasLengthRange;
            
        }
        
        /// <summary>
        /// Reads fields until ReadTag reports no more input. Each case label is a wire tag: the
        /// field number shifted left three bits, ORed with the wire type. For example, 10 is field
        /// 1 length-delimited (1&lt;&lt;3|2), 64 is field 8 as a varint (8&lt;&lt;3|0), and 178 is
        /// field 22 length-delimited (22&lt;&lt;3|2). Fields may arrive in any order. A tag that
        /// repeats assigns again, so the last occurrence of a scalar or message wins.
        /// </summary>
        public GlobalClanSettings(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
            : this() {
            uint tag;
            while (input.ReadTag(out tag)) {
                switch(tag) {
                    // Tag 0 would mean field number 0, which protocol buffers never assign, so it
                    // is rejected as malformed input.
                    case 0: {
                        throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                    }
                    default: {
                        // An end-group tag stops parsing at once and returns. Fields not yet read
                        // keep the values seeded by the private constructor.
                        if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                            input.CheckLastTagZero();
                            return;
                        }
                        // Tags that no case names go to ParseUnknownField, which consumes that
                        // field's data so the loop can continue with the next tag.
                        ParseUnknownField(input, extensionRegistry, tag);
                        break;
                    }
                    case 10: {
                        // Nested messages are read with their type's DefaultInstance as the
                        // prototype, so each gets a fully built IntRange rather than null once its
                        // tag appears.
                        nameLength_ = input.ReadMessage<IntRange>(IntRange.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 18: {
                        descriptionLength_ = input.ReadMessage<IntRange>(IntRange.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 26: {
                        createClanPrice_ = input.ReadMessage<Resources>(Resources.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 58: {
                        // The tag is passed on to ReadMessageArray. The collection it returns
                        // replaces roles_, including the cached empty one set by this().
                        roles_ = input.ReadMessageArray(tag, global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 64: {
                        // Plain int32 fields are read straight into their backing field; no
                        // presence is tracked, so a missing field is indistinguishable from one
                        // sent as 0.
                        input.ReadInt32(out maxClanMembersCount_);
                        break;
                    }
                    case 72: {
                        input.ReadInt32(out maxHighRanksCount_);
                        break;
                    }
                    case 88: {
                        input.ReadInt32(out joinRequestTimeToLive_);
                        break;
                    }
                    case 104: {
                        input.ReadInt32(out inviteRequestsTimeToLive_);
                        break;
                    }
                    // Field 14 is accepted in both encodings: 112 (14<<3|0) is a single unpacked
                    // varint, and 114 (14<<3|2) is a packed, length-delimited run. ReadInt32Array
                    // receives the tag so it can tell the two apart.
                    case 114:
                    case 112: {
                        minClanRatingIntervals_ = input.ReadInt32Array(tag);
                        break;
                    }
                    case 120: {
                        input.ReadInt32(out kickFromClanNotificationTimeToLive_);
                        break;
                    }
                    case 128: {
                        input.ReadInt32(out joinDeclinedNotificationTimeToLive_);
                        break;
                    }
                    case 146: {
                        clanDonateSetting_ = input.ReadMessage<ClanDonateSettings>(ClanDonateSettings.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 152: {
                        // The bool that ReadInt32 returns becomes the has-flag. If field 19 never
                        // appears, the value stays at its 86400 initializer and
                        // HasResetDonationPeriodSeconds stays false.
                        hasResetDonationPeriodSeconds = input.ReadInt32(out resetDonationPeriodSeconds_);
                        break;
                    }
                    case 162: {
                        // Field 20 as length-delimited (20<<3|2). The nested ClanDuelSettings
                        // replaces the null left by this(), so HasDuelSettings turns true only
                        // when the tag was seen.
                        duelSettings_ = input.ReadMessage<ClanDuelSettings>(ClanDuelSettings.DefaultInstance, extensionRegistry);
                        break;
                    }
                    case 168: {
                        input.ReadInt32(out maxMessageOfTheDayLength_);
                        break;
                    }
                    case 178: {
                        clanAliasLengthRange_ = input.ReadMessage<IntRange>(IntRange.DefaultInstance, extensionRegistry);
                        break;
                    }
                }
            }
            
            // If either read left a list null, it is replaced by the cached empty collection. The
            // NullOrEmpty properties, Equals and CalcSerializedSize all call Count without a null
            // check.
            if (roles_ == null) { roles_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition>(); }
            if (minClanRatingIntervals_ == null) { minClanRatingIntervals_ = Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<int>(); }
            input.CheckLastTagZero();
        }
        /// <summary>
        /// Lets any instance, DefaultInstance included, act as a factory that parses a new
        /// GlobalClanSettings from a stream.
        /// </summary>
        public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
            return new GlobalClanSettings(input, extensionRegistry);
        }
        
        
        public static GlobalClanSettings DefaultInstance {
            get { return defaultInstance; }
        }
        
        public override GlobalClanSettings DefaultInstanceForType {
            get { return DefaultInstance; }
        }
        
        /// <summary>
        /// Null means field 1 is absent. WriteTo and CalcSerializedSize skip it then, and Equals
        /// treats two nulls as equal.
        /// </summary>
        private readonly IntRange nameLength_;
        public IntRange NameLength {
            get { return nameLength_; }
        }
        
        private readonly IntRange descriptionLength_;
        public IntRange DescriptionLength {
            get { return descriptionLength_; }
        }
        
        private readonly Resources createClanPrice_;
        public Resources CreateClanPrice {
            get { return createClanPrice_; }
        }
        
        /// <summary>
        /// Never null after construction. With no roles it holds the shared cached empty
        /// collection, so RolesNullOrEmpty amounts to a plain emptiness check.
        /// </summary>
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition> roles_;
        public bool RolesNullOrEmpty {
            get { return roles_.Count == 0; }
        }
        public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition> RolesList {
            get { return roles_; }
        }
        
        /// <summary>
        /// Plain int32 fields such as this one have no has-flag, and WriteTo emits them even when
        /// 0.
        /// </summary>
        private readonly int maxClanMembersCount_;
        public int MaxClanMembersCount {
            get { return maxClanMembersCount_; }
        }
        
        private readonly int maxHighRanksCount_;
        public int MaxHighRanksCount {
            get { return maxHighRanksCount_; }
        }
        
        private readonly int joinRequestTimeToLive_;
        public int JoinRequestTimeToLive {
            get { return joinRequestTimeToLive_; }
        }
        
        private readonly int inviteRequestsTimeToLive_;
        public int InviteRequestsTimeToLive {
            get { return inviteRequestsTimeToLive_; }
        }
        
        /// <summary>
        /// Order is kept exactly as given or read, and Equals compares it position by position.
        /// </summary>
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<int> minClanRatingIntervals_;
        public bool MinClanRatingIntervalsNullOrEmpty {
            get { return minClanRatingIntervals_.Count == 0; }
        }
        public global::System.Collections.ObjectModel.ReadOnlyCollection<int> MinClanRatingIntervalsList {
            get { return minClanRatingIntervals_; }
        }
        
        private readonly int kickFromClanNotificationTimeToLive_;
        public int KickFromClanNotificationTimeToLive {
            get { return kickFromClanNotificationTimeToLive_; }
        }
        
        private readonly int joinDeclinedNotificationTimeToLive_;
        public int JoinDeclinedNotificationTimeToLive {
            get { return joinDeclinedNotificationTimeToLive_; }
        }
        
        /// <summary>
        /// Presence of this optional message is simply whether it is non-null, which
        /// HasClanDonateSetting reports.
        /// </summary>
        private readonly ClanDonateSettings clanDonateSetting_;
        public bool HasClanDonateSetting {
            get { return clanDonateSetting_ != null; }
        }
        public ClanDonateSettings ClanDonateSetting {
            get { return clanDonateSetting_; }
        }
        
        /// <summary>
        /// A separate presence flag is needed because 86400 is both the initializer and a value
        /// that can be sent. WriteTo, CalcSerializedSize, Equals and PrintTo consult the flag.
        /// ResetDonationPeriodSeconds returns the stored value whether or not it was set.
        /// </summary>
        private readonly bool hasResetDonationPeriodSeconds;
        private readonly int resetDonationPeriodSeconds_ = 86400;
        public bool HasResetDonationPeriodSeconds {
            get { return hasResetDonationPeriodSeconds; }
        }
        public int ResetDonationPeriodSeconds {
            get { return resetDonationPeriodSeconds_; }
        }
        
        /// <summary>
        /// Optional message at field 20; as with the other message fields, a null reference stands
        /// for absence.
        /// </summary>
        private readonly ClanDuelSettings duelSettings_;
        public bool HasDuelSettings {
            get { return duelSettings_ != null; }
        }
        public ClanDuelSettings DuelSettings {
            get { return duelSettings_; }
        }
        
        private readonly int maxMessageOfTheDayLength_;
        public int MaxMessageOfTheDayLength {
            get { return maxMessageOfTheDayLength_; }
        }
        
        private readonly IntRange clanAliasLengthRange_;
        public IntRange ClanAliasLengthRange {
            get { return clanAliasLengthRange_; }
        }

        /// <summary>
        /// Writes fields in ascending field-number order, using the same numbers the parser derives
        /// from tags (field 1 is tag 10, field 22 is tag 178). Message fields are skipped when
        /// null, lists when empty, and field 19 when its has-flag is false. Every plain int32 is
        /// written even when 0, so a round trip always brings those fields back.
        /// </summary>
        public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
            CalcSerializedSize();
            if (nameLength_ != null) {
                output.WriteMessage(1, nameLength_);
            }
            if (descriptionLength_ != null) {
                output.WriteMessage(2, descriptionLength_);
            }
            if (createClanPrice_ != null) {
                output.WriteMessage(3, createClanPrice_);
            }
            // An empty list emits nothing, and on reading back it becomes the cached empty
            // collection again.
            if (roles_ != null && roles_.Count > 0) {
                output.WriteMessageArray(7, roles_);
            }
            output.WriteInt32(8, maxClanMembersCount_);
            output.WriteInt32(9, maxHighRanksCount_);
            output.WriteInt32(11, joinRequestTimeToLive_);
            output.WriteInt32(13, inviteRequestsTimeToLive_);
            if (minClanRatingIntervals_ != null && minClanRatingIntervals_.Count > 0) {
                // CalcSerializedSize sizes this as one tag byte per element with no length prefix,
                // so any change to how field 14 is written has to change that block too.
                output.WriteInt32Array(14, minClanRatingIntervals_);
            }
            output.WriteInt32(15, kickFromClanNotificationTimeToLive_);
            output.WriteInt32(16, joinDeclinedNotificationTimeToLive_);
            if (clanDonateSetting_ != null) {
                output.WriteMessage(18, clanDonateSetting_);
            }
            // Only an explicitly set value is written. An instance parsed without field 19 writes
            // nothing here even though ResetDonationPeriodSeconds returns 86400.
            if (hasResetDonationPeriodSeconds) {
                output.WriteInt32(19, resetDonationPeriodSeconds_);
            }
            if (duelSettings_ != null) {
                output.WriteMessage(20, duelSettings_);
            }
            output.WriteInt32(21, maxMessageOfTheDayLength_);
            if (clanAliasLengthRange_ != null) {
                output.WriteMessage(22, clanAliasLengthRange_);
            }
        }
        
        /// <summary>
        /// Recomputed on every call from the current fields; no size is cached.
        /// </summary>
        public override int SerializedSize {
            get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Sums, for each field WriteTo would emit, the tag plus the encoded value, using the same
        /// presence rules. For example, maxClanMembersCount 50 costs 2 bytes (one-byte tag 64 plus
        /// one varint byte), while 300 costs 3 because varints carry 7 bits per byte. A negative
        /// int32 costs 11, since it is sign-extended to a 10-byte varint.
        /// </summary>
        private int CalcSerializedSize() {
            int size = 0;
            if (nameLength_ != null) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(1, nameLength_);
            }
            if (descriptionLength_ != null) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(2, descriptionLength_);
            }
            if (createClanPrice_ != null) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(3, createClanPrice_);
            }
            // Each role is sized as its own field-7 entry: tag, length prefix and the nested
            // message's own size. With no roles the loop adds nothing.
            if (roles_ != null) {
                foreach (global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition element in roles_) {
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(7, element);
                }
            }
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, maxClanMembersCount_);
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, maxHighRanksCount_);
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, joinRequestTimeToLive_);
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(13, inviteRequestsTimeToLive_);
            {
                // Sums the bare varint lengths, then adds Count for the tags, because field 14's
                // varint tag 112 fits in one byte. For [100, 500] that is 1 + 2 data bytes plus 2
                // tag bytes, 5 in all. An empty list adds 0, matching WriteTo skipping it.
                int dataSize = 0;
                foreach (int element in MinClanRatingIntervalsList) {
                    dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                size += minClanRatingIntervals_.Count;
            }
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(15, kickFromClanNotificationTimeToLive_);
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(16, joinDeclinedNotificationTimeToLive_);
            if (clanDonateSetting_ != null) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(18, clanDonateSetting_);
            }
            // Counted only when the has-flag is set, in step with WriteTo.
            if (hasResetDonationPeriodSeconds) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(19, resetDonationPeriodSeconds_);
            }
            if (duelSettings_ != null) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(20, duelSettings_);
            }
            // Field 21's tag is 168, which needs two varint bytes, so a value of 0 here costs 3
            // bytes rather than 2.
            size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(21, maxMessageOfTheDayLength_);
            if (clanAliasLengthRange_ != null) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(22, clanAliasLengthRange_);
            }
            return size;
        }
        
        /// <summary>
        /// Every instance returns 0, so equal instances always share a hash code as Equals
        /// requires, and all instances land in the same bucket of a hashed collection.
        /// </summary>
        public override int GetHashCode() {
                    return 0;
                }

        /// <summary>
        /// Compares field by field and returns false at the first difference. Message fields count
        /// null as equal only to null and otherwise use the nested Equals. Plain ints compare
        /// directly. Field 19 compares has-flags first and the values only when both are set.
        /// </summary>
        public override bool Equals(object obj) {
            GlobalClanSettings other = obj as GlobalClanSettings;
            if (other == null) {
                return false;
            }
            if (nameLength_ == null && other.nameLength_ != null || nameLength_ != null && !nameLength_.Equals(other.nameLength_)) {
                return false;
            }
            if (descriptionLength_ == null && other.descriptionLength_ != null || descriptionLength_ != null && !descriptionLength_.Equals(other.descriptionLength_)) {
                return false;
            }
            if (createClanPrice_ == null && other.createClanPrice_ != null || createClanPrice_ != null && !createClanPrice_.Equals(other.createClanPrice_)) {
                return false;
            }
            // The reference check covers the common case where both sides hold the same cached
            // empty collection. Otherwise lengths and then elements are compared in order, so the
            // same roles in a different order are unequal.
            if (roles_ != other.roles_) {
                if (roles_.Count != other.roles_.Count) {
                    return false;
                }
                for (int ix = 0; ix < roles_.Count; ix++) {
                    if (!roles_[ix].Equals(other.roles_[ix])) {
                        return false;
                    }
                }
            }
            if (maxClanMembersCount_ != other.maxClanMembersCount_) {
                return false;
            }
            if (maxHighRanksCount_ != other.maxHighRanksCount_) {
                return false;
            }
            if (joinRequestTimeToLive_ != other.joinRequestTimeToLive_) {
                return false;
            }
            if (inviteRequestsTimeToLive_ != other.inviteRequestsTimeToLive_) {
                return false;
            }
            // Same pattern as roles_, comparing ints by value at each index.
            if (minClanRatingIntervals_ != other.minClanRatingIntervals_) {
                if (minClanRatingIntervals_.Count != other.minClanRatingIntervals_.Count) {
                    return false;
                }
                for (int ix = 0; ix < minClanRatingIntervals_.Count; ix++) {
                    if (minClanRatingIntervals_[ix] != other.minClanRatingIntervals_[ix]) {
                        return false;
                    }
                }
            }
            if (kickFromClanNotificationTimeToLive_ != other.kickFromClanNotificationTimeToLive_) {
                return false;
            }
            if (joinDeclinedNotificationTimeToLive_ != other.joinDeclinedNotificationTimeToLive_) {
                return false;
            }
            if (clanDonateSetting_ == null && other.clanDonateSetting_ != null || clanDonateSetting_ != null && !clanDonateSetting_.Equals(other.clanDonateSetting_)) {
                return false;
            }
            // Two instances that both lack field 19 match here whatever value they store. One set
            // and one unset never match, even if both hold 86400.
            if (hasResetDonationPeriodSeconds != other.hasResetDonationPeriodSeconds || (hasResetDonationPeriodSeconds && !resetDonationPeriodSeconds_.Equals(other.resetDonationPeriodSeconds_))) {
                return false;
            }
            if (duelSettings_ == null && other.duelSettings_ != null || duelSettings_ != null && !duelSettings_.Equals(other.duelSettings_)) {
                return false;
            }
            if (maxMessageOfTheDayLength_ != other.maxMessageOfTheDayLength_) {
                return false;
            }
            if (clanAliasLengthRange_ == null && other.clanAliasLengthRange_ != null || clanAliasLengthRange_ != null && !clanAliasLengthRange_.Equals(other.clanAliasLengthRange_)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prints each field by name in field-number order. Plain ints, nameLength,
        /// descriptionLength, createClanPrice and clanAliasLengthRange pass true as the presence
        /// argument. clanDonateSetting, resetDonationPeriodSeconds and duelSettings pass their real
        /// presence. The two lists use the overload without a flag.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
            PrintField("nameLength", true, nameLength_, writer);
            PrintField("descriptionLength", true, descriptionLength_, writer);
            PrintField("createClanPrice", true, createClanPrice_, writer);
            PrintField("roles", roles_, writer);
            PrintField("maxClanMembersCount", true, maxClanMembersCount_, writer);
            PrintField("maxHighRanksCount", true, maxHighRanksCount_, writer);
            PrintField("joinRequestTimeToLive", true, joinRequestTimeToLive_, writer);
            PrintField("inviteRequestsTimeToLive", true, inviteRequestsTimeToLive_, writer);
            PrintField("minClanRatingIntervals", minClanRatingIntervals_, writer);
            PrintField("kickFromClanNotificationTimeToLive", true, kickFromClanNotificationTimeToLive_, writer);
            PrintField("joinDeclinedNotificationTimeToLive", true, joinDeclinedNotificationTimeToLive_, writer);
            PrintField("clanDonateSetting", clanDonateSetting_ != null, clanDonateSetting_, writer);
            PrintField("resetDonationPeriodSeconds", hasResetDonationPeriodSeconds, resetDonationPeriodSeconds_, writer);
            PrintField("duelSettings", duelSettings_ != null, duelSettings_, writer);
            PrintField("maxMessageOfTheDayLength", true, maxMessageOfTheDayLength_, writer);
            PrintField("clanAliasLengthRange", true, clanAliasLengthRange_, writer);
        }
        #region Nested types
        /// <summary>
        /// Nested message types: ClanRoleDefinition entries fill RolesList, and each one may carry
        /// a RoleAuthorities.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
            /// <summary>
            /// Seven independent boolean permissions. Each has its own has-flag, so an explicit
            /// false is kept apart from absent. Only present flags are written, sized, compared as
            /// values and printed as present.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sealed class RoleAuthorities : Google.ProtocolBuffers.GeneratedMessageLite<global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities> {
                /// <summary>
                /// All seven flags are passed explicitly as false, so every has-flag on this
                /// instance is true and its WriteTo emits all seven fields.
                /// </summary>
                private readonly static global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities defaultInstance = new global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities(false, false, false, false, false, false, false);
                
                /// <summary>
                /// Same Clan.Descriptor access as the outer type's static constructor, forcing
                /// Clan's initialization first.
                /// </summary>
                static RoleAuthorities() {
                    object.ReferenceEquals(Clan.Descriptor, null);
                }
                
                /// <summary>
                /// A null argument leaves that permission absent, with value false and has-flag
                /// false. Any non-null value, false included, is recorded as present.
                /// </summary>
                public RoleAuthorities(
                       bool? _canEditClan, 
                       bool? _canInviteAndAcceptNewMembers, 
                       bool? _canStartAndCancelClanWars, 
                       bool? _canEditClanWarsMap, 
                       bool? _canDistributeClanRewards, 
                       bool? _canSetMessageOfTheDay, 
                       bool? _canChangeRolesName) {
                    
                    if (_canEditClan != null) {
                        canEditClan_ = _canEditClan.Value;
                        hasCanEditClan = true;
                    }
                    if (_canInviteAndAcceptNewMembers != null) {
                        canInviteAndAcceptNewMembers_ = _canInviteAndAcceptNewMembers.Value;
                        hasCanInviteAndAcceptNewMembers = true;
                    }
                    if (_canStartAndCancelClanWars != null) {
                        canStartAndCancelClanWars_ = _canStartAndCancelClanWars.Value;
                        hasCanStartAndCancelClanWars = true;
                    }
                    if (_canEditClanWarsMap != null) {
                        canEditClanWarsMap_ = _canEditClanWarsMap.Value;
                        hasCanEditClanWarsMap = true;
                    }
                    if (_canDistributeClanRewards != null) {
                        canDistributeClanRewards_ = _canDistributeClanRewards.Value;
                        hasCanDistributeClanRewards = true;
                    }
                    if (_canSetMessageOfTheDay != null) {
                        canSetMessageOfTheDay_ = _canSetMessageOfTheDay.Value;
                        hasCanSetMessageOfTheDay = true;
                    }
                    if (_canChangeRolesName != null) {
                        canChangeRolesName_ = _canChangeRolesName.Value;
                        hasCanChangeRolesName = true;
                    }
                    
                }
                
                /// <summary>
                /// Tags 8 through 56 are fields 1 through 7 as varints (field &lt;&lt; 3). This
                /// constructor chains to no other, so any flag not read keeps the default false
                /// with its has-flag false.
                /// </summary>
                public RoleAuthorities(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
                    uint tag;
                    while (input.ReadTag(out tag)) {
                        switch(tag) {
                            case 0: {
                                throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                            }
                            default: {
                                if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                                    input.CheckLastTagZero();
                                    return;
                                }
                                ParseUnknownField(input, extensionRegistry, tag);
                                break;
                            }
                            case 8: {
                                // The bool ReadBool returns becomes the has-flag, so presence is
                                // set by reading the field and not by the value read.
                                hasCanEditClan = input.ReadBool(out canEditClan_);
                                break;
                            }
                            case 16: {
                                hasCanInviteAndAcceptNewMembers = input.ReadBool(out canInviteAndAcceptNewMembers_);
                                break;
                            }
                            case 24: {
                                hasCanStartAndCancelClanWars = input.ReadBool(out canStartAndCancelClanWars_);
                                break;
                            }
                            case 32: {
                                hasCanEditClanWarsMap = input.ReadBool(out canEditClanWarsMap_);
                                break;
                            }
                            case 40: {
                                hasCanDistributeClanRewards = input.ReadBool(out canDistributeClanRewards_);
                                break;
                            }
                            case 48: {
                                hasCanSetMessageOfTheDay = input.ReadBool(out canSetMessageOfTheDay_);
                                break;
                            }
                            case 56: {
                                hasCanChangeRolesName = input.ReadBool(out canChangeRolesName_);
                                break;
                            }
                        }
                    }
                    
                    input.CheckLastTagZero();
                }
                public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
                    return new global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities(input, extensionRegistry);
                }
                
                
                public static global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities DefaultInstance {
                    get { return defaultInstance; }
                }
                
                public override global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities DefaultInstanceForType {
                    get { return DefaultInstance; }
                }
                
                private readonly bool hasCanEditClan;
                private readonly bool canEditClan_;
                public bool HasCanEditClan {
                    get { return hasCanEditClan; }
                }
                public bool CanEditClan {
                    get { return canEditClan_; }
                }
                
                private readonly bool hasCanInviteAndAcceptNewMembers;
                private readonly bool canInviteAndAcceptNewMembers_;
                public bool HasCanInviteAndAcceptNewMembers {
                    get { return hasCanInviteAndAcceptNewMembers; }
                }
                public bool CanInviteAndAcceptNewMembers {
                    get { return canInviteAndAcceptNewMembers_; }
                }
                
                private readonly bool hasCanStartAndCancelClanWars;
                private readonly bool canStartAndCancelClanWars_;
                public bool HasCanStartAndCancelClanWars {
                    get { return hasCanStartAndCancelClanWars; }
                }
                public bool CanStartAndCancelClanWars {
                    get { return canStartAndCancelClanWars_; }
                }
                
                private readonly bool hasCanEditClanWarsMap;
                private readonly bool canEditClanWarsMap_;
                public bool HasCanEditClanWarsMap {
                    get { return hasCanEditClanWarsMap; }
                }
                public bool CanEditClanWarsMap {
                    get { return canEditClanWarsMap_; }
                }
                
                private readonly bool hasCanDistributeClanRewards;
                private readonly bool canDistributeClanRewards_;
                public bool HasCanDistributeClanRewards {
                    get { return hasCanDistributeClanRewards; }
                }
                public bool CanDistributeClanRewards {
                    get { return canDistributeClanRewards_; }
                }
                
                private readonly bool hasCanSetMessageOfTheDay;
                private readonly bool canSetMessageOfTheDay_;
                public bool HasCanSetMessageOfTheDay {
                    get { return hasCanSetMessageOfTheDay; }
                }
                public bool CanSetMessageOfTheDay {
                    get { return canSetMessageOfTheDay_; }
                }
                
                private readonly bool hasCanChangeRolesName;
                private readonly bool canChangeRolesName_;
                public bool HasCanChangeRolesName {
                    get { return hasCanChangeRolesName; }
                }
                public bool CanChangeRolesName {
                    get { return canChangeRolesName_; }
                }

                /// <summary>
                /// Emits only present flags, in field order 1 to 7. A present false is still
                /// written.
                /// </summary>
                public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
                    CalcSerializedSize();
                    if (hasCanEditClan) {
                        output.WriteBool(1, canEditClan_);
                    }
                    if (hasCanInviteAndAcceptNewMembers) {
                        output.WriteBool(2, canInviteAndAcceptNewMembers_);
                    }
                    if (hasCanStartAndCancelClanWars) {
                        output.WriteBool(3, canStartAndCancelClanWars_);
                    }
                    if (hasCanEditClanWarsMap) {
                        output.WriteBool(4, canEditClanWarsMap_);
                    }
                    if (hasCanDistributeClanRewards) {
                        output.WriteBool(5, canDistributeClanRewards_);
                    }
                    if (hasCanSetMessageOfTheDay) {
                        output.WriteBool(6, canSetMessageOfTheDay_);
                    }
                    if (hasCanChangeRolesName) {
                        output.WriteBool(7, canChangeRolesName_);
                    }
                }
                
                public override int SerializedSize {
                    get { return CalcSerializedSize(); }
                }
                
                /// <summary>
                /// Each present flag adds 2 bytes: a one-byte tag and a one-byte bool varint. All
                /// seven present gives 14 bytes; none present gives 0.
                /// </summary>
                private int CalcSerializedSize() {
                    int size = 0;
                    if (hasCanEditClan) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(1, canEditClan_);
                    }
                    if (hasCanInviteAndAcceptNewMembers) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(2, canInviteAndAcceptNewMembers_);
                    }
                    if (hasCanStartAndCancelClanWars) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(3, canStartAndCancelClanWars_);
                    }
                    if (hasCanEditClanWarsMap) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(4, canEditClanWarsMap_);
                    }
                    if (hasCanDistributeClanRewards) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(5, canDistributeClanRewards_);
                    }
                    if (hasCanSetMessageOfTheDay) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(6, canSetMessageOfTheDay_);
                    }
                    if (hasCanChangeRolesName) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeBoolSize(7, canChangeRolesName_);
                    }
                    return size;
                }
                
                /// <summary>
                /// Returns 0 for every instance, which keeps it consistent with Equals.
                /// </summary>
                public override int GetHashCode() {
                        return 0;
                    }

                /// <summary>
                /// Equal when each flag has the same presence and, where present, the same value.
                /// An absent flag matches an absent flag regardless of the stored value.
                /// </summary>
                public override bool Equals(object obj) {
                    global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities other = obj as global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities;
                    if (other == null) {
                        return false;
                    }
                    if (hasCanEditClan != other.hasCanEditClan || (hasCanEditClan && !canEditClan_.Equals(other.canEditClan_))) {
                        return false;
                    }
                    if (hasCanInviteAndAcceptNewMembers != other.hasCanInviteAndAcceptNewMembers || (hasCanInviteAndAcceptNewMembers && !canInviteAndAcceptNewMembers_.Equals(other.canInviteAndAcceptNewMembers_))) {
                        return false;
                    }
                    if (hasCanStartAndCancelClanWars != other.hasCanStartAndCancelClanWars || (hasCanStartAndCancelClanWars && !canStartAndCancelClanWars_.Equals(other.canStartAndCancelClanWars_))) {
                        return false;
                    }
                    if (hasCanEditClanWarsMap != other.hasCanEditClanWarsMap || (hasCanEditClanWarsMap && !canEditClanWarsMap_.Equals(other.canEditClanWarsMap_))) {
                        return false;
                    }
                    if (hasCanDistributeClanRewards != other.hasCanDistributeClanRewards || (hasCanDistributeClanRewards && !canDistributeClanRewards_.Equals(other.canDistributeClanRewards_))) {
                        return false;
                    }
                    if (hasCanSetMessageOfTheDay != other.hasCanSetMessageOfTheDay || (hasCanSetMessageOfTheDay && !canSetMessageOfTheDay_.Equals(other.canSetMessageOfTheDay_))) {
                        return false;
                    }
                    if (hasCanChangeRolesName != other.hasCanChangeRolesName || (hasCanChangeRolesName && !canChangeRolesName_.Equals(other.canChangeRolesName_))) {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// Passes each has-flag as the presence argument, so an absent permission is
                /// printed differently from a present false.
                /// </summary>
                public override void PrintTo(global::System.Text.StringBuilder writer) {
                    PrintField("canEditClan", hasCanEditClan, canEditClan_, writer);
                    PrintField("canInviteAndAcceptNewMembers", hasCanInviteAndAcceptNewMembers, canInviteAndAcceptNewMembers_, writer);
                    PrintField("canStartAndCancelClanWars", hasCanStartAndCancelClanWars, canStartAndCancelClanWars_, writer);
                    PrintField("canEditClanWarsMap", hasCanEditClanWarsMap, canEditClanWarsMap_, writer);
                    PrintField("canDistributeClanRewards", hasCanDistributeClanRewards, canDistributeClanRewards_, writer);
                    PrintField("canSetMessageOfTheDay", hasCanSetMessageOfTheDay, canSetMessageOfTheDay_, writer);
                    PrintField("canChangeRolesName", hasCanChangeRolesName, canChangeRolesName_, writer);
                }
            }
            
            /// <summary>
            /// One role entry: a ClanMemberRole value, a name, an integer priority and an optional
            /// RoleAuthorities. Only authorities tracks presence; role, name and priority are
            /// always written.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public sealed class ClanRoleDefinition : Google.ProtocolBuffers.GeneratedMessageLite<global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition> {
                /// <summary>
                /// Target of the chaining by both public constructors; it sets nothing itself.
                /// </summary>
                private ClanRoleDefinition() {
                }
                /// <summary>
                /// Default: NO_ROLE, a null name, priority 0 and no authorities.
                /// </summary>
                private readonly static global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition defaultInstance = new global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition(global::Sh.ServerInteraction.ClanMemberRole.NO_ROLE, (string) null, 0, (global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities) null);
                
                static ClanRoleDefinition() {
                    object.ReferenceEquals(Clan.Descriptor, null);
                }
                
                /// <summary>
                /// Stores the values as given. A null _authorities makes HasAuthorities false, and
                /// _name is kept as is, null included.
                /// </summary>
                public ClanRoleDefinition(
                       global::Sh.ServerInteraction.ClanMemberRole _role, 
                       string _name, 
                       int _priority, 
                       global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities _authorities)
                    : this() {
                    role_ = _role;
                    name_ = _name;
                    priority_ = _priority;
                    authorities_ = _authorities;
                }
                
                /// <summary>
                /// Tag 8 is field 1 as a varint enum, 18 is field 2 as a length-delimited string,
                /// 24 is field 3 as a varint, and 34 is field 4 as a nested RoleAuthorities
                /// message. Unknown tags are consumed by ParseUnknownField.
                /// </summary>
                public ClanRoleDefinition(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry)
                    : this() {
                    uint tag;
                    while (input.ReadTag(out tag)) {
                        switch(tag) {
                            case 0: {
                                throw Google.ProtocolBuffers.InvalidProtocolBufferException.InvalidTag();
                            }
                            default: {
                                if (Google.ProtocolBuffers.WireFormat.IsEndGroupTag(tag)) {
                                    input.CheckLastTagZero();
                                    return;
                                }
                                ParseUnknownField(input, extensionRegistry, tag);
                                break;
                            }
                            case 8: {
                                input.ReadEnum(ref role_);
                                break;
                            }
                            case 18: {
                                input.ReadString(out name_);
                                break;
                            }
                            case 24: {
                                input.ReadInt32(out priority_);
                                break;
                            }
                            case 34: {
                                // The nested permissions are read with
                                // RoleAuthorities.DefaultInstance as the prototype, recursing into
                                // that type's own parsing constructor.
                                authorities_ = input.ReadMessage<global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities>(global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities.DefaultInstance, extensionRegistry);
                                break;
                            }
                        }
                    }
                    
                    input.CheckLastTagZero();
                }
                public override Google.ProtocolBuffers.IMessageLite Create(Google.ProtocolBuffers.ICodedInputStream input, Google.ProtocolBuffers.ExtensionRegistry extensionRegistry) {
                    return new global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition(input, extensionRegistry);
                }
                
                
                public static global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition DefaultInstance {
                    get { return defaultInstance; }
                }
                
                public override global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition DefaultInstanceForType {
                    get { return DefaultInstance; }
                }
                
                private readonly global::Sh.ServerInteraction.ClanMemberRole role_;
                public global::Sh.ServerInteraction.ClanMemberRole Role {
                    get { return role_; }
                }
                
                private readonly string name_;
                public string Name {
                    get { return name_; }
                }
                
                private readonly int priority_;
                public int Priority {
                    get { return priority_; }
                }
                
                private readonly global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities authorities_;
                public bool HasAuthorities {
                    get { return authorities_ != null; }
                }
                public global::Sh.Settings.GlobalClanSettings.Types.RoleAuthorities Authorities {
                    get { return authorities_; }
                }

                /// <summary>
                /// Role, name and priority are written unconditionally, even as NO_ROLE, 0 or an
                /// empty name; only authorities is skipped when null. WriteEnum receives the role
                /// both as its int value and as the enum.
                /// </summary>
                public override void WriteTo(Google.ProtocolBuffers.ICodedOutputStream output) {
                    CalcSerializedSize();
                    output.WriteEnum(1, (int) role_, role_);
                    output.WriteString(2, name_);
                    output.WriteInt32(3, priority_);
                    if (authorities_ != null) {
                        output.WriteMessage(4, authorities_);
                    }
                }
                
                public override int SerializedSize {
                    get { return CalcSerializedSize(); }
                }
                
                /// <summary>
                /// Matches WriteTo: three unconditional fields plus authorities when non-null. It
                /// reads Role instead of role_, but the property returns that same field.
                /// </summary>
                private int CalcSerializedSize() {
                    int size = 0;
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeEnumSize(1, (int) Role);
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, name_);
                    size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, priority_);
                    if (authorities_ != null) {
                        size += Google.ProtocolBuffers.CodedOutputStream.ComputeMessageSize(4, authorities_);
                    }
                    return size;
                }
                
                public override int GetHashCode() {
                        return 0;
                    }

                /// <summary>
                /// Role and priority compare by value, and authorities follows the same
                /// null-or-Equals rule as the outer message's fields.
                /// </summary>
                public override bool Equals(object obj) {
                    global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition other = obj as global::Sh.Settings.GlobalClanSettings.Types.ClanRoleDefinition;
                    if (other == null) {
                        return false;
                    }
                    if (role_ != other.role_) {
                        return false;
                    }
                    // The string == operator compares contents, so equal names held in different
                    // string objects still match, and two null names are equal.
                    if (name_ != other.name_) {
                        return false;
                    }
                    if (priority_ != other.priority_) {
                        return false;
                    }
                    if (authorities_ == null && other.authorities_ != null || authorities_ != null && !authorities_.Equals(other.authorities_)) {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// Role, name and priority are always printed as present; authorities is printed as
                /// present only when non-null.
                /// </summary>
                public override void PrintTo(global::System.Text.StringBuilder writer) {
                    PrintField("role", true, role_, writer);
                    PrintField("name", true, name_, writer);
                    PrintField("priority", true, priority_, writer);
                    PrintField("authorities", authorities_ != null, authorities_, writer);
                }
            }
        }
        #endregion
        
    }
}
