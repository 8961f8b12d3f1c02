/*
 * Defines immutable protocol-buffer messages for battle commands: a custom-battle request that
 * holds attacker and defender unit lists plus battle options, a nested unit message, and a revenge
 * request carrying two integers. Each message is built either from constructor arguments, where a
 * null nullable argument means the field is absent, or by reading tagged fields from a coded input
 * stream. Serialization pairs WriteTo, which emits present fields in field-number order, with
 * SerializedSize, which has to count the same fields under the same conditions.
 * StartCustomBattleRequest parses its unit lists through CustomBattleUnit's default instance and
 * stream constructor, and passes them to the stream's message-array calls when writing.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;

namespace Sh.ServerInteraction {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class StartCustomBattleRequest : pb::GeneratedMessageLite<StartCustomBattleRequest> {
  #region Nested types
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Types {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class CustomBattleUnit : pb::GeneratedMessageLite<CustomBattleUnit> {
      private readonly global::Sh.Settings.MobLevel mob_;
      /// <summary>
      /// False means UnitId was not supplied; UnitId then reads 0, the same as an explicit 0, so
      /// callers have to check this flag.
      /// </summary>
      private readonly bool hasUnitId;
      private readonly int unitId_;
      /// <summary>
      /// Has no has-flag; null is the only absent state, and WriteTo and CalcSerializedSize both
      /// test for it.
      /// </summary>
      private readonly string unitName_;
      /// <summary>
      /// Wraps the constructor's list, or is the shared empty collection from the cache, so Count
      /// is always safe to read.
      /// </summary>
      private readonly sco::ReadOnlyCollection<int> equipmentIds_;
      private readonly sco::ReadOnlyCollection<global::Sh.Settings.AbilityRef> abilities_;
      private readonly sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> stats_;
      private readonly bool hasWaveNum;
      private readonly int waveNum_;
      /// <summary>
      /// A null nullable argument leaves the matching has-flag false and the value at 0. A null
      /// list is swapped for the cached empty collection.
      /// </summary>
      public CustomBattleUnit(global::Sh.Settings.MobLevel _mob, int? _unitId, string _unitName, global::System.Collections.Generic.IList<int> _equipmentIds, global::System.Collections.Generic.IList<global::Sh.Settings.AbilityRef> _abilities, global::System.Collections.Generic.IList<global::Sh.Settings.UnitStatValue> _stats, int? _waveNum) {
        mob_ = _mob;
        if (_unitId != null) {
          unitId_ = (int) _unitId;
          hasUnitId = true;
        }
        unitName_ = _unitName;
        // ReadOnlyCollection wraps the caller's list and does not copy it, so changes the caller
        // later makes to that list show through this message.
        equipmentIds_ = _equipmentIds != null ? new sco::ReadOnlyCollection<int>(_equipmentIds) : pb::ReadOnlyCollectionsCache.Get<int>();
        abilities_ = _abilities != null ? new sco::ReadOnlyCollection<global::Sh.Settings.AbilityRef>(_abilities) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityRef>();
        stats_ = _stats != null ? new sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_stats) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
        if (_waveNum != null) {
          waveNum_ = (int) _waveNum;
          hasWaveNum = true;
        }
      }
      /// <summary>
      /// Reads tagged fields until ReadTag reports the end of input. Fields that never appear keep
      /// their defaults: has-flags false, mob and name null, lists null until the fix-up after the
      /// loop.
      /// </summary>
      public CustomBattleUnit(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        uint tag;
        while (input.ReadTag(out tag)) {
          switch(tag) {
            // Tag 0 cannot be a valid field key, so the stream is rejected instead of being
            // skipped.
            case 0: {
              throw pb::InvalidProtocolBufferException.InvalidTag();
            }
            default: {
              // An end-group tag ends this message when it is parsed as a group, so the
              // constructor returns early. The loop condition cannot be relied on to stop at that
              // point.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                input.CheckLastTagZero();
                return;
              }
              // Any field number not handled below goes to ParseUnknownField, so newer senders do
              // not break parsing. The continue only skips the rest of the switch; the loop goes
              // on.
              ParseUnknownField(input, extensionRegistry, tag);
              continue;
            }
            // Tags here are field number times 8 plus the wire type. For example, 10 is field 1
            // with wire type 2 (length-delimited message), 16 is field 2 as a varint, and 56 is
            // field 7 as a varint.
            case 10: {
              mob_ = input.ReadMessage<global::Sh.Settings.MobLevel>(global::Sh.Settings.MobLevel.DefaultInstance, extensionRegistry);
              break;
            }
            case 16: {
              // The read's boolean result becomes the has-flag, so UnitId counts as present only
              // when a value was actually read.
              hasUnitId = input.ReadInt32(out unitId_);
              break;
            }
            case 26: {
              input.ReadString(out unitName_);
              break;
            }
            // Field 4 can arrive as separate varints (tag 32 = 4*8+0) or as one length-delimited
            // block (tag 34 = 4*8+2). Both tags reach the same read, and the tag is passed along
            // with it.
            case 32:
            case 34: {
              equipmentIds_ = input.ReadInt32Array(tag);
              break;
            }
            case 42: {
              abilities_ = input.ReadMessageArray<global::Sh.Settings.AbilityRef>(tag, global::Sh.Settings.AbilityRef.DefaultInstance, extensionRegistry);
              break;
            }
            case 50: {
              stats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
              break;
            }
            case 56: {
              hasWaveNum = input.ReadInt32(out waveNum_);
              break;
            }
          }
        }
        // Repeated fields absent from the stream are still null here. They are replaced with
        // cached empty collections so the NullOrEmpty properties, Equals and CalcSerializedSize
        // can read Count without null checks.
        if (equipmentIds_ == null) {
          equipmentIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
        }
        if (abilities_ == null) {
          abilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityRef>();
        }
        if (stats_ == null) {
          stats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
        }
        input.CheckLastTagZero();
      }
      
      /// <summary>
      /// Passing 0 rather than null for unitId and waveNum sets hasUnitId and hasWaveNum to true,
      /// so the default instance reports both fields as present, with value 0.
      /// </summary>
      private static readonly CustomBattleUnit defaultInstance = new CustomBattleUnit(
        default(global::Sh.Settings.MobLevel),
        0,
        default(string),
        default(global::System.Collections.Generic.IList<int>),
        default(global::System.Collections.Generic.IList<global::Sh.Settings.AbilityRef>),
        default(global::System.Collections.Generic.IList<global::Sh.Settings.UnitStatValue>),
        0);
      
      /// <summary>
      /// Reading BattleRequests.Descriptor forces that class's static initialization before this
      /// type is used; the comparison result is thrown away.
      /// </summary>
      static CustomBattleUnit() {
        object.ReferenceEquals(global::Sh.ServerInteraction.BattleRequests.Descriptor, null);
      }
      
      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new CustomBattleUnit(input, extensionRegistry);
      }
      
      public static CustomBattleUnit DefaultInstance {
        get { return defaultInstance; }
      }
      
      public override CustomBattleUnit DefaultInstanceForType {
        get { return DefaultInstance; }
      }
      
      /// <summary>
      /// Presence of the mob comes from a null test, not from a flag, unlike the scalar fields.
      /// </summary>
      public bool HasMob {
        get { return !(mob_ == null); }
      }
      public global::Sh.Settings.MobLevel Mob {
        get { return mob_; }
      }
      
      public bool HasUnitId {
        get { return hasUnitId; }
      }
      public int UnitId {
        get { return unitId_; }
      }
      
      public string UnitName {
        get { return unitName_; }
      }
      
      public bool EquipmentIdsNullOrEmpty { get { return equipmentIds_.Count == 0; } }
      public sco::ReadOnlyCollection<int> EquipmentIdsList {
        get { return equipmentIds_; }
      }
      
      public bool AbilitiesNullOrEmpty { get { return abilities_.Count == 0; } }
      public sco::ReadOnlyCollection<global::Sh.Settings.AbilityRef> AbilitiesList {
        get { return abilities_; }
      }
      
      public bool StatsNullOrEmpty { get { return stats_.Count == 0; } }
      public sco::ReadOnlyCollection<global::Sh.Settings.UnitStatValue> StatsList {
        get { return stats_; }
      }
      
      public bool HasWaveNum {
        get { return hasWaveNum; }
      }
      public int WaveNum {
        get { return waveNum_; }
      }
      
      /// <summary>
      /// A constant hash holds for every pair of messages that Equals reports as equal.
      /// </summary>
      public override int GetHashCode() {
        return 0;
      }
      
      /// <summary>
      /// Compares field by field and returns false at the first mismatch. Optional scalars match
      /// only when both sides have the same presence and, if present, the same value. Lists match
      /// when they are the same instance or have the same count and equal elements in order.
      /// </summary>
      public override bool Equals(object obj) {
        CustomBattleUnit other = obj as CustomBattleUnit;
        if (other == null) return false;
        // This parses as (!HasMob) == other.HasMob, which is true exactly when the two presence
        // values differ.
        if (!HasMob == other.HasMob || (HasMob && !mob_.Equals(other.mob_)))
          return false;
        if (hasUnitId != other.hasUnitId || (hasUnitId && !unitId_.Equals(other.unitId_)))
          return false;
        // The string != operator compares contents, so two names with equal text match, and two
        // null names match each other.
        if (unitName_ != other.unitName_)
          return false;
        // The reference check skips the loop when both sides share one collection, for example the
        // cached empty one.
        if (equipmentIds_ != other.equipmentIds_) {
          if (equipmentIds_.Count != other.equipmentIds_.Count) {
            return false;
          }
          for (int ix = 0; ix < equipmentIds_.Count; ix++) {
            if (!(equipmentIds_[ix] == other.equipmentIds_[ix])) {
              return false;
            }
          }
        }
        if (abilities_ != other.abilities_) {
          if (abilities_.Count != other.abilities_.Count) {
            return false;
          }
          for (int ix = 0; ix < abilities_.Count; ix++) {
            if (!abilities_[ix].Equals(other.abilities_[ix])) {
              return false;
            }
          }
        }
        if (stats_ != other.stats_) {
          if (stats_.Count != other.stats_.Count) {
            return false;
          }
          for (int ix = 0; ix < stats_.Count; ix++) {
            if (!stats_[ix].Equals(other.stats_[ix])) {
              return false;
            }
          }
        }
        if (hasWaveNum != other.hasWaveNum || (hasWaveNum && !waveNum_.Equals(other.waveNum_)))
          return false;
        return true;
      }
      
      /// <summary>
      /// unitName is always passed as present, even when it is null.
      /// </summary>
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("mob", HasMob, mob_, writer);
        PrintField("unitId", hasUnitId, unitId_, writer);
        PrintField("unitName", true, unitName_, writer);
        PrintField<int>("equipmentIds", equipmentIds_, writer);
        PrintField<global::Sh.Settings.AbilityRef>("abilities", abilities_, writer);
        PrintField<global::Sh.Settings.UnitStatValue>("stats", stats_, writer);
        PrintField("waveNum", hasWaveNum, waveNum_, writer);
      }
      /// <summary>
      /// Writes fields in ascending field-number order. Lists are written only when they hold at
      /// least one element, so an empty list and an absent list produce the same bytes.
      /// </summary>
      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        if (mob_ != null) {
          output.WriteMessage(1, mob_);
        }
        if (hasUnitId) {
          output.WriteInt32(2, unitId_);
        }
        // unitName is written whenever it is non-null, with no has-flag guard.
        // CalcSerializedSize counts it the same way, so size and output stay in step.
        if (unitName_ != null) {
          output.WriteString(3, unitName_);
        }
        // The null test never fails after construction, but the Count test keeps empty lists off
        // the wire.
        if (equipmentIds_ != null && equipmentIds_.Count > 0) {
          output.WriteInt32Array(4, equipmentIds_);
        }
        if (abilities_ != null && abilities_.Count > 0) {
          output.WriteMessageArray(5, abilities_);
        }
        if (stats_ != null && stats_.Count > 0) {
          output.WriteMessageArray(6, stats_);
        }
        if (hasWaveNum) {
          output.WriteInt32(7, waveNum_);
        }
      }
      
      public override int SerializedSize {
        get { return CalcSerializedSize(); }
      }
      
      /// <summary>
      /// Must add up exactly the bytes WriteTo emits. Each guard here matches a guard in WriteTo,
      /// and for lists an empty collection contributes 0 either way.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        if (mob_ != null) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, mob_);
        }
        if (hasUnitId) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, unitId_);
        }
        // Counted whenever non-null, matching WriteTo, which writes field 3 under the same condition.
        if (unitName_ != null) {
          size += pb::CodedOutputStream.ComputeStringSize(3, unitName_);
        }
        {
          // Each equipment id costs its varint body plus a one-byte tag, because tag 32 fits in
          // one byte. For ids [5, 300]: bodies are 1 + 2 = 3 bytes, plus Count 2 for the tags,
          // giving 5.
          int dataSize = 0;
          foreach (int element in EquipmentIdsList) {
            dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          size += equipmentIds_.Count;
        }
        // ComputeMessageSize covers each element's tag, length prefix and body, so no separate tag
        // count is added here.
        if (abilities_ != null) {
          foreach (global::Sh.Settings.AbilityRef element in AbilitiesList) {
            size += pb::CodedOutputStream.ComputeMessageSize(5, element);
          }
        }
        if (stats_ != null) {
          foreach (global::Sh.Settings.UnitStatValue element in StatsList) {
            size += pb::CodedOutputStream.ComputeMessageSize(6, element);
          }
        }
        if (hasWaveNum) {
          size += pb::CodedOutputStream.ComputeInt32Size(7, waveNum_);
        }
        return size;
      }
    }
  }
  #endregion
  
  /// <summary>
  /// attackers_ is never null after construction, so Count is safe to read here.
  /// </summary>
  public bool AttackersNullOrEmpty { get { return attackers_.Count == 0; } }
  private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit> attackers_;
  public sco::ReadOnlyCollection<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit> AttackersList {
    get { return attackers_; }
  }
  
  public bool DefendersNullOrEmpty { get { return defenders_.Count == 0; } }
  private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit> defenders_;
  public sco::ReadOnlyCollection<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit> DefendersList {
    get { return defenders_; }
  }
  
  /// <summary>
  /// Field number under which this request travels inside a BaseRequest, matching the type
  /// arguments of the Cmd extension declared next.
  /// </summary>
  public const int CmdFieldNumber = 405;
  public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.StartCustomBattleRequest> Cmd;
  private readonly bool hasAddSpells;
  private readonly bool addSpells_;
  private readonly bool hasAddDefenceObjects;
  private readonly bool addDefenceObjects_;
  private readonly bool hasBattleType;
  private readonly global::Sh.Settings.BattleType battleType_;
  private readonly sco::ReadOnlyCollection<int> modifiers_;
  private readonly bool hasRandomSeed;
  private readonly int randomSeed_;
  /// <summary>
  /// Same convention as the unit constructor: null nullable arguments leave the fields absent, and
  /// null lists become the shared cached empty collection.
  /// </summary>
  public StartCustomBattleRequest(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit> _attackers, global::System.Collections.Generic.IList<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit> _defenders, bool? _addSpells, bool? _addDefenceObjects, global::Sh.Settings.BattleType? _battleType, global::System.Collections.Generic.IList<int> _modifiers, int? _randomSeed) {
    attackers_ = _attackers != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>(_attackers) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>();
    defenders_ = _defenders != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>(_defenders) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>();
    if (_addSpells != null) {
      addSpells_ = (bool) _addSpells;
      hasAddSpells = true;
    }
    if (_addDefenceObjects != null) {
      addDefenceObjects_ = (bool) _addDefenceObjects;
      hasAddDefenceObjects = true;
    }
    if (_battleType != null) {
      battleType_ = (global::Sh.Settings.BattleType) _battleType;
      hasBattleType = true;
    }
    modifiers_ = _modifiers != null ? new sco::ReadOnlyCollection<int>(_modifiers) : pb::ReadOnlyCollectionsCache.Get<int>();
    if (_randomSeed != null) {
      randomSeed_ = (int) _randomSeed;
      hasRandomSeed = true;
    }
  }
  /// <summary>
  /// Same parse loop as CustomBattleUnit. Tags 10 and 18 are fields 1 and 2 as length-delimited
  /// unit messages, 24 and 32 are boolean varints, 40 is the enum, 48 and 50 are field 6 in its two
  /// encodings, and 56 is the seed.
  /// </summary>
  public StartCustomBattleRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          continue;
        }
        case 10: {
          // Each unit is parsed through CustomBattleUnit's stream constructor, reached through its
          // default instance's Create.
          attackers_ = input.ReadMessageArray<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>(tag, global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit.DefaultInstance, extensionRegistry);
          break;
        }
        case 18: {
          defenders_ = input.ReadMessageArray<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>(tag, global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit.DefaultInstance, extensionRegistry);
          break;
        }
        case 24: {
          hasAddSpells = input.ReadBool(out addSpells_);
          break;
        }
        case 32: {
          hasAddDefenceObjects = input.ReadBool(out addDefenceObjects_);
          break;
        }
        case 40: {
          // hasBattleType becomes true only when ReadEnum reports success; otherwise the flag
          // keeps its previous value.
          if (input.ReadEnum<global::Sh.Settings.BattleType>(ref battleType_)) {
            hasBattleType = true;
          }
          break;
        }
        // Modifiers, like equipment ids, are accepted both as separate varints (48) and as a
        // length-delimited block (50).
        case 48:
        case 50: {
          modifiers_ = input.ReadInt32Array(tag);
          break;
        }
        case 56: {
          hasRandomSeed = input.ReadInt32(out randomSeed_);
          break;
        }
      }
    }
    // Turns lists that were absent from the stream into cached empty collections, so later Count
    // reads cannot hit null.
    if (attackers_ == null) {
      attackers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>();
    }
    if (defenders_ == null) {
      defenders_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>();
    }
    if (modifiers_ == null) {
      modifiers_ = pb::ReadOnlyCollectionsCache.Get<int>();
    }
    input.CheckLastTagZero();
  }
  
  /// <summary>
  /// Because false, UNKNOWN_BATTLE_TYPE and 0 are non-null values, the default instance has
  /// hasAddSpells, hasAddDefenceObjects, hasBattleType and hasRandomSeed set, and WriteTo emits
  /// those four fields.
  /// </summary>
  private static readonly StartCustomBattleRequest defaultInstance = new StartCustomBattleRequest(
    default(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>),
    default(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>),
    false,
    false,
    global::Sh.Settings.BattleType.UNKNOWN_BATTLE_TYPE,
    default(global::System.Collections.Generic.IList<int>),
    0);
  
  static StartCustomBattleRequest() {
    object.ReferenceEquals(global::Sh.ServerInteraction.BattleRequests.Descriptor, null);
  }
  
  public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return new StartCustomBattleRequest(input, extensionRegistry);
  }
  
  public static StartCustomBattleRequest DefaultInstance {
    get { return defaultInstance; }
  }
  
  public override StartCustomBattleRequest DefaultInstanceForType {
    get { return DefaultInstance; }
  }
  
  public bool HasAddSpells {
    get { return hasAddSpells; }
  }
  public bool AddSpells {
    get { return addSpells_; }
  }
  
  public bool HasAddDefenceObjects {
    get { return hasAddDefenceObjects; }
  }
  public bool AddDefenceObjects {
    get { return addDefenceObjects_; }
  }
  
  public bool HasBattleType {
    get { return hasBattleType; }
  }
  public global::Sh.Settings.BattleType BattleType {
    get { return battleType_; }
  }
  
  public bool ModifiersNullOrEmpty { get { return modifiers_.Count == 0; } }
  public sco::ReadOnlyCollection<int> ModifiersList {
    get { return modifiers_; }
  }
  
  public bool HasRandomSeed {
    get { return hasRandomSeed; }
  }
  public int RandomSeed {
    get { return randomSeed_; }
  }
  
  public override int GetHashCode() {
    return 0;
  }
  
  /// <summary>
  /// The unit lists are compared element by element through CustomBattleUnit.Equals. The remaining
  /// fields use the same presence-then-value rule as the unit message.
  /// </summary>
  public override bool Equals(object obj) {
    StartCustomBattleRequest other = obj as StartCustomBattleRequest;
    if (other == null) return false;
    if (attackers_ != other.attackers_) {
      if (attackers_.Count != other.attackers_.Count) {
        return false;
      }
      for (int ix = 0; ix < attackers_.Count; ix++) {
        if (!attackers_[ix].Equals(other.attackers_[ix])) {
          return false;
        }
      }
    }
    if (defenders_ != other.defenders_) {
      if (defenders_.Count != other.defenders_.Count) {
        return false;
      }
      for (int ix = 0; ix < defenders_.Count; ix++) {
        if (!defenders_[ix].Equals(other.defenders_[ix])) {
          return false;
        }
      }
    }
    if (hasAddSpells != other.hasAddSpells || (hasAddSpells && !addSpells_.Equals(other.addSpells_)))
      return false;
    if (hasAddDefenceObjects != other.hasAddDefenceObjects || (hasAddDefenceObjects && !addDefenceObjects_.Equals(other.addDefenceObjects_)))
      return false;
    if (hasBattleType != other.hasBattleType || (hasBattleType && !battleType_.Equals(other.battleType_)))
      return false;
    if (modifiers_ != other.modifiers_) {
      if (modifiers_.Count != other.modifiers_.Count) {
        return false;
      }
      for (int ix = 0; ix < modifiers_.Count; ix++) {
        if (!(modifiers_[ix] == other.modifiers_[ix])) {
          return false;
        }
      }
    }
    if (hasRandomSeed != other.hasRandomSeed || (hasRandomSeed && !randomSeed_.Equals(other.randomSeed_)))
      return false;
    return true;
  }
  
  public override void PrintTo(global::System.Text.StringBuilder writer) {
    PrintField<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>("attackers", attackers_, writer);
    PrintField<global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit>("defenders", defenders_, writer);
    PrintField("addSpells", hasAddSpells, addSpells_, writer);
    PrintField("addDefenceObjects", hasAddDefenceObjects, addDefenceObjects_, writer);
    PrintField("battleType", hasBattleType, battleType_, writer);
    PrintField<int>("modifiers", modifiers_, writer);
    PrintField("randomSeed", hasRandomSeed, randomSeed_, writer);
  }
  /// <summary>
  /// Writes in field-number order 1 to 7. Both unit lists and the modifier list are skipped when
  /// empty, and the optional scalars are skipped when their has-flag is false.
  /// </summary>
  public override void WriteTo(pb::ICodedOutputStream output) {
    CalcSerializedSize();
    if (attackers_ != null && attackers_.Count > 0) {
      output.WriteMessageArray(1, attackers_);
    }
    if (defenders_ != null && defenders_.Count > 0) {
      output.WriteMessageArray(2, defenders_);
    }
    if (hasAddSpells) {
      output.WriteBool(3, addSpells_);
    }
    if (hasAddDefenceObjects) {
      output.WriteBool(4, addDefenceObjects_);
    }
    if (hasBattleType) {
      // Passes the enum both as its integer value and as the typed value to the stream's enum
      // write.
      output.WriteEnum(5, (int) battleType_, battleType_);
    }
    if (modifiers_ != null && modifiers_.Count > 0) {
      output.WriteInt32Array(6, modifiers_);
    }
    if (hasRandomSeed) {
      output.WriteInt32(7, randomSeed_);
    }
  }
  
  public override int SerializedSize {
    get { return CalcSerializedSize(); }
  }
  
  /// <summary>
  /// Counts the same fields under the same conditions as WriteTo. The unit-list loops add nothing
  /// for empty lists, which matches WriteTo skipping them.
  /// </summary>
  private int CalcSerializedSize() {
    int size = 0;
    if (attackers_ != null) {
      foreach (global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit element in AttackersList) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, element);
      }
    }
    if (defenders_ != null) {
      foreach (global::Sh.ServerInteraction.StartCustomBattleRequest.Types.CustomBattleUnit element in DefendersList) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, element);
      }
    }
    if (hasAddSpells) {
      size += pb::CodedOutputStream.ComputeBoolSize(3, addSpells_);
    }
    if (hasAddDefenceObjects) {
      size += pb::CodedOutputStream.ComputeBoolSize(4, addDefenceObjects_);
    }
    if (hasBattleType) {
      size += pb::CodedOutputStream.ComputeEnumSize(5, (int) BattleType);
    }
    {
      // Each modifier costs its varint body plus a one-byte tag, because tag 48 fits in one byte.
      // For modifiers [1, 2, 3]: bodies 3 bytes plus 3 tag bytes, giving 6.
      int dataSize = 0;
      foreach (int element in ModifiersList) {
        dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
      }
      size += dataSize;
      size += modifiers_.Count;
    }
    if (hasRandomSeed) {
      size += pb::CodedOutputStream.ComputeInt32Size(7, randomSeed_);
    }
    return size;
  }
}

#endregion
#region ProtoBuf
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class RevengeBattleRequest : pb::GeneratedMessageLite<RevengeBattleRequest> {
  private RevengeBattleRequest() {
    attacker_ = 0;
    battleTime_ = 0;
  }
  private readonly int attacker_;
  private readonly int battleTime_;
  /// <summary>
  /// Both values are stored as given; 0 is a normal value here and is still serialized.
  /// </summary>
  public RevengeBattleRequest(int _attacker, int _battleTime) {
    attacker_ = _attacker;
    battleTime_ = _battleTime;
  }
  /// <summary>
  /// Tag 8 is field 1 and tag 16 is field 2, both varints. If a field repeats in the stream, the
  /// later value overwrites the earlier one, and unknown fields are skipped through
  /// ParseUnknownField.
  /// </summary>
  public RevengeBattleRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          continue;
        }
        case 8: {
          input.ReadInt32(out attacker_);
          break;
        }
        case 16: {
          input.ReadInt32(out battleTime_);
          break;
        }
      }
    }
    
    input.CheckLastTagZero();
  }
  
  /// <summary>
  /// Both fields are 0; since nothing is optional, this default instance still serializes both
  /// fields.
  /// </summary>
  private static readonly RevengeBattleRequest defaultInstance = new RevengeBattleRequest(
    0,
    0);
  
  static RevengeBattleRequest() {
    object.ReferenceEquals(global::Sh.ServerInteraction.BattleRequests.Descriptor, null);
  }
  
  public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return new RevengeBattleRequest(input, extensionRegistry);
  }
  
  public static RevengeBattleRequest DefaultInstance {
    get { return defaultInstance; }
  }
  
  public override RevengeBattleRequest DefaultInstanceForType {
    get { return DefaultInstance; }
  }
  
  public const int CmdFieldNumber = 406;
  public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.RevengeBattleRequest> Cmd;
  public int Attacker {
    get { return attacker_; }
  }
  
  public int BattleTime {
    get { return battleTime_; }
  }
  
  public override int GetHashCode() {
    return 0;
  }
  
  /// <summary>
  /// Compares the two integers directly, since neither field has a presence state.
  /// </summary>
  public override bool Equals(object obj) {
    RevengeBattleRequest other = obj as RevengeBattleRequest;
    if (other == null) return false;
    if (!attacker_.Equals(other.attacker_))
      return false;
    if (!battleTime_.Equals(other.battleTime_))
      return false;
    return true;
  }
  
  public override void PrintTo(global::System.Text.StringBuilder writer) {
    PrintField("attacker", true, attacker_, writer);
    PrintField("battleTime", true, battleTime_, writer);
  }
  /// <summary>
  /// Writes both fields unconditionally, in field-number order.
  /// </summary>
  public override void WriteTo(pb::ICodedOutputStream output) {
    CalcSerializedSize();
    output.WriteInt32(1, attacker_);
    output.WriteInt32(2, battleTime_);
  }
  
  public override int SerializedSize {
    get { return CalcSerializedSize(); }
  }
  
  /// <summary>
  /// Each field costs one tag byte plus its varint. For attacker 5 and battleTime 300 the size is 2
  /// + 3 = 5 bytes. A negative int32 is encoded as a 10-byte varint, so its field takes 11 bytes.
  /// </summary>
  private int CalcSerializedSize() {
    int size = 0;
    size += pb::CodedOutputStream.ComputeInt32Size(1, attacker_);
    size += pb::CodedOutputStream.ComputeInt32Size(2, battleTime_);
    return size;
  }
}

#endregion
}
