/*
 * Holds one festival point as an immutable protocol buffer message: a point id, four repeated
 * fields (rewards, generated enemies, mob ids, units), an optional opponent and an optional
 * enemies-initialized flag. Instances come from the field-by-field constructor or from the stream
 * constructor. The stream constructor reads tags until the input ends, then replaces any list
 * still unset with an empty read-only collection. WriteTo, CalcSerializedSize, Equals and PrintTo
 * all walk the fields in order one to seven. They treat empty lists and a null opponent as absent,
 * while the flag follows its own has-bit.
 */
using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class FestivalPoint : pb::GeneratedMessageLite<FestivalPoint> {
    /// <summary>
    /// The default passes false rather than null for enemiesInitialized, so DefaultInstance reports
    /// HasEnemiesInitialized as true with EnemiesInitialized false; its lists are the empty cached
    /// collections and its opponent is null.
    /// </summary>
    private static readonly FestivalPoint defaultInstance = new FestivalPoint(0, null, null, null, null, null, false);
    
    static FestivalPoint() {
      // Reading TravelMap.Descriptor makes TravelMap's static initializer run before this type is
      // used; the comparison result itself is discarded.
      object.ReferenceEquals(global::Sh.ServerInteraction.TravelMap.Descriptor, null);
    }
    
    /// <summary>
    /// Sets every list to the shared empty read-only collection so the count-based getters do not
    /// meet null; scalars keep their defaults and the has-bit stays false.
    /// </summary>
    private FestivalPoint() {
      rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      generatedEnemies_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
      mobIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
    }
    
    public FestivalPoint(
        int _pointId, 
        scg::IList<global::Sh.Settings.Reward> _rewards, 
        scg::IList<global::Sh.ServerInteraction.BattleObject> _generatedEnemies, 
        scg::IList<int> _mobIds, 
        scg::IList<global::Sh.ServerInteraction.UnitEntry> _units, 
        global::Sh.ServerInteraction.CharacterWithClanInfo _opponent, 
        bool? _enemiesInitialized) {
      pointId_ = _pointId;
      // A non-null list is wrapped, not copied, so later changes the caller makes to it show
      // through RewardsList; a null list becomes the empty cached collection. The next three lines
      // follow the same rule.
      rewards_ = _rewards == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>() : new sco::ReadOnlyCollection<global::Sh.Settings.Reward>(_rewards);
      generatedEnemies_ = _generatedEnemies == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject>(_generatedEnemies);
      mobIds_ = _mobIds == null ? pb::ReadOnlyCollectionsCache.Get<int>() : new sco::ReadOnlyCollection<int>(_mobIds);
      units_ = _units == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>() : new sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry>(_units);
      opponent_ = _opponent;
      // Only a supplied value sets the has-bit; null leaves both enemiesInitialized_ and
      // hasEnemiesInitialized false, which WriteTo, Equals and PrintTo read as an absent field.
      if (_enemiesInitialized != null) {
        enemiesInitialized_ = _enemiesInitialized.Value;
        hasEnemiesInitialized = true;
      }
    }
    /// <summary>
    /// Each tag packs field number and wire type as number * 8 + type, so 8 is field 1 as a varint
    /// and 18 is field 2 length-delimited. Unknown tags go to ParseUnknownField, an end-group tag
    /// ends parsing early and tag 0 is rejected.
    /// </summary>
    public FestivalPoint(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          default:
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 8: {
            input.ReadInt32(out pointId_);
            break;
          }
          case 18: {
            rewards_ = input.ReadMessageArray(tag, global::Sh.Settings.Reward.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            generatedEnemies_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.BattleObject.DefaultInstance, extensionRegistry);
            break;
          }
          case 32:
          // Field 4 is accepted in both forms: 32 is one varint per tag (4 * 8 + 0) and 34 is a
          // packed, length-delimited run (4 * 8 + 2).
          case 34: {
            mobIds_ = input.ReadInt32Array(tag);
            break;
          }
          case 42: {
            units_ = input.ReadMessageArray(tag, global::Sh.ServerInteraction.UnitEntry.DefaultInstance, extensionRegistry);
            break;
          }
          case 50: {
            opponent_ = input.ReadMessage<global::Sh.ServerInteraction.CharacterWithClanInfo>(global::Sh.ServerInteraction.CharacterWithClanInfo.DefaultInstance, extensionRegistry);
            break;
          }
          case 56: {
            // ReadBool's return value becomes the has-bit, so the flag counts as present only when
            // a value was actually read.
            hasEnemiesInitialized = input.ReadBool(out enemiesInitialized_);
            break;
          }
        }
      }
      
      // After a normal end of input, any repeated field that never appeared becomes the empty
      // cached collection; the NullOrEmpty getters read Count directly and depend on this.
      if (rewards_ == null) {
        rewards_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Reward>();
      }
      if (generatedEnemies_ == null) {
        generatedEnemies_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BattleObject>();
      }
      if (mobIds_ == null) {
        mobIds_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      if (units_ == null) {
        units_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.UnitEntry>();
      }
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new FestivalPoint(input, extensionRegistry);
    }
    
    public static FestivalPoint DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override FestivalPoint DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int pointId_;
    public int PointId {
      get { return pointId_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Reward> rewards_;
    /// <summary>
    /// Only Count is checked; the constructors' fallbacks to empty collections are what keep this
    /// from reading a null field.
    /// </summary>
    public bool RewardsNullOrEmpty {
      get { return rewards_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Reward> RewardsList {
      get { return rewards_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject> generatedEnemies_;
    public bool GeneratedEnemiesNullOrEmpty {
      get { return generatedEnemies_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.BattleObject> GeneratedEnemiesList {
      get { return generatedEnemies_; }
    }
    
    private readonly sco::ReadOnlyCollection<int> mobIds_;
    public bool MobIdsNullOrEmpty {
      get { return mobIds_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> MobIdsList {
      get { return mobIds_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> units_;
    public bool UnitsNullOrEmpty {
      get { return units_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.UnitEntry> UnitsList {
      get { return units_; }
    }
    
    private readonly global::Sh.ServerInteraction.CharacterWithClanInfo opponent_;
    public bool HasOpponent {
      get { return opponent_ != null; }
    }
    public global::Sh.ServerInteraction.CharacterWithClanInfo Opponent {
      get { return opponent_; }
    }
    
    private readonly bool hasEnemiesInitialized;
    private readonly bool enemiesInitialized_;
    public bool HasEnemiesInitialized {
      get { return hasEnemiesInitialized; }
    }
    public bool EnemiesInitialized {
      get { return enemiesInitialized_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // pointId is written on every call, even when it is 0, while lists go out only when
      // non-empty and the opponent only when non-null.
      output.WriteInt32(1, pointId_);
      if ((rewards_ != null) && (rewards_.Count > 0)) {
        output.WriteMessageArray(2, rewards_);
      }
      if ((generatedEnemies_ != null) && (generatedEnemies_.Count > 0)) {
        output.WriteMessageArray(3, generatedEnemies_);
      }
      if ((mobIds_ != null) && (mobIds_.Count > 0)) {
        output.WriteInt32Array(4, mobIds_);
      }
      if ((units_ != null) && (units_.Count > 0)) {
        output.WriteMessageArray(5, units_);
      }
      if (opponent_ != null) {
        output.WriteMessage(6, Opponent);
      }
      // The bool is written only when its has-bit is set, so a stored false without the flag
      // leaves field 7 out of the output.
      if (hasEnemiesInitialized) {
        output.WriteBool(7, enemiesInitialized_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Sums each field's encoded size in the order WriteTo emits them; each Compute...Size call
    /// includes the field's tag bytes, but the mob ids block adds its tag bytes separately.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, pointId_);
      if (rewards_ != null) {
        foreach (global::Sh.Settings.Reward element in rewards_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (generatedEnemies_ != null) {
        foreach (global::Sh.ServerInteraction.BattleObject element in generatedEnemies_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      {
        int dataSize = 0;
        foreach (int element in MobIdsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one tag byte per element, since tag 32 fits in a single varint byte: for mob ids
        // [1, 300] the data is 1 + 2 bytes and the tags add 2, giving 5.
        size += mobIds_.Count;
      }
      if (units_ != null) {
        foreach (global::Sh.ServerInteraction.UnitEntry element in units_) {
          size += pb::CodedOutputStream.ComputeMessageSize(5, element);
        }
      }
      if (opponent_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(6, Opponent);
      }
      if (hasEnemiesInitialized) {
        size += pb::CodedOutputStream.ComputeBoolSize(7, enemiesInitialized_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      FestivalPoint other = obj as FestivalPoint;
      if (other == null) {
        return false;
      }
      if (pointId_ != other.pointId_) return false;
      // Reference-equal lists skip the element loop; otherwise the lengths must match and each
      // element is compared in order with its own Equals.
      if (rewards_ != other.rewards_) {
        if (rewards_.Count != other.rewards_.Count) {
          return false;
        }
        for (int ix=0; ix < rewards_.Count; ix++) {
          if (!rewards_[ix].Equals(other.rewards_[ix])) {
            return false;
          }
        }
      }
      if (generatedEnemies_ != other.generatedEnemies_) {
        if (generatedEnemies_.Count != other.generatedEnemies_.Count) {
          return false;
        }
        for (int ix=0; ix < generatedEnemies_.Count; ix++) {
          if (!generatedEnemies_[ix].Equals(other.generatedEnemies_[ix])) {
            return false;
          }
        }
      }
      if (mobIds_ != other.mobIds_) {
        if (mobIds_.Count != other.mobIds_.Count) {
          return false;
        }
        for (int ix=0; ix < mobIds_.Count; ix++) {
          if (mobIds_[ix] != other.mobIds_[ix]) {
            return false;
          }
        }
      }
      if (units_ != other.units_) {
        if (units_.Count != other.units_.Count) {
          return false;
        }
        for (int ix=0; ix < units_.Count; ix++) {
          if (!units_[ix].Equals(other.units_[ix])) {
            return false;
          }
        }
      }
      // Two null opponents count as equal; a null opponent against a non-null one does not.
      if (opponent_ == null ? other.opponent_ != null : !opponent_.Equals(other.opponent_)) return false;
      // The has-bits must agree and the values are compared only when set, so two messages with
      // the flag absent are equal whatever their stored values.
      if (hasEnemiesInitialized != other.hasEnemiesInitialized ||
          hasEnemiesInitialized && !enemiesInitialized_.Equals(other.enemiesInitialized_)) return false;
      return true;
    }
    
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // pointId is always printed; opponent is printed only when non-null and enemiesInitialized
      // only when its has-bit is set.
      PrintField("pointId", true, pointId_, writer);
      PrintField("rewards", rewards_, writer);
      PrintField("generatedEnemies", generatedEnemies_, writer);
      PrintField("mobIds", mobIds_, writer);
      PrintField("units", units_, writer);
      PrintField("opponent", opponent_ != null, opponent_, writer);
      PrintField("enemiesInitialized", hasEnemiesInitialized, enemiesInitialized_, writer);
    }
  }
  
}
