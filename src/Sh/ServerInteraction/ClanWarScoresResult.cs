/*
 * Defines read-only lite protocol-buffer messages for clan-war score results and for squad unit
 * lists. Each message can be built from field values or parsed from a coded input stream. A
 * ClanWarScoresResult holds repeated ClanScore entries. Each ClanScore holds a place, a clan and
 * two repeated ActivityScoreValue lists, so parsing and writing recurse from the outer message
 * down through these nested types. ClanWarSquadUnits separately pairs a player with a slot index
 * and unit entries. Every type has a static default instance passed as the prototype when nested
 * messages are read, and every static constructor touches ClanWars.Descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClanWarScoresResult : pb::GeneratedMessageLite<ClanWarScoresResult> {
    /// <summary>
    /// Built with a null list, so the shared empty collection from ReadOnlyCollectionsCache backs
    /// it and ScoresList is empty rather than null.
    /// </summary>
    private static readonly ClanWarScoresResult defaultInstance = new ClanWarScoresResult(null);
    /// <summary>
    /// Field 1 on the wire, holding repeated ClanScore messages. The constructors set it to a
    /// non-null collection, except when parsing returns early on an end-group tag.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore> scores_;
    
    /// <summary>
    /// Wraps the caller's list in a ReadOnlyCollection instead of copying it, so later changes to
    /// that list show through ScoresList. A null list becomes the cached empty collection.
    /// </summary>
    public ClanWarScoresResult(scg::IList<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore> _scores) {
		scores_ = _scores != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore>(_scores) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore>();
    }
    
    /// <summary>
    /// Reads tags until the stream reports none is left. Each case matches the whole tag value,
    /// which is the field number shifted left three bits plus the wire type.
    /// </summary>
    public ClanWarScoresResult(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is never a valid field tag, so parsing stops with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message at once. Returning here skips the empty-list
            // fallback below, which is why WriteTo and CalcSerializedSize still test scores_ for
            // null.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Fields this switch does not name go to the base class's ParseUnknownField instead of
            // being rejected here.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 10 is field 1 with wire type 2 (1 << 3 | 2), the repeated scores. The assignment
          // replaces any earlier value of scores_.
          case 10: {
            scores_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore>(tag, global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // With no field 1 on the wire, falls back to the shared empty collection, so
      // ScoresNullOrEmpty and ScoresList work without a null check.
      if (scores_ == null) {
        scores_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore>();
      }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading ClanWars.Descriptor makes that class's static initializer run before this type is
    /// used. The comparison's result is discarded.
    /// </summary>
    static ClanWarScoresResult() {
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWars.Descriptor, null);
    }

    /// <summary>
    /// Parses a fresh instance from the stream; nothing from the instance it is called on is read.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ClanWarScoresResult(input, extensionRegistry);
    }

    public static ClanWarScoresResult DefaultInstance {
      get { return defaultInstance; }
    }

    public override ClanWarScoresResult DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Tests only the count and dereferences scores_, so it depends on the constructors having left
    /// a non-null collection.
    /// </summary>
    public bool ScoresNullOrEmpty { get { return scores_.Count == 0;} }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore> ScoresList {
      get { return scores_; }
    }

    /// <summary>
    /// A null or empty list writes zero bytes, which matches CalcSerializedSize returning 0 for the
    /// same message.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (scores_ != null) {
        if (scores_.Count > 0) {
          output.WriteMessageArray(1, scores_);
        }
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Sums one tagged, length-prefixed entry per element. For example, a 5-byte ClanScore under
    /// field 1 costs 1 tag byte + 1 length byte + 5 = 7 bytes, and two such elements give 14.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (scores_ != null) {
        foreach (global::Sh.ServerInteraction.ClanWarScoresResult.Types.ClanScore element in scores_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return size;
    }

    /// <summary>
    /// Returns the same value for every instance, so any two instances that Equals matches also
    /// share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Compares by content. When both messages share one collection, such as the cached empty one,
    /// the reference check skips the loop. Otherwise the counts must match and the elements are
    /// compared pairwise in order with ClanScore.Equals.
    /// </summary>
    public override bool Equals(object obj) {
      ClanWarScoresResult other = obj as ClanWarScoresResult;
      if (other == null) return false;
      
      if (scores_ != other.scores_) {
        if (scores_.Count != other.scores_.Count) return false;
        for (int i = 0; i < scores_.Count; i++) {
          if (!scores_[i].Equals(other.scores_[i])) return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Emits the repeated field under the name scores for the base class's text output.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("scores", scores_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// One ranked clan entry: place is field 1, clan info is field 2, and the repeated
      /// ActivityScoreValue lists clanRatings and clanResource are fields 3 and 4.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ClanScore : pb::GeneratedMessageLite<ClanScore> {
        /// <summary>
        /// Sets both lists to the cached empty collection. The other fields keep their defaults,
        /// place 0 and clan null.
        /// </summary>
        private ClanScore() {
			clanRatings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>();
			clanResource_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>();
		}
        
        /// <summary>
        /// Null lists become cached empty collections and the null clan is kept, so the default has
        /// place 0, no clan and two empty lists.
        /// </summary>
        private static readonly ClanScore defaultInstance = new ClanScore(0, null, null, null);
        private readonly int place_ = default(int);
        /// <summary>
        /// May be null: neither constructor requires a clan, and WriteTo, CalcSerializedSize and
        /// Equals all test for it.
        /// </summary>
        private readonly global::Sh.ServerInteraction.ClanInfo clan_;
        private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue> clanRatings_;
        private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue> clanResource_;
        
        /// <summary>
        /// Stores the clan reference as given and wraps each list without copying. A null list
        /// becomes the cached empty collection.
        /// </summary>
        public ClanScore(int _place, global::Sh.ServerInteraction.ClanInfo _clan, scg::IList<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue> _clanRatings, scg::IList<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue> _clanResource) {
          place_ = _place;
          clan_ = _clan;
		clanRatings_ = _clanRatings != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>(_clanRatings) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>();
		clanResource_ = _clanResource != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>(_clanResource) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>();
        }
        
        /// <summary>
        /// Same tag loop as the outer message. Tag 8 is field 1 as a varint, and tag 18 is field 2
        /// as a length-delimited message.
        /// </summary>
        public ClanScore(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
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
                // Writes straight into the readonly field through out, which C# allows inside a
                // constructor.
                input.ReadInt32(out place_);
                break;
              }
              case 18: {
                // Reads the embedded clan with ClanInfo.DefaultInstance as the prototype. A second
                // field 2 replaces the first clan rather than merging with it.
                clan_ = input.ReadMessage<global::Sh.ServerInteraction.ClanInfo>(global::Sh.ServerInteraction.ClanInfo.DefaultInstance, extensionRegistry);
                break;
              }
              // Tags 26 and 34 are fields 3 and 4, both length-delimited lists of
              // ActivityScoreValue.
              case 26: {
                clanRatings_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>(tag, global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue.DefaultInstance, extensionRegistry);
                break;
              }
              case 34: {
                clanResource_ = input.ReadMessageArray<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>(tag, global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          // Absent lists fall back to the cached empty collection, so the NullOrEmpty properties
          // can read Count directly.
          if (clanRatings_ == null) {
            clanRatings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>();
          }
          if (clanResource_ == null) {
            clanResource_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue>();
          }
          input.CheckLastTagZero();
        }
        
        /// <summary>
        /// Same ClanWars initializer trigger as the outer message.
        /// </summary>
        static ClanScore() {
          object.ReferenceEquals(global::Sh.ServerInteraction.ClanWars.Descriptor, null);
        }
  
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new ClanScore(input, extensionRegistry);
        }

        public static ClanScore DefaultInstance {
          get { return defaultInstance; }
        }

        public override ClanScore DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        public int Place {
          get { return place_; }
        }
        
        public global::Sh.ServerInteraction.ClanInfo Clan {
          get { return clan_; }
        }
        
        /// <summary>
        /// Reads Count directly, relying on the non-null lists that the constructors set.
        /// </summary>
        public bool ClanRatingsNullOrEmpty { get { return clanRatings_.Count == 0;} }
        public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue> ClanRatingsList {
          get { return clanRatings_; }
        }
        
        public bool ClanResourceNullOrEmpty { get { return clanResource_.Count == 0;} }
        public sco::ReadOnlyCollection<global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue> ClanResourceList {
          get { return clanResource_; }
        }
        
        /// <summary>
        /// place is written even when it is 0, while clan and the two lists are left out when null
        /// or empty. Fields go out in ascending number order.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteInt32(1, place_);
          if (clan_ != null) {
            output.WriteMessage(2, clan_);
          }
          if (clanRatings_ != null) {
            if (clanRatings_.Count > 0) {
              output.WriteMessageArray(3, clanRatings_);
            }
          }
          if (clanResource_ != null) {
            if (clanResource_.Count > 0) {
              output.WriteMessageArray(4, clanResource_);
            }
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        
        /// <summary>
        /// Must add up exactly what WriteTo emits. place always counts, for example 2 bytes for
        /// place 0 (1 tag byte + 1 varint byte), and each list entry counts as its own tagged
        /// message.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, place_);
          if (clan_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(2, clan_);
          }
          if (clanRatings_ != null) {
            foreach (global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue element in clanRatings_) {
              size += pb::CodedOutputStream.ComputeMessageSize(3, element);
            }
          }
          if (clanResource_ != null) {
            foreach (global::Sh.ServerInteraction.ClanWarScoresResult.Types.ActivityScoreValue element in clanResource_) {
              size += pb::CodedOutputStream.ComputeMessageSize(4, element);
            }
          }
          return size;
        }

        public override int GetHashCode() {
          return 0;
        }
        /// <summary>
        /// Compares place, then clan (two nulls match), then both lists element by element in
        /// order. Shared collection references skip the element loop.
        /// </summary>
        public override bool Equals(object obj) {
          ClanScore other = obj as ClanScore;
          if (other == null) return false;
          
          if (place_ != other.place_) return false;
          if (clan_ == null) {
            if (other.clan_ != null) return false;
          } else if (!clan_.Equals(other.clan_)) return false;
          if (clanRatings_ != other.clanRatings_) {
            if (clanRatings_.Count != other.clanRatings_.Count) return false;
            for (int i = 0; i < clanRatings_.Count; i++) {
              if (!clanRatings_[i].Equals(other.clanRatings_[i])) return false;
            }
          }
          if (clanResource_ != other.clanResource_) {
            if (clanResource_.Count != other.clanResource_.Count) return false;
            for (int i = 0; i < clanResource_.Count; i++) {
              if (!clanResource_[i].Equals(other.clanResource_[i])) return false;
            }
          }
          return true;
        }

        /// <summary>
        /// place and clan pass true as their flag, unlike pointId in ActivityScoreValue, which
        /// passes its presence bit.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("place", true, place_, writer);
          PrintField("clan", true, clan_, writer);
          PrintField("clanRatings", clanRatings_, writer);
          PrintField("clanResource", clanResource_, writer);
        }
      }

      /// <summary>
      /// A single activity score: an activity type (field 1), a value (field 2) and an optional
      /// point id (field 3) whose presence is tracked by hasPointId.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ActivityScoreValue : pb::GeneratedMessageLite<ActivityScoreValue> {
        private ActivityScoreValue() { }
        
        /// <summary>
        /// Passing 0 as the nullable point id marks it as present, so the default instance has
        /// HasPointId true with PointId 0.
        /// </summary>
        private static readonly ActivityScoreValue defaultInstance = new ActivityScoreValue(global::Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType.PARTICIPATE_CLAN_WAR, 0, 0);
        private readonly global::Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType activityType_ = global::Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType.PARTICIPATE_CLAN_WAR;
        private readonly int value_ = default(int);
        /// <summary>
        /// Presence bit for pointId_, needed because pointId_ alone cannot tell an absent id from
        /// an id of 0.
        /// </summary>
        private readonly bool hasPointId;
        private readonly int pointId_ = default(int);
        
        /// <summary>
        /// A null _pointId leaves pointId_ at 0 and hasPointId false. Any value, including 0, sets
        /// both.
        /// </summary>
        public ActivityScoreValue(global::Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType _activityType, int _value, int? _pointId) {
          activityType_ = _activityType;
          value_ = _value;
          if (_pointId != null) {
            pointId_ = _pointId.Value;
            hasPointId = true;
          }
        }
        
        /// <summary>
        /// Every field is a scalar, so no empty-list fallback is needed. Fields missing from the
        /// stream keep their initializer values: PARTICIPATE_CLAN_WAR, 0 and no point id.
        /// </summary>
        public ActivityScoreValue(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          uint tag;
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
                input.ReadEnum<global::Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType>(ref activityType_);
                break;
              }
              case 16: {
                input.ReadInt32(out value_);
                break;
              }
              case 24: {
                // Tag 24 is field 3 as a varint. The read's boolean result becomes the presence
                // bit.
                hasPointId = input.ReadInt32(out pointId_);
                break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }
        
  
        static ActivityScoreValue() {
          object.ReferenceEquals(global::Sh.ServerInteraction.ClanWars.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new ActivityScoreValue(input, extensionRegistry);
        }

        public static ActivityScoreValue DefaultInstance {
          get { return defaultInstance; }
        }

        public override ActivityScoreValue DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        public global::Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType ActivityType {
          get { return activityType_; }
        }
        
        public int Value {
          get { return value_; }
        }
        
        public bool HasPointId {
          get { return hasPointId; }
        }
        public int PointId {
          get { return pointId_; }
        }
        
        /// <summary>
        /// activityType and value are always written, even at their defaults, and pointId only when
        /// it is present. For example, value 0 still costs 2 bytes (tag 16 plus a zero varint).
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          int size = SerializedSize;
          output.WriteEnum(1, (int) activityType_, activityType_);
          output.WriteInt32(2, value_);
          if (hasPointId) {
            output.WriteInt32(3, pointId_);
          }
        }
        
        public override int SerializedSize {
          get {
            return CalcSerializedSize();
          }
        }
        
        /// <summary>
        /// Uses the ActivityType property where WriteTo uses the field. Both read the same value,
        /// so the size matches the bytes written.
        /// </summary>
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeEnumSize(1, (int) ActivityType);
          size += pb::CodedOutputStream.ComputeInt32Size(2, value_);
          if (hasPointId) {
            size += pb::CodedOutputStream.ComputeInt32Size(3, pointId_);
          }
          return size;
        }

        public override int GetHashCode() {
          return 0;
        }
        /// <summary>
        /// Point ids are compared only when both sides have one, so two values without a point id
        /// match whatever pointId_ holds.
        /// </summary>
        public override bool Equals(object obj) {
          ActivityScoreValue other = obj as ActivityScoreValue;
          if (other == null) return false;
          
          if (activityType_ != other.activityType_) return false;
          if (value_ != other.value_) return false;
          if (hasPointId != other.hasPointId || (hasPointId && !pointId_.Equals(other.pointId_))) return false;
          return true;
        }

        /// <summary>
        /// pointId passes hasPointId as its flag, where activityType and value pass true.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("activityType", true, activityType_, writer);
          PrintField("value", true, value_, writer);
          PrintField("pointId", hasPointId, pointId_, writer);
        }
      }
    }
    #endregion
    
  }
  
  /// <summary>
  /// A squad entry for one player: the player (field 1), the unit entries (field 2) and a slot
  /// index (field 3).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClanWarSquadUnits : pb::GeneratedMessageLite<ClanWarSquadUnits> {
    private ClanWarSquadUnits() {
		units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
	}
    
    /// <summary>
    /// The default has no player, slot index 0 and the cached empty unit list.
    /// </summary>
    private static readonly ClanWarSquadUnits defaultInstance = new ClanWarSquadUnits(null, 0, null);
    private readonly global::Sh.ServerInteraction.Character player_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> units_;
    private readonly int slotIndex_ = default(int);
    
    /// <summary>
    /// The parameter order (player, slotIndex, units) differs from the field order (1 player, 2
    /// units, 3 slotIndex). Units are wrapped, not copied.
    /// </summary>
    public ClanWarSquadUnits(global::Sh.ServerInteraction.Character _player, int _slotIndex, scg::IList<global::Sh.ServerInteraction.UnitEntry> _units) {
      player_ = _player;
		units_ = _units != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry>(_units) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      slotIndex_ = _slotIndex;
    }
    
    /// <summary>
    /// Tags 10 and 18 are fields 1 and 2 as length-delimited messages, and tag 24 is field 3 as a
    /// varint. An end-group tag returns before the empty-list fallback runs.
    /// </summary>
    public ClanWarSquadUnits(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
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
          case 10: {
            player_ = input.ReadMessage<global::Sh.ServerInteraction.Character>(global::Sh.ServerInteraction.Character.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            units_ = input.ReadMessageArray<global::Sh.ServerInteraction.UnitEntry>(tag, global::Sh.ServerInteraction.UnitEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 24: {
            input.ReadInt32(out slotIndex_);
            break;
          }
        }
      }
      // Without field 2 on the wire, units_ becomes the cached empty collection, so
      // UnitsNullOrEmpty can read Count.
      if (units_ == null) {
        units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      }
      input.CheckLastTagZero();
    }
    
    static ClanWarSquadUnits() {
      object.ReferenceEquals(global::Sh.ServerInteraction.ClanWars.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ClanWarSquadUnits(input, extensionRegistry);
    }

    public static ClanWarSquadUnits DefaultInstance {
      get { return defaultInstance; }
    }

    public override ClanWarSquadUnits DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public global::Sh.ServerInteraction.Character Player {
      get { return player_; }
    }
    
    public bool UnitsNullOrEmpty { get { return units_.Count == 0;} }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> UnitsList {
      get { return units_; }
    }
    
    public int SlotIndex {
      get { return slotIndex_; }
    }
    
    /// <summary>
    /// A null player and an empty unit list are skipped. slotIndex is always written last, even
    /// when it is 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (player_ != null) {
        output.WriteMessage(1, player_);
      }
      if (units_ != null) {
        if (units_.Count > 0) {
          output.WriteMessageArray(2, units_);
        }
      }
      output.WriteInt32(3, slotIndex_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Mirrors WriteTo piece by piece. For example, no player, no units and slot index 3 give 2
    /// bytes (1 tag byte + 1 varint byte).
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (player_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, player_);
      }
      if (units_ != null) {
        foreach (global::Sh.ServerInteraction.UnitEntry element in units_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      size += pb::CodedOutputStream.ComputeInt32Size(3, slotIndex_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Checks player (two nulls match), then the units element by element in order, then slotIndex.
    /// The first difference returns false.
    /// </summary>
    public override bool Equals(object obj) {
      ClanWarSquadUnits other = obj as ClanWarSquadUnits;
      if (other == null) return false;
      
      if (player_ == null) {
        if (other.player_ != null) return false;
      } else if (!player_.Equals(other.player_)) return false;
      if (units_ != other.units_) {
        if (units_.Count != other.units_.Count) return false;
        for (int i = 0; i < units_.Count; i++) {
          if (!units_[i].Equals(other.units_[i])) return false;
        }
      }
      if (slotIndex_ != other.slotIndex_) return false;
      return true;
    }

    /// <summary>
    /// player and slotIndex pass true as their flag; the unit list is printed through the
    /// collection overload.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("player", true, player_, writer);
      PrintField("units", units_, writer);
      PrintField("slotIndex", true, slotIndex_, writer);
    }
  }
  
}

#endregion Designer generated code
