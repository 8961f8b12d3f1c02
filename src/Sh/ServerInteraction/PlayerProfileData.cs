/*
 * Defines an immutable player-profile message and its nested record types, each of which can be
 * built from values, parsed from a protocol-buffers stream, written back, sized, compared and
 * printed. Parsing runs a tag loop in each stream constructor that fills readonly fields. It then
 * swaps any repeated field still null for a cached empty read-only collection, so list fields are
 * never null afterwards. WriteTo and CalcSerializedSize visit fields in the same field-number
 * order with matching presence tests, and both must stay in step with the parser's tag cases.
 * PlayerProfileData nests BattleData, TourneysData, SettlersData, TrophiesData and PresentData,
 * and TourneysData holds lists of TourneyCups and SeasonPlace.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;
using Sh.Settings;
namespace Sh.ServerInteraction {
  #region Messages
  /// <summary>
  /// Top-level profile message with nine fields numbered 1 to 9. Every field is readonly and every
  /// list is exposed only as a ReadOnlyCollection, so an instance's own fields do not change after
  /// construction.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PlayerProfileData : pb::GeneratedMessageLite<PlayerProfileData> {
    /// <summary>
    /// Leaves scalars and message fields at their defaults and only sets the two lists to cached
    /// empty collections. This keeps the rule that lists are never null, which the Count-only
    /// checks in the NullOrEmpty properties and in Equals depend on.
    /// </summary>
    private PlayerProfileData() {
      achievements_ = pb::ReadOnlyCollectionsCache.Get<AchievementEntry>();
      coolStuffQuantities_ = pb::ReadOnlyCollectionsCache.Get<Types.CoolStuffQuantity>();
    }
    
    /// <summary>
    /// Parameter order differs from field numbering: _settlersData is fourth here but is field 7,
    /// and _trophies is seventh but is field 6. A null list becomes a cached empty collection. A
    /// non-null list is wrapped in a ReadOnlyCollection, which is a view over the caller's list, so
    /// later changes the caller makes to that list still show through. A null _topPosition leaves
    /// HasTopPosition false, while any value, 0 included, sets it.
    /// </summary>
    public PlayerProfileData(Types.BattleData _battleData, int _portalTopLevel, Types.TourneysData _tourneysData, Types.SettlersData _settlersData, scg::IList<AchievementEntry> _achievements, scg::IList<Types.CoolStuffQuantity> _coolStuffQuantities, Types.TrophiesData _trophies, int? _topPosition, Types.PresentData _presents) {
      this.battleData_ = _battleData;
      this.portalTopLevel_ = _portalTopLevel;
      this.tourneysData_ = _tourneysData;
      achievements_ = _achievements != null ? new sco::ReadOnlyCollection<AchievementEntry>(_achievements) : pb::ReadOnlyCollectionsCache.Get<AchievementEntry>();
      coolStuffQuantities_ = _coolStuffQuantities != null ? new sco::ReadOnlyCollection<Types.CoolStuffQuantity>(_coolStuffQuantities) : pb::ReadOnlyCollectionsCache.Get<Types.CoolStuffQuantity>();
      this.trophies_ = _trophies;
      this.settlersData_ = _settlersData;
      if (_topPosition != null) {
        topPosition_ = _topPosition.Value;
        hasTopPosition = true;
      }
      this.presents_ = _presents;
    }
    
    /// <summary>
    /// Reads tags until ReadTag reports none left. Each case label is a wire tag, computed as the
    /// field number shifted left by three plus the wire type. For example, 10 is 1&lt;&lt;3|2
    /// (field 1, length-delimited), 16 is 2&lt;&lt;3|0 (field 2, varint) and 64 is 8&lt;&lt;3|0.
    /// Fields absent from the input keep their defaults: message fields stay null, portalTopLevel_
    /// stays 0 and hasTopPosition stays false.
    /// </summary>
    public PlayerProfileData(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // Tag 0 is never valid in the protocol-buffers wire format, so parsing fails with an
          // exception here.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // The default label is listed first, but C# matches a switch by value, not by position.
          // An end-group tag ends this message at once, which is how a message read as a group
          // inside an enclosing one stops. Any other tag with no case here is passed to
          // ParseUnknownField and the loop continues.
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }

            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            // Tag 10 is field 1, length-delimited. The nested message is parsed with BattleData's
            // shared DefaultInstance and the same extension registry.
            battleData_ = input.ReadMessage<Types.BattleData>(Types.BattleData.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            // Passing a readonly field as an out argument is only legal inside a constructor, so
            // this parsing cannot move into an ordinary method while the fields stay readonly.
            input.ReadInt32(out portalTopLevel_);
            break;
          }
          case 26: {
            tourneysData_ = input.ReadMessage<Types.TourneysData>(Types.TourneysData.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            // Tag 34 is 4<<3|2, field 4 with each AchievementEntry length-delimited. The tag
            // itself is handed to ReadMessageArray along with the element type's DefaultInstance.
            achievements_ = input.ReadMessageArray<AchievementEntry>(tag, AchievementEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 42: {
            // Tag 42 is 5<<3|2, field 5, the repeated CoolStuffQuantity entries.
            coolStuffQuantities_ = input.ReadMessageArray<Types.CoolStuffQuantity>(tag, Types.CoolStuffQuantity.DefaultInstance, extensionRegistry);
            break;
          }
          case 50: {
            // Tag 50 is field 6. HasTrophies becomes true only once this case has run, since
            // presence is judged by a non-null reference.
            trophies_ = input.ReadMessage<Types.TrophiesData>(Types.TrophiesData.DefaultInstance, extensionRegistry);
            break;
          }
          case 58: {
            settlersData_ = input.ReadMessage<Types.SettlersData>(Types.SettlersData.DefaultInstance, extensionRegistry);
            break;
          }
          case 64: {
            // Tag 64 is field 8 as a varint. The has-flag takes the bool returned by ReadInt32, so
            // flag and value are set together. Other scalar cases ignore that return value.
            hasTopPosition = input.ReadInt32(out topPosition_);
            break;
          }
          case 74: {
            // Tag 74 is 9<<3|2, field 9. As with trophies, this assignment is what makes
            // HasPresents true.
            presents_ = input.ReadMessage<Types.PresentData>(Types.PresentData.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // A list whose tag never appeared is still null at this point. Substituting the cached empty
      // collection restores the never-null rule before the constructor returns.
      if (achievements_ == null) {
        achievements_ = pb::ReadOnlyCollectionsCache.Get<AchievementEntry>();
      }
      if (coolStuffQuantities_ == null) {
        coolStuffQuantities_ = pb::ReadOnlyCollectionsCache.Get<Types.CoolStuffQuantity>();
      }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Builds the shared default instance with every message field null and every list empty.
    /// Passing 0 rather than null for the int? topPosition gives the default instance
    /// HasTopPosition true with TopPosition 0, so WriteTo on it emits field 8.
    /// </summary>
    static PlayerProfileData() {
      defaultInstance = new PlayerProfileData(null, 0, null, null, null, null, null, 0, null);
      // Reading the Descriptor property runs the static initialization of the
      // Proto.PlayerProfileData class before anything here is used. The result of the comparison
      // is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
    }
    
    /// <summary>
    /// Factory override that parses a fresh instance through the stream constructor. The fields of
    /// the instance it is called on play no part.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PlayerProfileData(input, extensionRegistry);
    }
    
    /// <summary>
    /// Assigned once in the static constructor and returned by both DefaultInstance and
    /// DefaultInstanceForType.
    /// </summary>
    private static readonly PlayerProfileData defaultInstance;
    public static PlayerProfileData DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override PlayerProfileData DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// battleData_, tourneysData_ and settlersData_ have no Has property. They are null when absent
    /// from the input or passed as null, so callers must test for null themselves.
    /// </summary>
    private readonly Types.BattleData battleData_;
    public Types.BattleData BattleData {
      get { return battleData_; }
    }
    
    /// <summary>
    /// Field 2 has no presence flag, so WriteTo and CalcSerializedSize include it every time, even
    /// when it is 0.
    /// </summary>
    private readonly int portalTopLevel_;
    public int PortalTopLevel {
      get { return portalTopLevel_; }
    }
    
    private readonly Types.TourneysData tourneysData_;
    public Types.TourneysData TourneysData {
      get { return tourneysData_; }
    }
    
    /// <summary>
    /// Never null after any constructor, holding either a wrapper over the caller's list, the
    /// parsed array, or the cached empty collection.
    /// </summary>
    private readonly sco::ReadOnlyCollection<AchievementEntry> achievements_;
    /// <summary>
    /// Only tests Count, relying on the never-null rule. The name notwithstanding, no null check
    /// happens here.
    /// </summary>
    public bool AchievementsNullOrEmpty {
      get { return achievements_.Count == 0; }
    }
    public sco::ReadOnlyCollection<AchievementEntry> AchievementsList {
      get { return achievements_; }
    }
    
    private readonly sco::ReadOnlyCollection<Types.CoolStuffQuantity> coolStuffQuantities_;
    public bool CoolStuffQuantitiesNullOrEmpty {
      get { return coolStuffQuantities_.Count == 0; }
    }
    public sco::ReadOnlyCollection<Types.CoolStuffQuantity> CoolStuffQuantitiesList {
      get { return coolStuffQuantities_; }
    }
    
    private readonly Types.TrophiesData trophies_;
    /// <summary>
    /// Presence of trophies is derived from the reference being non-null rather than from a
    /// separate flag.
    /// </summary>
    public bool HasTrophies {
      get { return trophies_ != null; }
    }
    public Types.TrophiesData Trophies {
      get { return trophies_; }
    }
    
    private readonly Types.SettlersData settlersData_;
    public Types.SettlersData SettlersData {
      get { return settlersData_; }
    }
    
    /// <summary>
    /// Kept apart from topPosition_ because an int cannot be null. It distinguishes an explicit 0
    /// from an absent field 8, and it alone decides whether WriteTo, CalcSerializedSize, Equals and
    /// PrintTo use topPosition_.
    /// </summary>
    private readonly bool hasTopPosition;
    private readonly int topPosition_;
    public bool HasTopPosition {
      get { return hasTopPosition; }
    }
    public int TopPosition {
      get { return topPosition_; }
    }
    
    private readonly Types.PresentData presents_;
    /// <summary>
    /// Like HasTrophies, presence here is just a null test on presents_.
    /// </summary>
    public bool HasPresents {
      get { return presents_ != null; }
    }
    public Types.PresentData Presents {
      get { return presents_; }
    }
    
    /// <summary>
    /// Writes fields in ascending field-number order, 1 through 9. Message fields are skipped when
    /// null and lists when empty, and field 8 is written only when hasTopPosition is set.
    /// portalTopLevel_ has no test and is always written. Any change to these conditions must be
    /// mirrored in CalcSerializedSize so the reported size matches the bytes produced.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (battleData_ != null) {
        output.WriteMessage(1, battleData_);
      }
      output.WriteInt32(2, portalTopLevel_);
      if (tourneysData_ != null) {
        output.WriteMessage(3, tourneysData_);
      }
      if (achievements_ != null && achievements_.Count > 0) {
        output.WriteMessageArray(4, achievements_);
      }
      if (coolStuffQuantities_ != null && coolStuffQuantities_.Count > 0) {
        output.WriteMessageArray(5, coolStuffQuantities_);
      }
      if (trophies_ != null) {
        output.WriteMessage(6, trophies_);
      }
      if (settlersData_ != null) {
        output.WriteMessage(7, settlersData_);
      }
      if (hasTopPosition) {
        output.WriteInt32(8, topPosition_);
      }
      if (presents_ != null) {
        output.WriteMessage(9, presents_);
      }
    }
    
    /// <summary>
    /// Recomputed on every read; no value is cached between calls.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums tag plus payload size for exactly the fields WriteTo would emit, using the same tests.
    /// For example, an instance with only portalTopLevel_ = 5 gives ComputeInt32Size(2, 5) = 2 (one
    /// tag byte and one varint byte). A negative value such as -1 takes 11, because int32 varints
    /// sign-extend to ten bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int result = 0;
      if (battleData_ != null) {
        result += pb::CodedOutputStream.ComputeMessageSize(1, battleData_);
      }
      result += pb::CodedOutputStream.ComputeInt32Size(2, portalTopLevel_);
      if (tourneysData_ != null) {
        result += pb::CodedOutputStream.ComputeMessageSize(3, tourneysData_);
      }
      // An empty list adds nothing, matching WriteTo's skip of empty lists. Each element is sized
      // with its own tag, since every entry of a repeated message field is written as a separate
      // length-delimited field 4 record.
      if (achievements_ != null) {
        foreach (AchievementEntry element in achievements_) {
          result += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (coolStuffQuantities_ != null) {
        foreach (Types.CoolStuffQuantity element in coolStuffQuantities_) {
          result += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (trophies_ != null) {
        result += pb::CodedOutputStream.ComputeMessageSize(6, trophies_);
      }
      if (settlersData_ != null) {
        result += pb::CodedOutputStream.ComputeMessageSize(7, settlersData_);
      }
      // Field 8 counts only when flagged, mirroring WriteTo. A flagged 0 still costs 2 bytes.
      if (hasTopPosition) {
        result += pb::CodedOutputStream.ComputeInt32Size(8, topPosition_);
      }
      if (presents_ != null) {
        result += pb::CodedOutputStream.ComputeMessageSize(9, presents_);
      }
      return result;
    }
    
    /// <summary>
    /// A constant hash stays consistent with the field-by-field Equals below, since equal instances
    /// always share it.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares field by field in field-number order and returns false at the first difference.
    /// Nested messages match when both are null, or when this side is non-null and its Equals
    /// accepts the other. Lists match when they are the same object, or when they have equal counts
    /// and pairwise equal elements in order.
    /// </summary>
    public override bool Equals(object obj) {
      PlayerProfileData other = obj as PlayerProfileData;
      if (other == null) return false;
      if (!(battleData_ == null && other.battleData_ == null || battleData_ != null && battleData_.Equals(other.battleData_))) return false;
      if (portalTopLevel_ != other.portalTopLevel_) return false;
      if (!(tourneysData_ == null && other.tourneysData_ == null || tourneysData_ != null && tourneysData_.Equals(other.tourneysData_))) return false;
      // Reference inequality is a shortcut: two instances sharing the same cached empty collection
      // skip the loop. Count is read without a null test, relying on the never-null rule for both
      // sides.
      if (achievements_ != other.achievements_) {
        if(achievements_.Count != other.achievements_.Count) return false;
        for (int ix=0; ix < achievements_.Count; ix++) {
          if(!achievements_[ix].Equals(other.achievements_[ix])) return false;
        }
      }
      if (coolStuffQuantities_ != other.coolStuffQuantities_) {
        if(coolStuffQuantities_.Count != other.coolStuffQuantities_.Count) return false;
        for (int ix=0; ix < coolStuffQuantities_.Count; ix++) {
          if(!coolStuffQuantities_[ix].Equals(other.coolStuffQuantities_[ix])) return false;
        }
      }
      if (!(trophies_ == null && other.trophies_ == null || trophies_ != null && trophies_.Equals(other.trophies_))) return false;
      if (!(settlersData_ == null && other.settlersData_ == null || settlersData_ != null && settlersData_.Equals(other.settlersData_))) return false;
      // topPosition_ is compared only when both sides have the flag set. Two instances without the
      // flag are equal whatever that field holds.
      if (hasTopPosition != other.hasTopPosition || (hasTopPosition && !topPosition_.Equals(other.topPosition_))) return false;
      if (!(presents_ == null && other.presents_ == null || presents_ != null && presents_.Equals(other.presents_))) return false;
      return true;
    }
    
    /// <summary>
    /// Emits every field by name through PrintField, whose bool argument is the presence flag.
    /// Scalars and the battleData, tourneysData and settlersData messages pass true. Trophies and
    /// presents pass their Has properties, and topPosition passes hasTopPosition. Lists use the
    /// overload without a flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("battleData", true, battleData_, writer);
      PrintField("portalTopLevel", true, portalTopLevel_, writer);
      PrintField("tourneysData", true, tourneysData_, writer);
      PrintField("achievements", achievements_, writer);
      PrintField("coolStuffQuantities", coolStuffQuantities_, writer);
      PrintField("trophies", HasTrophies, trophies_, writer);
      PrintField("settlersData", true, settlersData_, writer);
      PrintField("topPosition", hasTopPosition, topPosition_, writer);
      PrintField("presents", HasPresents, presents_, writer);
    }
  
    #region Nested types
    /// <summary>
    /// Static container for the nested message types. It holds no state of its own.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Battle statistics: six int32 counters (fields 1 to 6) that are always written, an optional
      /// nested FightersSetUp (7), a repeated int32 topSpells list (8) and an optional
      /// lastKnownPower (9) with its own presence flag.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class BattleData : pb::GeneratedMessageLite<BattleData> {
        /// <summary>
        /// Only the list is initialised, to the cached empty collection, so the never-null rule
        /// holds for topSpells_.
        /// </summary>
        private BattleData() {
          topSpells_ = pb::ReadOnlyCollectionsCache.Get<int>();
        }
        
        /// <summary>
        /// The six counters are stored as given. A null _topSpells becomes the cached empty list,
        /// and a null _lastKnownPower leaves HasLastKnownPower false while any value, 0 included,
        /// sets it.
        /// </summary>
        public BattleData(int _successfulPvpAttacksCount, int _successfulPvpDefencesCount, int _aggressionAttacksPart, int _aggressionDefencePart, int _lastBattlesKills, int _lastBattlesDeaths, FightersSetUp _favouriteFightersSetUp, scg::IList<int> _topSpells, int? _lastKnownPower) {
          this.successfulPvpAttacksCount_ = _successfulPvpAttacksCount;
          this.successfulPvpDefencesCount_ = _successfulPvpDefencesCount;
          this.aggressionAttacksPart_ = _aggressionAttacksPart;
          this.aggressionDefencePart_ = _aggressionDefencePart;
          this.lastBattlesKills_ = _lastBattlesKills;
          this.lastBattlesDeaths_ = _lastBattlesDeaths;
          this.favouriteFightersSetUp_ = _favouriteFightersSetUp;
          topSpells_ = _topSpells != null ? new sco::ReadOnlyCollection<int>(_topSpells) : pb::ReadOnlyCollectionsCache.Get<int>();
          if (_lastKnownPower != null) {
            lastKnownPower_ = _lastKnownPower.Value;
            hasLastKnownPower = true;
          }
        }
        
        /// <summary>
        /// Tags 8, 16, 24, 32, 40 and 48 are fields 1 to 6 as varints (n&lt;&lt;3|0, so 48 is
        /// 6&lt;&lt;3). Tag 58 is field 7, length-delimited. Absent counters stay 0.
        /// </summary>
        public BattleData(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out successfulPvpAttacksCount_);
                break;
              }
              case 16: {
                input.ReadInt32(out successfulPvpDefencesCount_);
                break;
              }
              case 24: {
                input.ReadInt32(out aggressionAttacksPart_);
                break;
              }
              case 32: {
                input.ReadInt32(out aggressionDefencePart_);
                break;
              }
              case 40: {
                input.ReadInt32(out lastBattlesKills_);
                break;
              }
              case 48: {
                input.ReadInt32(out lastBattlesDeaths_);
                break;
              }
              case 58: {
                favouriteFightersSetUp_ = input.ReadMessage<FightersSetUp>(FightersSetUp.DefaultInstance, extensionRegistry);
                break;
              }
              // Field 8 is accepted in two encodings. 64 (8<<3|0) carries one varint element per
              // tag, and 66 (8<<3|2) carries a packed run of varints in one length-delimited
              // block. Both cases call ReadInt32Array with the tag that was read.
              case 64:
              case 66: {
                topSpells_ = input.ReadInt32Array(tag);
                break;
              }
              case 72: {
                // Tag 72 is field 9. As with PlayerProfileData's topPosition, the flag is the
                // return value of ReadInt32.
                hasLastKnownPower = input.ReadInt32(out lastKnownPower_);
                break;
              }
            }
          }
          // The fallback that keeps topSpells_ non-null when neither tag 64 nor 66 appeared.
          if (topSpells_ == null) {
            topSpells_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          input.CheckLastTagZero();
        }
        
        static BattleData() {
          // Passing 0 instead of null for _lastKnownPower gives the default instance
          // HasLastKnownPower true with value 0, so it writes field 9.
          defaultInstance = new BattleData(0, 0, 0, 0, 0, 0, null, null, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new BattleData(input, extensionRegistry);
        }
        
        private static readonly BattleData defaultInstance;
        public static BattleData DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override BattleData DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly int successfulPvpAttacksCount_;
        public int SuccessfulPvpAttacksCount {
          get { return successfulPvpAttacksCount_; }
        }
        
        private readonly int successfulPvpDefencesCount_;
        public int SuccessfulPvpDefencesCount {
          get { return successfulPvpDefencesCount_; }
        }
        
        private readonly int aggressionAttacksPart_;
        public int AggressionAttacksPart {
          get { return aggressionAttacksPart_; }
        }
        
        private readonly int aggressionDefencePart_;
        public int AggressionDefencePart {
          get { return aggressionDefencePart_; }
        }
        
        private readonly int lastBattlesKills_;
        public int LastBattlesKills {
          get { return lastBattlesKills_; }
        }
        
        private readonly int lastBattlesDeaths_;
        public int LastBattlesDeaths {
          get { return lastBattlesDeaths_; }
        }
        
        private readonly FightersSetUp favouriteFightersSetUp_;
        public FightersSetUp FavouriteFightersSetUp {
          get { return favouriteFightersSetUp_; }
        }
        
        private readonly sco::ReadOnlyCollection<int> topSpells_;
        /// <summary>
        /// Count-only test that relies on topSpells_ never being null.
        /// </summary>
        public bool TopSpellsNullOrEmpty {
          get { return topSpells_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> TopSpellsList {
          get { return topSpells_; }
        }
        
        /// <summary>
        /// Tells an explicit 0 apart from an absent field 9. Only this flag decides whether
        /// lastKnownPower_ is written, sized, compared or printed.
        /// </summary>
        private readonly bool hasLastKnownPower;
        private readonly int lastKnownPower_;
        public bool HasLastKnownPower {
          get { return hasLastKnownPower; }
        }
        public int LastKnownPower {
          get { return lastKnownPower_; }
        }
        
        /// <summary>
        /// Fields 1 to 6 are written unconditionally, so zero counters still cost two bytes each.
        /// Field 7 is written only when non-null, field 8 only when the list has entries, and field
        /// 9 only when flagged.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, successfulPvpAttacksCount_);
          output.WriteInt32(2, successfulPvpDefencesCount_);
          output.WriteInt32(3, aggressionAttacksPart_);
          output.WriteInt32(4, aggressionDefencePart_);
          output.WriteInt32(5, lastBattlesKills_);
          output.WriteInt32(6, lastBattlesDeaths_);
          if (favouriteFightersSetUp_ != null) {
            output.WriteMessage(7, favouriteFightersSetUp_);
          }
          if (topSpells_ != null && topSpells_.Count > 0) {
            output.WriteInt32Array(8, topSpells_);
          }
          if (hasLastKnownPower) {
            output.WriteInt32(9, lastKnownPower_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Mirrors WriteTo field by field. With all six counters at values below 128 and nothing
        /// else set, the result is 6 × 2 = 12 bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          result += pb::CodedOutputStream.ComputeInt32Size(1, successfulPvpAttacksCount_);
          result += pb::CodedOutputStream.ComputeInt32Size(2, successfulPvpDefencesCount_);
          result += pb::CodedOutputStream.ComputeInt32Size(3, aggressionAttacksPart_);
          result += pb::CodedOutputStream.ComputeInt32Size(4, aggressionDefencePart_);
          result += pb::CodedOutputStream.ComputeInt32Size(5, lastBattlesKills_);
          result += pb::CodedOutputStream.ComputeInt32Size(6, lastBattlesDeaths_);
          if (favouriteFightersSetUp_ != null) {
            result += pb::CodedOutputStream.ComputeMessageSize(7, favouriteFightersSetUp_);
          }
          {
            // Sizes field 8 as one tag byte plus one varint per element. Tag 64 fits in a single
            // byte, hence the factor 1 below. Example: topSpells [3, 300] gives dataSize 1 + 2 =
            // 3, plus 2 tag bytes, for 5 in all. An empty list adds 0.
            int dataSize = 0;
            // TopSpellsList is the public getter over the same topSpells_ field counted below.
            foreach (int element in TopSpellsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            result += dataSize;
            result += 1 * topSpells_.Count;
          }
          if (hasLastKnownPower) {
            result += pb::CodedOutputStream.ComputeInt32Size(9, lastKnownPower_);
          }
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Counters compare with !=. topSpells elements compare by int value in order, so the same
        /// spells in another order are unequal. lastKnownPower counts only when flagged on both
        /// sides.
        /// </summary>
        public override bool Equals(object obj) {
          BattleData other = obj as BattleData;
          if (other == null) return false;
          if (successfulPvpAttacksCount_ != other.successfulPvpAttacksCount_) return false;
          if (successfulPvpDefencesCount_ != other.successfulPvpDefencesCount_) return false;
          if (aggressionAttacksPart_ != other.aggressionAttacksPart_) return false;
          if (aggressionDefencePart_ != other.aggressionDefencePart_) return false;
          if (lastBattlesKills_ != other.lastBattlesKills_) return false;
          if (lastBattlesDeaths_ != other.lastBattlesDeaths_) return false;
          if (!(favouriteFightersSetUp_ == null && other.favouriteFightersSetUp_ == null || favouriteFightersSetUp_ != null && favouriteFightersSetUp_.Equals(other.favouriteFightersSetUp_))) return false;
          if (topSpells_ != other.topSpells_) {
            if(topSpells_.Count != other.topSpells_.Count) return false;
            for (int ix=0; ix < topSpells_.Count; ix++) {
              if(topSpells_[ix] != other.topSpells_[ix]) return false;
            }
          }
          if (hasLastKnownPower != other.hasLastKnownPower || (hasLastKnownPower && !lastKnownPower_.Equals(other.lastKnownPower_))) return false;
          return true;
        }
        
        /// <summary>
        /// favouriteFightersSetUp passes true as its presence flag even when the field is null.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("successfulPvpAttacksCount", true, successfulPvpAttacksCount_, writer);
          PrintField("successfulPvpDefencesCount", true, successfulPvpDefencesCount_, writer);
          PrintField("aggressionAttacksPart", true, aggressionAttacksPart_, writer);
          PrintField("aggressionDefencePart", true, aggressionDefencePart_, writer);
          PrintField("lastBattlesKills", true, lastBattlesKills_, writer);
          PrintField("lastBattlesDeaths", true, lastBattlesDeaths_, writer);
          PrintField("favouriteFightersSetUp", true, favouriteFightersSetUp_, writer);
          PrintField("topSpells", topSpells_, writer);
          PrintField("lastKnownPower", hasLastKnownPower, lastKnownPower_, writer);
        }
      }
      
      /// <summary>
      /// Settlers summary: a repeated Settings.UnitStatValue list maxSettlersStats (field 1), a
      /// float averageSettlersPotential (field 2) that is always written, and an optional nested
      /// Resources message (field 3).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class SettlersData : pb::GeneratedMessageLite<SettlersData> {
        /// <summary>
        /// Only the stats list is initialised, keeping it non-null.
        /// </summary>
        private SettlersData() {
          maxSettlersStats_ = pb::ReadOnlyCollectionsCache.Get<Settings.UnitStatValue>();
        }
        
        /// <summary>
        /// Parameter order differs from field order: the stats list is field 1 but comes last here.
        /// A null list becomes the cached empty collection.
        /// </summary>
        public SettlersData(float _averageSettlersPotential, Resources _locationResourceCapacities, scg::IList<Settings.UnitStatValue> _maxSettlersStats) {
          maxSettlersStats_ = _maxSettlersStats != null ? new sco::ReadOnlyCollection<Settings.UnitStatValue>(_maxSettlersStats) : pb::ReadOnlyCollectionsCache.Get<Settings.UnitStatValue>();
          this.averageSettlersPotential_ = _averageSettlersPotential;
          this.locationResourceCapacities_ = _locationResourceCapacities;
        }
        
        /// <summary>
        /// Tag 21 is 2&lt;&lt;3|5, field 2 in the fixed 32-bit layout used for float and read by
        /// ReadFloat. Tags 10 and 26 are fields 1 and 3, both length-delimited.
        /// </summary>
        public SettlersData(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                maxSettlersStats_ = input.ReadMessageArray<Settings.UnitStatValue>(tag, Settings.UnitStatValue.DefaultInstance, extensionRegistry);
                break;
              }
              case 21: {
                input.ReadFloat(out averageSettlersPotential_);
                break;
              }
              case 26: {
                locationResourceCapacities_ = input.ReadMessage<Resources>(Resources.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          // Restores the never-null rule for the stats list when tag 10 never appeared.
          if (maxSettlersStats_ == null) {
            maxSettlersStats_ = pb::ReadOnlyCollectionsCache.Get<Settings.UnitStatValue>();
          }
          input.CheckLastTagZero();
        }
        
        static SettlersData() {
          // Default instance: potential 0, no Resources message and the cached empty stats list.
          defaultInstance = new SettlersData(0, null, null);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new SettlersData(input, extensionRegistry);
        }
        
        private static readonly SettlersData defaultInstance;
        public static SettlersData DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override SettlersData DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly sco::ReadOnlyCollection<Settings.UnitStatValue> maxSettlersStats_;
        /// <summary>
        /// Count-only test that relies on maxSettlersStats_ never being null.
        /// </summary>
        public bool MaxSettlersStatsNullOrEmpty {
          get { return maxSettlersStats_.Count == 0; }
        }
        public sco::ReadOnlyCollection<Settings.UnitStatValue> MaxSettlersStatsList {
          get { return maxSettlersStats_; }
        }
        
        private readonly float averageSettlersPotential_;
        public float AverageSettlersPotential {
          get { return averageSettlersPotential_; }
        }
        
        private readonly Resources locationResourceCapacities_;
        public Resources LocationResourceCapacities {
          get { return locationResourceCapacities_; }
        }
        
        /// <summary>
        /// Field 1 is written only when the list has entries and field 3 only when non-null. The
        /// float goes out every time, costing five bytes.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (maxSettlersStats_ != null && maxSettlersStats_.Count > 0) {
            output.WriteMessageArray(1, maxSettlersStats_);
          }
          output.WriteFloat(2, averageSettlersPotential_);
          if (locationResourceCapacities_ != null) {
            output.WriteMessage(3, locationResourceCapacities_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Each UnitStatValue is sized with its own tag. ComputeFloatSize(2, x) is 5 whatever x is,
        /// because floats are fixed width. An instance with no stats and no Resources therefore
        /// sizes to 5.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          if (maxSettlersStats_ != null) {
            foreach (Settings.UnitStatValue element in maxSettlersStats_) {
              result += pb::CodedOutputStream.ComputeMessageSize(1, element);
            }
          }
          result += pb::CodedOutputStream.ComputeFloatSize(2, averageSettlersPotential_);
          if (locationResourceCapacities_ != null) {
            result += pb::CodedOutputStream.ComputeMessageSize(3, locationResourceCapacities_);
          }
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Lists compare by count and then element Equals in order. Resources compares like other
        /// nested messages, matching on both null or on Equals.
        /// </summary>
        public override bool Equals(object obj) {
          SettlersData other = obj as SettlersData;
          if (other == null) return false;
          if (maxSettlersStats_ != other.maxSettlersStats_) {
            if(maxSettlersStats_.Count != other.maxSettlersStats_.Count) return false;
            for (int ix=0; ix < maxSettlersStats_.Count; ix++) {
              if(!maxSettlersStats_[ix].Equals(other.maxSettlersStats_[ix])) return false;
            }
          }
          // Floats compare with !=, so a NaN potential makes an instance unequal even to itself,
          // while 0 and -0 compare equal.
          if (averageSettlersPotential_ != other.averageSettlersPotential_) return false;
          if (!(locationResourceCapacities_ == null && other.locationResourceCapacities_ == null || locationResourceCapacities_ != null && locationResourceCapacities_.Equals(other.locationResourceCapacities_))) return false;
          return true;
        }
        
        /// <summary>
        /// locationResourceCapacities passes true as its presence flag even when null.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("maxSettlersStats", maxSettlersStats_, writer);
          PrintField("averageSettlersPotential", true, averageSettlersPotential_, writer);
          PrintField("locationResourceCapacities", true, locationResourceCapacities_, writer);
        }
      }
      
      /// <summary>
      /// Two repeated TrophyEntry lists, demonstratedTrophies (field 1) and trophies (field 2),
      /// with no scalar fields. An instance with both lists empty serializes to zero bytes.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class TrophiesData : pb::GeneratedMessageLite<TrophiesData> {
        /// <summary>
        /// Each null list becomes the cached empty collection. A non-null list is wrapped as a view
        /// over the caller's list.
        /// </summary>
        public TrophiesData(scg::IList<TrophyEntry> _demonstratedTrophies, scg::IList<TrophyEntry> _trophies) {
          demonstratedTrophies_ = _demonstratedTrophies != null ? new sco::ReadOnlyCollection<TrophyEntry>(_demonstratedTrophies) : pb::ReadOnlyCollectionsCache.Get<TrophyEntry>();
          trophies_ = _trophies != null ? new sco::ReadOnlyCollection<TrophyEntry>(_trophies) : pb::ReadOnlyCollectionsCache.Get<TrophyEntry>();
        }
        
        public TrophiesData(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // Tags 10 and 18 are fields 1 and 2, both length-delimited (n<<3|2).
              case 10: {
                demonstratedTrophies_ = input.ReadMessageArray<TrophyEntry>(tag, TrophyEntry.DefaultInstance, extensionRegistry);
                break;
              }
              case 18: {
                trophies_ = input.ReadMessageArray<TrophyEntry>(tag, TrophyEntry.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          // Either list still null after the loop is replaced by the cached empty collection, so
          // the Count-only checks below stay valid.
          if (demonstratedTrophies_ == null) {
            demonstratedTrophies_ = pb::ReadOnlyCollectionsCache.Get<TrophyEntry>();
          }
          if (trophies_ == null) {
            trophies_ = pb::ReadOnlyCollectionsCache.Get<TrophyEntry>();
          }
          input.CheckLastTagZero();
        }
        
        static TrophiesData() {
          // The casts pick the list constructor. Without them, two null arguments would fit both
          // this constructor and the stream constructor, and the call would not compile as
          // ambiguous.
          defaultInstance = new TrophiesData((scg::IList<TrophyEntry>) null, (scg::IList<TrophyEntry>) null);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new TrophiesData(input, extensionRegistry);
        }
        
        private static readonly TrophiesData defaultInstance;
        public static TrophiesData DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override TrophiesData DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly sco::ReadOnlyCollection<TrophyEntry> demonstratedTrophies_;
        public bool DemonstratedTrophiesNullOrEmpty {
          get { return demonstratedTrophies_.Count == 0; }
        }
        public sco::ReadOnlyCollection<TrophyEntry> DemonstratedTrophiesList {
          get { return demonstratedTrophies_; }
        }
        
        private readonly sco::ReadOnlyCollection<TrophyEntry> trophies_;
        public bool TrophiesNullOrEmpty {
          get { return trophies_.Count == 0; }
        }
        public sco::ReadOnlyCollection<TrophyEntry> TrophiesList {
          get { return trophies_; }
        }
        
        /// <summary>
        /// Writes demonstratedTrophies before trophies, each only when it has entries.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (demonstratedTrophies_ != null && demonstratedTrophies_.Count > 0) {
            output.WriteMessageArray(1, demonstratedTrophies_);
          }
          if (trophies_ != null && trophies_.Count > 0) {
            output.WriteMessageArray(2, trophies_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Each entry adds its own tag plus its length-delimited size. Empty lists add nothing,
        /// matching WriteTo.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          if (demonstratedTrophies_ != null) {
            foreach (TrophyEntry element in demonstratedTrophies_) {
              result += pb::CodedOutputStream.ComputeMessageSize(1, element);
            }
          }
          if (trophies_ != null) {
            foreach (TrophyEntry element in trophies_) {
              result += pb::CodedOutputStream.ComputeMessageSize(2, element);
            }
          }
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Both lists compare by reference first, then by count and element Equals in order. The
        /// same trophies in another order make the instances unequal.
        /// </summary>
        public override bool Equals(object obj) {
          TrophiesData other = obj as TrophiesData;
          if (other == null) return false;
          if (demonstratedTrophies_ != other.demonstratedTrophies_) {
            if(demonstratedTrophies_.Count != other.demonstratedTrophies_.Count) return false;
            for (int ix=0; ix < demonstratedTrophies_.Count; ix++) {
              if(!demonstratedTrophies_[ix].Equals(other.demonstratedTrophies_[ix])) return false;
            }
          }
          if (trophies_ != other.trophies_) {
            if(trophies_.Count != other.trophies_.Count) return false;
            for (int ix=0; ix < trophies_.Count; ix++) {
              if(!trophies_[ix].Equals(other.trophies_[ix])) return false;
            }
          }
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("demonstratedTrophies", demonstratedTrophies_, writer);
          PrintField("trophies", trophies_, writer);
        }
      }
      
      /// <summary>
      /// Pairs a Rarity value (field 1, an enum varint) with an int32 quantity (field 2). Neither
      /// has a presence flag, so both are always written.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class CoolStuffQuantity : pb::GeneratedMessageLite<CoolStuffQuantity> {
        private CoolStuffQuantity() {
        }
        
        public CoolStuffQuantity(Rarity _rarity, int _quantity) {
          this.rarity_ = _rarity;
          this.quantity_ = _quantity;
        }
        
        /// <summary>
        /// Tag 8 is field 1 as a varint, read by ReadEnum into rarity_ by reference. Tag 16 is
        /// field 2, the quantity. Absent fields keep the type defaults.
        /// </summary>
        public CoolStuffQuantity(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadEnum<Rarity>(ref rarity_);
                break;
              }
              case 16: {
                input.ReadInt32(out quantity_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        static CoolStuffQuantity() {
          // Default instance: Rarity.COMMON with quantity 0.
          defaultInstance = new CoolStuffQuantity(Rarity.COMMON, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new CoolStuffQuantity(input, extensionRegistry);
        }
        
        private static readonly CoolStuffQuantity defaultInstance;
        public static CoolStuffQuantity DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override CoolStuffQuantity DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly Rarity rarity_;
        public Rarity Rarity {
          get { return rarity_; }
        }
        
        private readonly int quantity_;
        public int Quantity {
          get { return quantity_; }
        }
        
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          // WriteEnum is given both the numeric value and the enum itself for field 1.
          output.WriteEnum(1, (int) rarity_, rarity_);
          output.WriteInt32(2, quantity_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Reads the rarity through the Rarity property, which returns the same rarity_ field that
        /// WriteTo uses. Each field costs one tag byte plus its varint, so a quantity of 200 needs
        /// a two-byte varint and field 2 costs 3.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          result += pb::CodedOutputStream.ComputeEnumSize(1, (int) Rarity);
          result += pb::CodedOutputStream.ComputeInt32Size(2, quantity_);
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Both fields always count, since neither has a presence flag.
        /// </summary>
        public override bool Equals(object obj) {
          CoolStuffQuantity other = obj as CoolStuffQuantity;
          if (other == null) return false;
          if (rarity_ != other.rarity_) return false;
          if (quantity_ != other.quantity_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("rarity", true, rarity_, writer);
          PrintField("quantity", true, quantity_, writer);
        }
      }
      
      /// <summary>
      /// Tourney history: a repeated TourneyCups list (field 1), an optional tourneyParticipations
      /// int32 with its own flag (field 2), and a repeated SeasonPlace list (field 3).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class TourneysData : pb::GeneratedMessageLite<TourneysData> {
        /// <summary>
        /// A null _tourneyParticipations leaves HasTourneyParticipations false, while any value, 0
        /// included, sets it. Null lists become cached empty collections.
        /// </summary>
        public TourneysData(scg::IList<TourneyCups> _tourneyCups, int? _tourneyParticipations, scg::IList<SeasonPlace> _seasonPlaces) {
          tourneyCups_ = _tourneyCups != null ? new sco::ReadOnlyCollection<TourneyCups>(_tourneyCups) : pb::ReadOnlyCollectionsCache.Get<TourneyCups>();
          if (_tourneyParticipations != null) {
            tourneyParticipations_ = _tourneyParticipations.Value;
            hasTourneyParticipations = true;
          }
          seasonPlaces_ = _seasonPlaces != null ? new sco::ReadOnlyCollection<SeasonPlace>(_seasonPlaces) : pb::ReadOnlyCollectionsCache.Get<SeasonPlace>();
        }
        
        /// <summary>
        /// Tags 10 and 26 are fields 1 and 3, length-delimited. Tag 16 is field 2 as a varint,
        /// whose flag takes the return value of ReadInt32.
        /// </summary>
        public TourneysData(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                tourneyCups_ = input.ReadMessageArray<TourneyCups>(tag, TourneyCups.DefaultInstance, extensionRegistry);
                break;
              }
              case 16: {
                hasTourneyParticipations = input.ReadInt32(out tourneyParticipations_);
                break;
              }
              case 26: {
                seasonPlaces_ = input.ReadMessageArray<SeasonPlace>(tag, SeasonPlace.DefaultInstance, extensionRegistry);
                break;
              }
            }
          }
          // Restores the never-null rule for whichever list did not appear in the input.
          if (tourneyCups_ == null) {
            tourneyCups_ = pb::ReadOnlyCollectionsCache.Get<TourneyCups>();
          }
          if (seasonPlaces_ == null) {
            seasonPlaces_ = pb::ReadOnlyCollectionsCache.Get<SeasonPlace>();
          }
          input.CheckLastTagZero();
        }
        
        static TourneysData() {
          // The 0 passed for participations sets HasTourneyParticipations on the default instance,
          // so it writes field 2.
          defaultInstance = new TourneysData(null, 0, null);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new TourneysData(input, extensionRegistry);
        }
        
        private static readonly TourneysData defaultInstance;
        public static TourneysData DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override TourneysData DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly sco::ReadOnlyCollection<TourneyCups> tourneyCups_;
        public bool TourneyCupsNullOrEmpty {
          get { return tourneyCups_.Count == 0; }
        }
        public sco::ReadOnlyCollection<TourneyCups> TourneyCupsList {
          get { return tourneyCups_; }
        }
        
        /// <summary>
        /// Tells an explicit 0 apart from an absent field 2. Only this flag decides whether the
        /// count is written, sized, compared or printed.
        /// </summary>
        private readonly bool hasTourneyParticipations;
        private readonly int tourneyParticipations_;
        public bool HasTourneyParticipations {
          get { return hasTourneyParticipations; }
        }
        public int TourneyParticipations {
          get { return tourneyParticipations_; }
        }
        
        private readonly sco::ReadOnlyCollection<SeasonPlace> seasonPlaces_;
        public bool SeasonPlacesNullOrEmpty {
          get { return seasonPlaces_.Count == 0; }
        }
        public sco::ReadOnlyCollection<SeasonPlace> SeasonPlacesList {
          get { return seasonPlaces_; }
        }
        
        /// <summary>
        /// Writes in field order 1, 2, 3. Lists are skipped when empty, and participations is
        /// skipped when unflagged.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (tourneyCups_ != null && tourneyCups_.Count > 0) {
            output.WriteMessageArray(1, tourneyCups_);
          }
          if (hasTourneyParticipations) {
            output.WriteInt32(2, tourneyParticipations_);
          }
          if (seasonPlaces_ != null && seasonPlaces_.Count > 0) {
            output.WriteMessageArray(3, seasonPlaces_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Example: flagged participations of 3 with both lists empty gives ComputeInt32Size(2, 3)
        /// = 2 bytes. Each cup and season entry adds its own tag plus its message size.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          if (tourneyCups_ != null) {
            foreach (TourneyCups element in tourneyCups_) {
              result += pb::CodedOutputStream.ComputeMessageSize(1, element);
            }
          }
          if (hasTourneyParticipations) {
            result += pb::CodedOutputStream.ComputeInt32Size(2, tourneyParticipations_);
          }
          if (seasonPlaces_ != null) {
            foreach (SeasonPlace element in seasonPlaces_) {
              result += pb::CodedOutputStream.ComputeMessageSize(3, element);
            }
          }
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Lists compare by count and element Equals in order. Participations is compared only when
        /// flagged on both sides.
        /// </summary>
        public override bool Equals(object obj) {
          TourneysData other = obj as TourneysData;
          if (other == null) return false;
          if (tourneyCups_ != other.tourneyCups_) {
            if(tourneyCups_.Count != other.tourneyCups_.Count) return false;
            for (int ix=0; ix < tourneyCups_.Count; ix++) {
              if(!tourneyCups_[ix].Equals(other.tourneyCups_[ix])) return false;
            }
          }
          if (hasTourneyParticipations != other.hasTourneyParticipations || (hasTourneyParticipations && !tourneyParticipations_.Equals(other.tourneyParticipations_))) return false;
          if (seasonPlaces_ != other.seasonPlaces_) {
            if(seasonPlaces_.Count != other.seasonPlaces_.Count) return false;
            for (int ix=0; ix < seasonPlaces_.Count; ix++) {
              if(!seasonPlaces_[ix].Equals(other.seasonPlaces_[ix])) return false;
            }
          }
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("tourneyCups", tourneyCups_, writer);
          PrintField("tourneyParticipations", hasTourneyParticipations, tourneyParticipations_, writer);
          PrintField("seasonPlaces", seasonPlaces_, writer);
        }
      }
      
      /// <summary>
      /// Cup tally: two always-present int32 fields, place (field 1) and quantity (field 2).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class TourneyCups : pb::GeneratedMessageLite<TourneyCups> {
        private TourneyCups() {
        }
        
        public TourneyCups(int _place, int _quantity) {
          this.place_ = _place;
          this.quantity_ = _quantity;
        }
        
        /// <summary>
        /// Tags 8 and 16 are fields 1 and 2 as varints. Absent fields stay 0.
        /// </summary>
        public TourneyCups(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out place_);
                break;
              }
              case 16: {
                input.ReadInt32(out quantity_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        static TourneyCups() {
          // Default instance with place and quantity both 0.
          defaultInstance = new TourneyCups(0, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new TourneyCups(input, extensionRegistry);
        }
        
        private static readonly TourneyCups defaultInstance;
        public static TourneyCups DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override TourneyCups DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly int place_;
        public int Place {
          get { return place_; }
        }
        
        private readonly int quantity_;
        public int Quantity {
          get { return quantity_; }
        }
        
        /// <summary>
        /// Both fields are written even when 0, since neither has a presence flag.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, place_);
          output.WriteInt32(2, quantity_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Each field costs one tag byte plus its varint. Place 1 and quantity 2 give 2 + 2 = 4
        /// bytes.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          result += pb::CodedOutputStream.ComputeInt32Size(1, place_);
          result += pb::CodedOutputStream.ComputeInt32Size(2, quantity_);
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Equal only when both place and quantity match.
        /// </summary>
        public override bool Equals(object obj) {
          TourneyCups other = obj as TourneyCups;
          if (other == null) return false;
          if (place_ != other.place_) return false;
          if (quantity_ != other.quantity_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("place", true, place_, writer);
          PrintField("quantity", true, quantity_, writer);
        }
      }
      
      /// <summary>
      /// Season result: two always-present int32 fields, seasonNumber (field 1) and place (field
      /// 2), laid out like TourneyCups.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class SeasonPlace : pb::GeneratedMessageLite<SeasonPlace> {
        private SeasonPlace() {
        }
        
        public SeasonPlace(int _seasonNumber, int _place) {
          this.seasonNumber_ = _seasonNumber;
          this.place_ = _place;
        }
        
        /// <summary>
        /// Tags 8 and 16 are fields 1 and 2 as varints. Absent fields stay 0.
        /// </summary>
        public SeasonPlace(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                input.ReadInt32(out seasonNumber_);
                break;
              }
              case 16: {
                input.ReadInt32(out place_);
                break;
              }
            }
          }
          input.CheckLastTagZero();
        }
        
        static SeasonPlace() {
          // Default instance with season number and place both 0.
          defaultInstance = new SeasonPlace(0, 0);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new SeasonPlace(input, extensionRegistry);
        }
        
        private static readonly SeasonPlace defaultInstance;
        public static SeasonPlace DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override SeasonPlace DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly int seasonNumber_;
        public int SeasonNumber {
          get { return seasonNumber_; }
        }
        
        private readonly int place_;
        public int Place {
          get { return place_; }
        }
        
        /// <summary>
        /// Both fields are written every time, 0 included.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, seasonNumber_);
          output.WriteInt32(2, place_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Example: seasonNumber 130 and place 1 give 3 + 2 = 5 bytes, since 130 needs a two-byte
        /// varint.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          result += pb::CodedOutputStream.ComputeInt32Size(1, seasonNumber_);
          result += pb::CodedOutputStream.ComputeInt32Size(2, place_);
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Equal only when both season number and place match.
        /// </summary>
        public override bool Equals(object obj) {
          SeasonPlace other = obj as SeasonPlace;
          if (other == null) return false;
          if (seasonNumber_ != other.seasonNumber_) return false;
          if (place_ != other.place_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("seasonNumber", true, seasonNumber_, writer);
          PrintField("place", true, place_, writer);
        }
      }
      
      /// <summary>
      /// Presents state made of four repeated fields: ReceievedPresentEntry messages (field 1) and
      /// three int32 lists, purchasedPresents (2), availableGroups (3) and unAvailablePresents (4).
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class PresentData : pb::GeneratedMessageLite<PresentData> {
        /// <summary>
        /// Each null list becomes the cached empty collection, and each non-null one is wrapped as
        /// a view over the caller's list.
        /// </summary>
        public PresentData(scg::IList<ReceievedPresentEntry> _receivedPresents, scg::IList<int> _purchasedPresents, scg::IList<int> _availableGroups, scg::IList<int> _unAvailablePresents) {
          receivedPresents_ = _receivedPresents != null ? new sco::ReadOnlyCollection<ReceievedPresentEntry>(_receivedPresents) : pb::ReadOnlyCollectionsCache.Get<ReceievedPresentEntry>();
          purchasedPresents_ = _purchasedPresents != null ? new sco::ReadOnlyCollection<int>(_purchasedPresents) : pb::ReadOnlyCollectionsCache.Get<int>();
          availableGroups_ = _availableGroups != null ? new sco::ReadOnlyCollection<int>(_availableGroups) : pb::ReadOnlyCollectionsCache.Get<int>();
          unAvailablePresents_ = _unAvailablePresents != null ? new sco::ReadOnlyCollection<int>(_unAvailablePresents) : pb::ReadOnlyCollectionsCache.Get<int>();
        }
        
        public PresentData(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
              // Tag 10 is field 1, the received-present messages, length-delimited.
              case 10: {
                receivedPresents_ = input.ReadMessageArray<ReceievedPresentEntry>(tag, ReceievedPresentEntry.DefaultInstance, extensionRegistry);
                break;
              }
              // Each int list accepts both its varint tag and its length-delimited tag, that is,
              // one element per tag or a packed run. The pairs are 16/18 for field 2, 24/26 for
              // field 3 and 32/34 for field 4.
              case 16:
              case 18: {
                purchasedPresents_ = input.ReadInt32Array(tag);
                break;
              }
              case 24:
              case 26: {
                availableGroups_ = input.ReadInt32Array(tag);
                break;
              }
              case 32:
              case 34: {
                unAvailablePresents_ = input.ReadInt32Array(tag);
                break;
              }
            }
          }
          // Any of the four lists still null after the loop is replaced by a cached empty
          // collection, so every Count read below is safe from null.
          if (receivedPresents_ == null) {
            receivedPresents_ = pb::ReadOnlyCollectionsCache.Get<ReceievedPresentEntry>();
          }
          if (purchasedPresents_ == null) {
            purchasedPresents_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          if (availableGroups_ == null) {
            availableGroups_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          if (unAvailablePresents_ == null) {
            unAvailablePresents_ = pb::ReadOnlyCollectionsCache.Get<int>();
          }
          input.CheckLastTagZero();
        }
        
        static PresentData() {
          // Default instance with all four lists empty. It serializes to zero bytes.
          defaultInstance = new PresentData(null, null, null, null);
          object.ReferenceEquals(global::Sh.ServerInteraction.Proto.PlayerProfileData.Descriptor, null);
        }
        
        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new PresentData(input, extensionRegistry);
        }
        
        private static readonly PresentData defaultInstance;
        public static PresentData DefaultInstance {
          get {
            return defaultInstance;
          }
        }
        
        public override PresentData DefaultInstanceForType {
          get { return DefaultInstance; }
        }
        
        private readonly sco::ReadOnlyCollection<ReceievedPresentEntry> receivedPresents_;
        public bool ReceivedPresentsNullOrEmpty {
          get { return receivedPresents_.Count == 0; }
        }
        public sco::ReadOnlyCollection<ReceievedPresentEntry> ReceivedPresentsList {
          get { return receivedPresents_; }
        }
        
        private readonly sco::ReadOnlyCollection<int> purchasedPresents_;
        public bool PurchasedPresentsNullOrEmpty {
          get { return purchasedPresents_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> PurchasedPresentsList {
          get { return purchasedPresents_; }
        }
        
        private readonly sco::ReadOnlyCollection<int> availableGroups_;
        public bool AvailableGroupsNullOrEmpty {
          get { return availableGroups_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> AvailableGroupsList {
          get { return availableGroups_; }
        }
        
        private readonly sco::ReadOnlyCollection<int> unAvailablePresents_;
        public bool UnAvailablePresentsNullOrEmpty {
          get { return unAvailablePresents_.Count == 0; }
        }
        public sco::ReadOnlyCollection<int> UnAvailablePresentsList {
          get { return unAvailablePresents_; }
        }
        
        /// <summary>
        /// Writes the four lists in field order, each only when it has entries.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (receivedPresents_ != null && receivedPresents_.Count > 0) {
            output.WriteMessageArray(1, receivedPresents_);
          }
          if (purchasedPresents_ != null && purchasedPresents_.Count > 0) {
            output.WriteInt32Array(2, purchasedPresents_);
          }
          if (availableGroups_ != null && availableGroups_.Count > 0) {
            output.WriteInt32Array(3, availableGroups_);
          }
          if (unAvailablePresents_ != null && unAvailablePresents_.Count > 0) {
            output.WriteInt32Array(4, unAvailablePresents_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        /// <summary>
        /// Received presents add their own tag plus message size each. Each int list adds one tag
        /// byte per element plus the varint sizes, since tags 16, 24 and 32 each fit in one byte.
        /// Example: purchasedPresents [1, 2, 150] gives dataSize 1 + 1 + 2 = 4, plus 3 tag bytes,
        /// for 7.
        /// </summary>
        private int CalcSerializedSize() {
          int result = 0;
          if (receivedPresents_ != null) {
            foreach (ReceievedPresentEntry element in receivedPresents_) {
              result += pb::CodedOutputStream.ComputeMessageSize(1, element);
            }
          }
          {
            int dataSize = 0;
            foreach (int element in PurchasedPresentsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            result += dataSize;
            result += 1 * purchasedPresents_.Count;
          }
          {
            int dataSize = 0;
            foreach (int element in AvailableGroupsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            result += dataSize;
            result += 1 * availableGroups_.Count;
          }
          {
            int dataSize = 0;
            foreach (int element in UnAvailablePresentsList) {
              dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
            }
            result += dataSize;
            result += 1 * unAvailablePresents_.Count;
          }
          return result;
        }
        
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Message entries compare with Equals and int entries with !=, always in order. Each list
        /// is first checked by reference, then by count.
        /// </summary>
        public override bool Equals(object obj) {
          PresentData other = obj as PresentData;
          if (other == null) return false;
          if (receivedPresents_ != other.receivedPresents_) {
            if(receivedPresents_.Count != other.receivedPresents_.Count) return false;
            for (int ix=0; ix < receivedPresents_.Count; ix++) {
              if(!receivedPresents_[ix].Equals(other.receivedPresents_[ix])) return false;
            }
          }
          if (purchasedPresents_ != other.purchasedPresents_) {
            if(purchasedPresents_.Count != other.purchasedPresents_.Count) return false;
            for (int ix=0; ix < purchasedPresents_.Count; ix++) {
              if(purchasedPresents_[ix] != other.purchasedPresents_[ix]) return false;
            }
          }
          if (availableGroups_ != other.availableGroups_) {
            if(availableGroups_.Count != other.availableGroups_.Count) return false;
            for (int ix=0; ix < availableGroups_.Count; ix++) {
              if(availableGroups_[ix] != other.availableGroups_[ix]) return false;
            }
          }
          if (unAvailablePresents_ != other.unAvailablePresents_) {
            if(unAvailablePresents_.Count != other.unAvailablePresents_.Count) return false;
            for (int ix=0; ix < unAvailablePresents_.Count; ix++) {
              if(unAvailablePresents_[ix] != other.unAvailablePresents_[ix]) return false;
            }
          }
          return true;
        }
        
        /// <summary>
        /// All four lists print through the overload without a presence flag.
        /// </summary>
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("receivedPresents", receivedPresents_, writer);
          PrintField("purchasedPresents", purchasedPresents_, writer);
          PrintField("availableGroups", availableGroups_, writer);
          PrintField("unAvailablePresents", unAvailablePresents_, writer);
        }
      }
      
    }
    #endregion
    
  }
  #endregion
  
}

#endregion Designer generated code
