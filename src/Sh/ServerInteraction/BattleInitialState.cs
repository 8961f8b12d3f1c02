/*
 * Defines immutable protocol-buffer lite messages for the starting state of a battle: battle type,
 * the two opponents, battle objects, summons, seed, tourney settings, modifiers and customization,
 * plus the nested Summon and BattleTourneySettings messages. Each message is built either from
 * explicit values, where nullable arguments decide which optional fields count as present, or by
 * parsing an ICodedInputStream tag by tag into readonly fields. WriteTo emits fields in ascending
 * field-number order and CalcSerializedSize adds up the same fields under the same conditions, so
 * the two must change together. Equals compares field by field, honouring presence flags, and
 * PrintTo renders the fields as text.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace Sh.ServerInteraction {

  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class BattleInitialState : pb::GeneratedMessageLite<BattleInitialState> {
    /// <summary>
    /// Built once by the static constructor and returned by both DefaultInstance and
    /// DefaultInstanceForType.
    /// </summary>
    private static readonly BattleInitialState defaultInstance;
    /// <summary>
    /// Field 1. It keeps the enum's zero value when the parse constructor never reads tag 8.
    /// </summary>
    private readonly Sh.Settings.BattleType battleType_;
    private readonly OpponentInfo attacker_;
    private readonly OpponentInfo defender_;
    /// <summary>
    /// Presence flag for travelPointId_, because the int alone can't tell an absent field from an
    /// explicit 0.
    /// </summary>
    private readonly bool hasTravelPointId;
    private readonly int travelPointId_;
    /// <summary>
    /// Field 5. Once a constructor finishes normally it holds either a wrapped list or the shared
    /// empty collection.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject> objects_;
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleInitialState.Types.Summon> summons_;
    /// <summary>
    /// Presence flag for randomSeed_. It works like hasTravelPointId.
    /// </summary>
    private readonly bool hasRandomSeed;
    private readonly int randomSeed_;
    private readonly bool hasSyncRequired;
    /// <summary>
    /// This initializer runs in every constructor here. When field 8 is absent or _syncRequired is
    /// null, SyncRequired reads true while HasSyncRequired stays false.
    /// </summary>
    private readonly bool syncRequired_ = true;
    /// <summary>
    /// Field 9 has no presence flag, so an absent background id shows up only as null.
    /// </summary>
    private readonly string backgroundId_;
    private readonly global::Sh.ServerInteraction.BattleInitialState.Types.BattleTourneySettings tourneySettings_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.BattleModifier> modifiers_;
    /// <summary>
    /// Presence flag for clanWarBattleSlots_, field 14.
    /// </summary>
    private readonly bool hasClanWarBattleSlots;
    private readonly int clanWarBattleSlots_;
    private readonly global::Sh.ServerInteraction.CurrentCustomizeItems customizeItems_;

    /// <summary>
    /// Gives each list the shared empty collection from ReadOnlyCollectionsCache so the Count-based
    /// members work. Every other field keeps its default, with syncRequired_ true from its
    /// initializer.
    /// </summary>
    private BattleInitialState() {
      objects_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
      summons_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleInitialState.Types.Summon>();
      modifiers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BattleModifier>();
    }

    /// <summary>
    /// A null nullable argument leaves its has-flag false and its value at the default. For
    /// example, _randomSeed = 7 sets randomSeed_ to 7 and hasRandomSeed to true, while null gives 0
    /// and false. Message and string arguments are stored as given, null included.
    /// </summary>
    public BattleInitialState(Sh.Settings.BattleType _battleType, OpponentInfo _attacker, OpponentInfo _defender, int? _travelPointId, scg::IList<global::Sh.ServerInteraction.BattleObject> _objects, scg::IList<global::Sh.ServerInteraction.BattleInitialState.Types.Summon> _summons, int? _randomSeed, bool? _syncRequired, string _backgroundId, global::Sh.ServerInteraction.BattleInitialState.Types.BattleTourneySettings _tourneySettings, scg::IList<global::Sh.Settings.BattleModifier> _modifiers, int? _clanWarBattleSlots, global::Sh.ServerInteraction.CurrentCustomizeItems _customizeItems) {
      battleType_ = _battleType;
      attacker_ = _attacker;
      defender_ = _defender;
      if (_travelPointId.HasValue) {
        travelPointId_ = _travelPointId.Value;
        hasTravelPointId = true;
      }
      // ReadOnlyCollection wraps a non-null list without copying it, so later changes to the
      // caller's list show through ObjectsList. A null list becomes the shared empty collection.
      objects_ = _objects != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject>(_objects) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
      summons_ = _summons != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleInitialState.Types.Summon>(_summons) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleInitialState.Types.Summon>();
      // Same pattern as travelPointId: the value and its flag are set together or not at all.
      if (_randomSeed.HasValue) {
        randomSeed_ = _randomSeed.Value;
        hasRandomSeed = true;
      }
      if (_syncRequired.HasValue) {
        syncRequired_ = _syncRequired.Value;
        hasSyncRequired = true;
      }
      backgroundId_ = _backgroundId;
      tourneySettings_ = _tourneySettings;
      modifiers_ = _modifiers != null ? new sco::ReadOnlyCollection<global::Sh.Settings.BattleModifier>(_modifiers) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BattleModifier>();
      if (_clanWarBattleSlots.HasValue) {
        clanWarBattleSlots_ = _clanWarBattleSlots.Value;
        hasClanWarBattleSlots = true;
      }
      customizeItems_ = _customizeItems;
    }

    /// <summary>
    /// Reads tags until ReadTag reports no more. Each case label is a wire tag: the field number
    /// shifted left three bits, ORed with the wire type. So 8 is field 1 as a varint, 18 is field 2
    /// length-delimited, and 98 is (12 &lt;&lt; 3) | 2 for field 12. A later occurrence of a
    /// singular field overwrites the earlier value.
    /// </summary>
    public BattleInitialState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          case 0: {
            // A tag of 0 is never valid in the protobuf wire format, so it is reported as a
            // malformed stream.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message: it returns at once, before the steps after the
            // loop run.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              
              return;
            }
            // Tags without a case here go to ParseUnknownField together with the extension
            // registry.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
             // Field 1, varint. ReadEnum writes into the readonly field by ref, which C# allows
             // inside a constructor.
             input.ReadEnum(ref battleType_);
             break;
          }
          case 18: {
             attacker_ = input.ReadMessage<global::Sh.ServerInteraction.OpponentInfo>(global::Sh.ServerInteraction.OpponentInfo.DefaultInstance, extensionRegistry);
             break;
          }
          case 26: {
             defender_ = input.ReadMessage<global::Sh.ServerInteraction.OpponentInfo>(global::Sh.ServerInteraction.OpponentInfo.DefaultInstance, extensionRegistry);
             break;
          }
          case 32: {
             // Field 4 (32 = 4 << 3 | 0). The presence flag takes ReadInt32's boolean result
             // instead of being set to true.
             hasTravelPointId = input.ReadInt32(out travelPointId_);
             break;
          }
          case 42: {
             // Field 5 (42 = 5 << 3 | 2). ReadMessageArray is given the tag just read, and its
             // result replaces objects_.
             objects_ = input.ReadMessageArray<global::Sh.ServerInteraction.BattleObject>(tag, global::Sh.ServerInteraction.BattleObject.DefaultInstance, extensionRegistry);
             break;
          }
          case 50: {
             summons_ = input.ReadMessageArray<global::Sh.ServerInteraction.BattleInitialState.Types.Summon>(tag, global::Sh.ServerInteraction.BattleInitialState.Types.Summon.DefaultInstance, extensionRegistry);
             break;
          }
          case 56: {
             hasRandomSeed = input.ReadInt32(out randomSeed_);
             break;
          }
          case 64: {
             // Field 8. The read overwrites the true from the initializer, and the flag records
             // the read's result.
             hasSyncRequired = input.ReadBool(out syncRequired_);
             break;
          }
          case 74: {
             // Field 9 has no flag; the string goes straight into backgroundId_.
             input.ReadString(out backgroundId_);
             break;
          }
          case 98: {
             // Field 12 (98 = 12 << 3 | 2) is parsed as a nested BattleTourneySettings.
             tourneySettings_ = input.ReadMessage<global::Sh.ServerInteraction.BattleInitialState.Types.BattleTourneySettings>(global::Sh.ServerInteraction.BattleInitialState.Types.BattleTourneySettings.DefaultInstance, extensionRegistry);
             break;
          }
          case 106: {
             modifiers_ = input.ReadMessageArray<global::Sh.Settings.BattleModifier>(tag, global::Sh.Settings.BattleModifier.DefaultInstance, extensionRegistry);
             break;
          }
          case 112: {
             // Field 14 (112 = 14 << 3 | 0), flagged like the other optional ints.
             hasClanWarBattleSlots = input.ReadInt32(out clanWarBattleSlots_);
             break;
          }
          case 122: {
             customizeItems_ = input.ReadMessage<global::Sh.ServerInteraction.CurrentCustomizeItems>(global::Sh.ServerInteraction.CurrentCustomizeItems.DefaultInstance, extensionRegistry);
             break;
          }
        }
      }
      
      // Lists whose tags never appeared are still null here. Swapping in the shared empty
      // collections lets the Count-based properties and Equals use them without null checks.
      if (objects_ == null) {
        objects_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
      }
      if (summons_ == null) {
        summons_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleInitialState.Types.Summon>();
      }
      if (modifiers_ == null) {
        modifiers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.BattleModifier>();
      }
      input.CheckLastTagZero();
    }

    static BattleInitialState() {
      // The optional ints are passed as 0 and syncRequired as true, not null. So the default
      // instance reports HasTravelPointId, HasRandomSeed, HasSyncRequired and
      // HasClanWarBattleSlots as true, while its message fields and backgroundId are null and its
      // lists are empty.
      defaultInstance = new BattleInitialState(Sh.Settings.BattleType.UNKNOWN_BATTLE_TYPE, null, null, 0, null, null, 0, true, null, null, null, 0, null);
      // Only the read of Battle.Descriptor matters here; the comparison result is discarded.
      object.ReferenceEquals(Battle.Descriptor, null);
    }

    /// <summary>
    /// Factory used through the base type; it parses a fresh instance from the stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BattleInitialState(input, extensionRegistry);
    }

    public static BattleInitialState DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleInitialState DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public Sh.Settings.BattleType BattleType {
      get { return battleType_; }
    }

    public global::Sh.ServerInteraction.OpponentInfo Attacker {
      get { return attacker_; }
    }

    public global::Sh.ServerInteraction.OpponentInfo Defender {
      get { return defender_; }
    }

    public bool HasTravelPointId {
      get { return hasTravelPointId; }
    }
    public int TravelPointId {
      get { return travelPointId_; }
    }

    /// <summary>
    /// Reads Count directly, so it depends on the constructor having replaced a null list with the
    /// empty collection.
    /// </summary>
    public bool ObjectsNullOrEmpty {
      get { return objects_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject> ObjectsList {
      get { return objects_; }
    }

    /// <summary>
    /// Same reliance on summons_ being non-null as ObjectsNullOrEmpty.
    /// </summary>
    public bool SummonsNullOrEmpty {
      get { return summons_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleInitialState.Types.Summon> SummonsList {
      get { return summons_; }
    }

    public bool HasRandomSeed {
      get { return hasRandomSeed; }
    }
    public int RandomSeed {
      get { return randomSeed_; }
    }

    public bool HasSyncRequired {
      get { return hasSyncRequired; }
    }
    public bool SyncRequired {
      get { return syncRequired_; }
    }

    public string BackgroundId {
      get { return backgroundId_; }
    }

    /// <summary>
    /// Presence of a message field comes from a null check rather than a stored flag.
    /// </summary>
    public bool HasTourneySettings {
      get { return tourneySettings_ != null; }
    }
    public global::Sh.ServerInteraction.BattleInitialState.Types.BattleTourneySettings TourneySettings {
      get { return tourneySettings_; }
    }

    /// <summary>
    /// Same reliance on modifiers_ being non-null as ObjectsNullOrEmpty.
    /// </summary>
    public bool ModifiersNullOrEmpty {
      get { return modifiers_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.BattleModifier> ModifiersList {
      get { return modifiers_; }
    }

    public bool HasClanWarBattleSlots {
      get { return hasClanWarBattleSlots; }
    }
    public int ClanWarBattleSlots {
      get { return clanWarBattleSlots_; }
    }

    /// <summary>
    /// Like HasTourneySettings, presence comes from a null check.
    /// </summary>
    public bool HasCustomizeItems {
      get { return customizeItems_ != null; }
    }
    public global::Sh.ServerInteraction.CurrentCustomizeItems CustomizeItems {
      get { return customizeItems_; }
    }

    /// <summary>
    /// The size computed first is not used. Battle type and background id are written with no
    /// presence check, even at their defaults, while flagged ints and null messages are skipped.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) battleType_, battleType_);
      if (attacker_ != null) {
        output.WriteMessage(2, attacker_);
      }
      if (defender_ != null) {
        output.WriteMessage(3, defender_);
      }
      if (hasTravelPointId) {
        output.WriteInt32(4, travelPointId_);
      }
      // An empty list writes nothing, so an empty list and an absent field serialize the same way.
      if (objects_ != null && objects_.Count > 0) {
        output.WriteMessageArray(5, objects_);
      }
      if (summons_ != null && summons_.Count > 0) {
        output.WriteMessageArray(6, summons_);
      }
      if (hasRandomSeed) {
        output.WriteInt32(7, randomSeed_);
      }
      if (hasSyncRequired) {
        output.WriteBool(8, syncRequired_);
      }
      // Written unconditionally; CalcSerializedSize counts it the same way.
      output.WriteString(9, backgroundId_);
      if (tourneySettings_ != null) {
        output.WriteMessage(12, tourneySettings_);
      }
      if (modifiers_ != null && modifiers_.Count > 0) {
        output.WriteMessageArray(13, modifiers_);
      }
      if (hasClanWarBattleSlots) {
        output.WriteInt32(14, clanWarBattleSlots_);
      }
      if (customizeItems_ != null) {
        output.WriteMessage(15, customizeItems_);
      }
    }
    
    /// <summary>
    /// Recomputed on every read, since no size is cached.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Mirrors WriteTo field by field. For example, field 14 holding 5 with its flag set adds
    /// ComputeInt32Size(14, 5). Lists add one message size per element, so an empty list adds 0,
    /// matching WriteTo skipping it.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      // Uses the BattleType property, which returns the same battleType_ that WriteTo casts.
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) BattleType);
      if (attacker_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, attacker_);
      }
      if (defender_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, defender_);
      }
      if (hasTravelPointId) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, travelPointId_);
      }
      if (objects_ != null) {
        foreach (global::Sh.ServerInteraction.BattleObject element in objects_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (summons_ != null) {
        foreach (global::Sh.ServerInteraction.BattleInitialState.Types.Summon element in summons_) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      if (hasRandomSeed) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, randomSeed_);
      }
      if (hasSyncRequired) {
        size += pb::CodedOutputStream.ComputeBoolSize(8, syncRequired_);
      }
      size += pb::CodedOutputStream.ComputeStringSize(9, backgroundId_);
      if (tourneySettings_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(12, tourneySettings_);
      }
      if (modifiers_ != null) {
        foreach (global::Sh.Settings.BattleModifier element in modifiers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(13, element);
        }
      }
      if (hasClanWarBattleSlots) {
        size += pb::CodedOutputStream.ComputeInt32Size(14, clanWarBattleSlots_);
      }
      if (customizeItems_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(15, customizeItems_);
      }
      return size;
    }
    /// <summary>
    /// Every instance hashes to 0, which is consistent with Equals for any pair of messages but
    /// spreads none of them apart.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Optional ints compare values only when both flags are set. For example, both flags false
    /// with stored 0 and 5 compare equal. Message fields use a null-aware Equals, and lists compare
    /// by count and then element by element.
    /// </summary>
    public override bool Equals(object obj) {
      BattleInitialState other = obj as BattleInitialState;
      if (other == null) {
        return false;
      }
      if (battleType_ != other.battleType_) return false;
      if (attacker_ == null && other.attacker_ != null || attacker_ != null && !attacker_.Equals(other.attacker_)) return false;
      if (defender_ == null && other.defender_ != null || defender_ != null && !defender_.Equals(other.defender_)) return false;
      if (hasTravelPointId != other.hasTravelPointId || (hasTravelPointId && !travelPointId_.Equals(other.travelPointId_))) return false;
      // The reference check covers the case where both sides hold the same shared empty
      // collection. Otherwise order matters, so [a, b] differs from [b, a].
      if (!object.ReferenceEquals(objects_, other.objects_)) {
        if(objects_.Count != other.objects_.Count) return false;
        for(int ix=0; ix < objects_.Count; ix++)
          if(!objects_[ix].Equals(other.objects_[ix])) return false;
      }
      if (!object.ReferenceEquals(summons_, other.summons_)) {
        if(summons_.Count != other.summons_.Count) return false;
        for(int ix=0; ix < summons_.Count; ix++)
          if(!summons_[ix].Equals(other.summons_[ix])) return false;
      }
      if (hasRandomSeed != other.hasRandomSeed || (hasRandomSeed && !randomSeed_.Equals(other.randomSeed_))) return false;
      if (hasSyncRequired != other.hasSyncRequired || (hasSyncRequired && !syncRequired_.Equals(other.syncRequired_))) return false;
      // String != compares contents and treats two nulls as equal.
      if (backgroundId_ != other.backgroundId_) return false;
      if (tourneySettings_ == null && other.tourneySettings_ != null || tourneySettings_ != null && !tourneySettings_.Equals(other.tourneySettings_)) return false;
      if (!object.ReferenceEquals(modifiers_, other.modifiers_)) {
        if(modifiers_.Count != other.modifiers_.Count) return false;
        for(int ix=0; ix < modifiers_.Count; ix++)
          if(!modifiers_[ix].Equals(other.modifiers_[ix])) return false;
      }
      if (hasClanWarBattleSlots != other.hasClanWarBattleSlots || (hasClanWarBattleSlots && !clanWarBattleSlots_.Equals(other.clanWarBattleSlots_))) return false;
      if (customizeItems_ == null && other.customizeItems_ != null || customizeItems_ != null && !customizeItems_.Equals(other.customizeItems_)) return false;
      return true;
    }
    
    /// <summary>
    /// Flagged ints print only when present. Attacker, defender and backgroundId are passed true,
    /// so they print regardless. Lists use the overload without a flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("battleType", true, battleType_, writer);
      PrintField("attacker", true, attacker_, writer);
      PrintField("defender", true, defender_, writer);
      PrintField("travelPointId", hasTravelPointId, travelPointId_, writer);
      PrintField("objects", objects_, writer);
      PrintField("summons", summons_, writer);
      PrintField("randomSeed", hasRandomSeed, randomSeed_, writer);
      PrintField("syncRequired", hasSyncRequired, syncRequired_, writer);
      PrintField("backgroundId", true, backgroundId_, writer);
      PrintField("tourneySettings", tourneySettings_ != null, tourneySettings_, writer);
      PrintField("modifiers", modifiers_, writer);
      PrintField("clanWarBattleSlots", hasClanWarBattleSlots, clanWarBattleSlots_, writer);
      PrintField("customizeItems", customizeItems_ != null, customizeItems_, writer);
    }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public sealed class Summon : pb::GeneratedMessageLite<Summon> {
        private static readonly Summon defaultInstance;
        private readonly int summonerId_;
        private readonly int summonerAbilityId_;
        private readonly Sh.ServerInteraction.BattleObject object_;
        
        private Summon() {
        }
        public Summon(int _summonerId, int _summonerAbilityId, Sh.ServerInteraction.BattleObject _object) {
          summonerId_ = _summonerId;
          summonerAbilityId_ = _summonerAbilityId;
          object_ = _object;
        }
        /// <summary>
        /// Tag 8 is field 1 as a varint, 16 is field 2 as a varint, and 26 is field 3
        /// length-delimited. Fields that never appear stay 0 or null.
        /// </summary>
        public Summon(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                 input.ReadInt32(out summonerId_);
                 break;
              }
              case 16: {
                 input.ReadInt32(out summonerAbilityId_);
                 break;
              }
              case 26: {
                 object_ = input.ReadMessage<Sh.ServerInteraction.BattleObject>(Sh.ServerInteraction.BattleObject.DefaultInstance, extensionRegistry);
                 break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }

        static Summon() {
          // Both ids are 0 and there is no object.
          defaultInstance = new Summon(0, 0, null);
          object.ReferenceEquals(Battle.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new Summon(input, extensionRegistry);
        }
        
        public static Summon DefaultInstance {
          get { return defaultInstance; }
        }

        public override Summon DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        public int SummonerId {
          get { return summonerId_; }
        }

        public int SummonerAbilityId {
          get { return summonerAbilityId_; }
        }

        public Sh.ServerInteraction.BattleObject Object {
          get { return object_; }
        }

        /// <summary>
        /// The ids are written even at 0; object_ is written only when it is non-null, matching
        /// CalcSerializedSize.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          output.WriteInt32(1, summonerId_);
          output.WriteInt32(2, summonerAbilityId_);
          if (object_ != null) {
            output.WriteMessage(3, object_);
          }
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        private int CalcSerializedSize() {
          int size = 0;
          size += pb::CodedOutputStream.ComputeInt32Size(1, summonerId_);
          size += pb::CodedOutputStream.ComputeInt32Size(2, summonerAbilityId_);
          if (object_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(3, object_);
          }
          return size;
        }
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// The ints compare directly and object_ uses a null-aware Equals, so two summons with
        /// equal ids and null objects are equal.
        /// </summary>
        public override bool Equals(object obj) {
          Summon other = obj as Summon;
          if (other == null) {
            return false;
          }
          if (summonerId_ != other.summonerId_) return false;
          if (summonerAbilityId_ != other.summonerAbilityId_) return false;
          if (object_ == null && other.object_ != null || object_ != null && !object_.Equals(other.object_)) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("summonerId", true, summonerId_, writer);
          PrintField("summonerAbilityId", true, summonerAbilityId_, writer);
          // Passed true, so the object is printed even when null.
          PrintField("object", true, object_, writer);
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public sealed class BattleTourneySettings : pb::GeneratedMessageLite<BattleTourneySettings> {
        private static readonly BattleTourneySettings defaultInstance;
        private readonly Sh.Settings.IntRange scores_;
        private readonly int descentDelay_;
        private readonly int descentPeriod_;
        
        private BattleTourneySettings() {
        }
        public BattleTourneySettings(Sh.Settings.IntRange _scores, int _descentDelay, int _descentPeriod) {
          scores_ = _scores;
          descentDelay_ = _descentDelay;
          descentPeriod_ = _descentPeriod;
        }
        /// <summary>
        /// Tag 10 is field 1 length-delimited, 16 is field 2 as a varint, and 24 is field 3 as a
        /// varint.
        /// </summary>
        public BattleTourneySettings(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
                 scores_ = input.ReadMessage<Sh.Settings.IntRange>(Sh.Settings.IntRange.DefaultInstance, extensionRegistry);
                 break;
              }
              case 16: {
                 input.ReadInt32(out descentDelay_);
                 break;
              }
              case 24: {
                 input.ReadInt32(out descentPeriod_);
                 break;
              }
            }
          }
          
          input.CheckLastTagZero();
        }

        static BattleTourneySettings() {
          // Default instance with null scores and both ints 0.
          defaultInstance = new BattleTourneySettings(null, 0, 0);
          object.ReferenceEquals(Battle.Descriptor, null);
        }

        public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
          return new BattleTourneySettings(input, extensionRegistry);
        }
        
        public static BattleTourneySettings DefaultInstance {
          get { return defaultInstance; }
        }

        public override BattleTourneySettings DefaultInstanceForType {
          get { return DefaultInstance; }
        }

        public Sh.Settings.IntRange Scores {
          get { return scores_; }
        }

        public int DescentDelay {
          get { return descentDelay_; }
        }

        public int DescentPeriod {
          get { return descentPeriod_; }
        }

        /// <summary>
        /// Scores is skipped when null. Both ints are always written, matching CalcSerializedSize.
        /// </summary>
        public override void WriteTo(pb::ICodedOutputStream output) {
          CalcSerializedSize();
          if (scores_ != null) {
            output.WriteMessage(1, scores_);
          }
          output.WriteInt32(2, descentDelay_);
          output.WriteInt32(3, descentPeriod_);
        }
        
        public override int SerializedSize {
          get { return CalcSerializedSize(); }
        }
        
        private int CalcSerializedSize() {
          int size = 0;
          if (scores_ != null) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, scores_);
          }
          size += pb::CodedOutputStream.ComputeInt32Size(2, descentDelay_);
          size += pb::CodedOutputStream.ComputeInt32Size(3, descentPeriod_);
          return size;
        }
        public override int GetHashCode() {
          return 0;
        }
        
        /// <summary>
        /// Null-aware comparison of Scores, then direct comparison of both ints.
        /// </summary>
        public override bool Equals(object obj) {
          BattleTourneySettings other = obj as BattleTourneySettings;
          if (other == null) {
            return false;
          }
          if (scores_ == null && other.scores_ != null || scores_ != null && !scores_.Equals(other.scores_)) return false;
          if (descentDelay_ != other.descentDelay_) return false;
          if (descentPeriod_ != other.descentPeriod_) return false;
          return true;
        }
        
        public override void PrintTo(global::System.Text.StringBuilder writer) {
          // Passed true, so scores is printed even when null.
          PrintField("scores", true, scores_, writer);
          PrintField("descentDelay", true, descentDelay_, writer);
          PrintField("descentPeriod", true, descentPeriod_, writer);
        }
      }
      
    }
    #endregion
    
  }

  #endregion
  
}

#pragma warning restore 1591, 0612, 3021
