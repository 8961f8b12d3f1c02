/*
 * Three nested, read-only protocol-buffer lite messages: SummonAbility holds a radius, an ordered
 * list of SummonGroup grades and a prefab string; each SummonGroup holds an ordered list of
 * SummonInfo records; each SummonInfo describes one mob with a required id and level plus four
 * optional values. Each type is built either from constructor arguments or by reading tags from a
 * coded input stream. Nested messages are parsed by passing the nested type's DefaultInstance, so
 * parsing a SummonAbility reads SummonGroups, which read SummonInfos. Writing mirrors reading,
 * emitting fields in number order, and every type's static constructor touches
 * Abilities.Descriptor before first use.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;

namespace Sh.Settings {
  #region Messages

  /// <summary>
  /// One summonable mob: id and level have no presence flag, while count, lifetime, healable and
  /// weight each pair a value with a has-flag that controls writing, Equals and printing.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SummonInfo :
      global::Google.ProtocolBuffers.GeneratedMessageLite<SummonInfo> {
    private SummonInfo() { }
    /// <summary>
    /// Default count of 1, with lifetime, healability and weight all present; only id and level
    /// have no presence flag.
    /// </summary>
    private static readonly SummonInfo defaultInstance = new SummonInfo(0, 0, 1, 0f, false, 0);
    /// <summary>
    /// Reading the descriptor forces the Abilities type's static setup to run first; the comparison
    /// result itself is discarded.
    /// </summary>
    static SummonInfo() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Field initializers run here too, so new SummonInfo(7, 3, null, 5f, null, null) reports
    /// MobCount 1 with HasMobCount false, and writes only fields 1, 2 and 4.
    /// </summary>
    public SummonInfo(int _mobId, int _mobLevel, int? _mobCount, float? _mobLifetime, bool? _healable, int? _selectWeight) {
      mobId_ = _mobId;
      mobLevel_ = _mobLevel;
      // Count, lifetime, healable and weight are optional: null leaves the has-flag false and the
      // field is skipped on write and in Equals.
      if (_mobCount != null) {
        mobCount_ = _mobCount.Value;
        hasMobCount = true;
      }
      if (_mobLifetime != null) {
        mobLifetime_ = _mobLifetime.Value;
        hasMobLifetime = true;
      }
      if (_healable != null) {
        healable_ = _healable.Value;
        hasHealable = true;
      }
      if (_selectWeight != null) {
        selectWeight_ = _selectWeight.Value;
        hasSelectWeight = true;
      }
    }
    /// <summary>
    /// Called on an existing instance, such as DefaultInstance, to build a new message from the
    /// stream; the receiver itself is left unchanged.
    /// </summary>
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SummonInfo(input, extensionRegistry);
    }

    /// <summary>
    /// Reads until ReadTag reports no more tags; any field missing from the stream keeps its
    /// default (id and level 0, count 1, the others 0 or false) with its has-flag false.
    /// </summary>
    public SummonInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)  {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A zero tag is never a valid field key, so the stream is rejected rather than looped
          // on.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // When this message is read as a group, its end-group tag finishes the message early,
            // leaving later bytes to the caller.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Field numbers not handled below go to ParseUnknownField instead of failing the
            // parse.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tags are field << 3 | wire type: 8, 16, 24, 40 and 48 are varints for fields 1, 2, 3,
          // 5 and 6; 37 is field 4 as a fixed 32-bit float.
          case 8: {
            // If field 1 appears more than once, each read overwrites the last, so the final value
            // wins.
            input.ReadInt32(out mobId_);
            break;
          }
          case 16: {
            input.ReadInt32(out mobLevel_);
            break;
          }
          case 24: {
            // The has-flag takes the read's return value, so presence is set only when a value was
            // actually read.
            hasMobCount = input.ReadInt32(out mobCount_);
            break;
          }
          case 37: {
            hasMobLifetime = input.ReadFloat(out mobLifetime_);
            break;
          }
          case 40: {
            hasHealable = input.ReadBool(out healable_);
            break;
          }
          case 48: {
            hasSelectWeight = input.ReadInt32(out selectWeight_);
            break;
          }
        }
      }
      // The final tag check runs after the loop, on the tag that stopped it.
      input.CheckLastTagZero();
    }

    public static SummonInfo DefaultInstance {
      get { return defaultInstance; }
    }

    public override SummonInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Absent and explicit 0 look the same after parsing, since id has no has-flag.
    /// </summary>
    private readonly int mobId_;
    public int MobId {
      get { return mobId_; }
    }
    private readonly int mobLevel_;
    public int MobLevel {
      get { return mobLevel_; }
    }
    /// <summary>
    /// The initializer gives a count of 1 when field 3 is absent from the stream, while HasMobCount
    /// stays false.
    /// </summary>
    private readonly int mobCount_ = 1;
    private readonly bool hasMobCount;
    public bool HasMobCount {
      get { return hasMobCount; }
    }
    public int MobCount {
      get { return mobCount_; }
    }
    private readonly bool hasMobLifetime;
    private readonly float mobLifetime_;
    public bool HasMobLifetime {
      get { return hasMobLifetime; }
    }
    /// <summary>
    /// Returns 0 when HasMobLifetime is false, so callers must check the flag to tell absence from
    /// a real zero.
    /// </summary>
    public float MobLifetime {
      get { return mobLifetime_; }
    }
    private readonly bool hasHealable;
    private readonly bool healable_;
    public bool HasHealable {
      get { return hasHealable; }
    }
    /// <summary>
    /// Reads false when unset; only HasHealable separates "not healable" from "not specified".
    /// </summary>
    public bool Healable {
      get { return healable_; }
    }
    private readonly bool hasSelectWeight;
    private readonly int selectWeight_;
    public bool HasSelectWeight {
      get { return hasSelectWeight; }
    }
    /// <summary>
    /// Returns 0 when unset, the same as an explicit weight of 0; HasSelectWeight separates the
    /// two.
    /// </summary>
    public int SelectWeight {
      get { return selectWeight_; }
    }

    /// <summary>
    /// Fields go out in field-number order 1 to 6, the same order the reader's cases cover.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Id and level are always written, even when 0.
      output.WriteInt32(1, MobId);
      output.WriteInt32(2, MobLevel);
      if (hasMobCount) {
        output.WriteInt32(3, MobCount);
      }
      if (hasMobLifetime) {
        output.WriteFloat(4, MobLifetime);
      }
      if (hasHealable) {
        output.WriteBool(5, Healable);
      }
      if (hasSelectWeight) {
        output.WriteInt32(6, SelectWeight);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Must add exactly what WriteTo writes. For example, id 7 and level 3 with nothing else cost 2
    /// bytes each (tag plus one-byte varint), 4 in total; a lifetime would add 5 (tag plus 4 fixed
    /// bytes), and a negative int32 takes 10 varint bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, MobId);
      size += pb::CodedOutputStream.ComputeInt32Size(2, MobLevel);
      if (hasMobCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, MobCount);
      }
      if (hasMobLifetime) {
        size += pb::CodedOutputStream.ComputeFloatSize(4, MobLifetime);
      }
      if (hasHealable) {
        size += pb::CodedOutputStream.ComputeBoolSize(5, Healable);
      }
      if (hasSelectWeight) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, SelectWeight);
      }
      return size;
    }

    /// <summary>
    /// Constant hash, consistent with the value-based Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field and returns false at the first difference; because GetHashCode is
    /// constant, only Equals separates instances.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.SummonInfo other = obj as global::Sh.Settings.SummonInfo;
      if (other == null) {
        return false;
      }
      if (mobId_ != other.mobId_) return false;
      if (mobLevel_ != other.mobLevel_) return false;
      // An unset optional field never equals a set one, even if the stored values match, such as
      // an implicit count of 1 against an explicit 1.
      if (hasMobCount != other.hasMobCount || hasMobCount && !mobCount_.Equals(other.mobCount_)) return false;
      // float.Equals is used for the lifetime, so a NaN lifetime equals another NaN lifetime here.
      if (hasMobLifetime != other.hasMobLifetime || hasMobLifetime && !mobLifetime_.Equals(other.mobLifetime_)) return false;
      if (hasHealable != other.hasHealable || hasHealable && !healable_.Equals(other.healable_)) return false;
      if (hasSelectWeight != other.hasSelectWeight || hasSelectWeight && !selectWeight_.Equals(other.selectWeight_)) return false;
      return true;
    }
    /// <summary>
    /// Id and level pass true for presence, while each optional field passes its own has-flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("mobId", true, mobId_, writer);
      PrintField("mobLevel", true, mobLevel_, writer);
      PrintField("mobCount", hasMobCount, mobCount_, writer);
      PrintField("mobLifetime", hasMobLifetime, mobLifetime_, writer);
      PrintField("healable", hasHealable, healable_, writer);
      PrintField("selectWeight", hasSelectWeight, selectWeight_, writer);
    }
  }

  /// <summary>
  /// One grade's set of summons, kept as an ordered list of SummonInfo.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SummonGroup :
      global::Google.ProtocolBuffers.GeneratedMessageLite<SummonGroup> {
    /// <summary>
    /// Empty group; serializes to zero bytes.
    /// </summary>
    private static readonly SummonGroup defaultInstance = new SummonGroup((scg::IList<global::Sh.Settings.SummonInfo>) null);
    /// <summary>
    /// Same descriptor touch as SummonInfo, forcing Abilities' static setup before this type is
    /// used.
    /// </summary>
    static SummonGroup() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public SummonGroup(scg::IList<global::Sh.Settings.SummonInfo> _summons) {
      // Wraps the caller's list without copying it; null becomes the shared empty collection, so
      // summons_ is never null.
      summons_ = _summons != null ? new sco::ReadOnlyCollection<global::Sh.Settings.SummonInfo>(_summons) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.SummonInfo>();
    }
    /// <summary>
    /// Builds a new group from the stream; the instance it is called on is not modified.
    /// </summary>
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SummonGroup(input, extensionRegistry);
    }

    /// <summary>
    /// Only field 1 is understood; every other field number goes to ParseUnknownField.
    /// </summary>
    public SummonGroup(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)  {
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
            // Unknown fields here do not end the group's list; parsing continues with the next
            // tag.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            // Tag 10 is field 1, length-prefixed; each occurrence adds one SummonInfo.
            summons_ = input.ReadMessageArray<global::Sh.Settings.SummonInfo>(tag, global::Sh.Settings.SummonInfo.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // No field 1 in the stream means an empty list, never null.
      if (summons_ == null) {
        summons_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.SummonInfo>();
      }
      input.CheckLastTagZero();
    }

    public static SummonGroup DefaultInstance {
      get { return defaultInstance; }
    }

    public override SummonGroup DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// summons_ is never null after either constructor, so this only checks for an empty list.
    /// </summary>
    public bool SummonsNullOrEmpty {
      get { return summons_.Count == 0; }
    }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.SummonInfo> summons_;
    public sco::ReadOnlyCollection<global::Sh.Settings.SummonInfo> SummonsList {
      get { return summons_; }
    }

    /// <summary>
    /// Each SummonInfo is written as its own length-prefixed field 1, which the reader's repeated
    /// tag-10 case gathers back in order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (summons_ != null && summons_.Count > 0) {
        output.WriteMessageArray(1, summons_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each element costs a tag byte, a varint length and its own size; two SummonInfos of 4 bytes
    /// each give 2 × (1 + 1 + 4) = 12.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (summons_ != null) {
        foreach (global::Sh.Settings.SummonInfo element in summons_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return size;
    }

    /// <summary>
    /// A constant hash matches the list-based Equals, at the cost of every group colliding in
    /// hashed collections.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.SummonGroup other = obj as global::Sh.Settings.SummonGroup;
      if (other == null) {
        return false;
      }
      // Reference equality short-circuits; otherwise groups match only with the same count and
      // equal SummonInfo entries in the same order.
      if (summons_ != other.summons_) {
        if (summons_.Count != other.summons_.Count) return false;
        for (int ix = 0; ix < summons_.Count; ix++) {
          if (!summons_[ix].Equals(other.summons_[ix])) return false;
        }
      }
      return true;
    }
    /// <summary>
    /// The list is printed without a presence flag, whether it is empty or not.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("summons", summons_, writer);
    }
  }

  /// <summary>
  /// Top-level summon settings: a spawn radius, one SummonGroup per grade in list order, and a
  /// target effect prefab name.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SummonAbility :
      global::Google.ProtocolBuffers.GeneratedMessageLite<SummonAbility> {
    /// <summary>
    /// Extension number 105 on Ability, after DisableAbility's 104.
    /// </summary>
    public const int ExtFieldNumber = 105;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.SummonAbility> Ext;
    /// <summary>
    /// The field is readonly, so only a constructor can give it a value; setting it here keeps it
    /// non-null.
    /// </summary>
    private SummonAbility() {
      // Private constructor still sets the grades to empty, keeping the non-null rule for the
      // collection.
      summonGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.SummonGroup>();
    }
    /// <summary>
    /// Default has radius 0, no grades and a null prefab.
    /// </summary>
    private static readonly SummonAbility defaultInstance = new SummonAbility(0f, (scg::IList<global::Sh.Settings.SummonGroup>) null, (string) null);
    /// <summary>
    /// Touches the same descriptor as the other types, so Abilities is set up before any summon
    /// message is used.
    /// </summary>
    static SummonAbility() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// The radius and prefab are stored as given, and the grades list is wrapped rather than
    /// copied, as in SummonGroup.
    /// </summary>
    public SummonAbility(float _summonRadius, scg::IList<global::Sh.Settings.SummonGroup> _summonGrades, string _targetEffectPrefab) {
      summonRadius_ = _summonRadius;
      summonGrades_ = _summonGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.SummonGroup>(_summonGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.SummonGroup>();
      targetEffectPrefab_ = _targetEffectPrefab;
    }
    /// <summary>
    /// Called on an existing instance such as DefaultInstance; it returns a new message parsed from
    /// the stream.
    /// </summary>
    public override global::Google.ProtocolBuffers.IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SummonAbility(input, extensionRegistry);
    }

    /// <summary>
    /// Radius and prefab have no has-flags, so when they are missing from the stream they stay 0
    /// and null.
    /// </summary>
    public SummonAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)  {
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
          case 13: {
            // Tag 13 is field 1, fixed float; 18 is field 2, a repeated SummonGroup; 26 is field
            // 3, a string.
            input.ReadFloat(out summonRadius_);
            break;
          }
          case 18: {
            // Repeated field 2 occurrences are collected into one list in stream order, each
            // parsed as a SummonGroup.
            summonGrades_ = input.ReadMessageArray<global::Sh.Settings.SummonGroup>(tag, global::Sh.Settings.SummonGroup.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            // A later field 3 replaces the earlier string.
            input.ReadString(out targetEffectPrefab_);
            break;
          }
        }
      }
      // Keeps summonGrades_ non-null when no group was read, which SummonGradesNullOrEmpty and
      // Equals depend on.
      if (summonGrades_ == null) {
        summonGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.SummonGroup>();
      }
      input.CheckLastTagZero();
    }

    public static SummonAbility DefaultInstance {
      get { return defaultInstance; }
    }

    public override SummonAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    /// <summary>
    /// Always written, so a radius of 0 is still serialized as field 1.
    /// </summary>
    private readonly float summonRadius_;
    public float SummonRadius {
      get { return summonRadius_; }
    }
    /// <summary>
    /// This only checks the count, since both constructors leave summonGrades_ non-null.
    /// </summary>
    public bool SummonGradesNullOrEmpty {
      get { return summonGrades_.Count == 0; }
    }
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.SummonGroup> summonGrades_;
    public sco::ReadOnlyCollection<global::Sh.Settings.SummonGroup> SummonGradesList {
      get { return summonGrades_; }
    }
    private readonly string targetEffectPrefab_;
    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }

    /// <summary>
    /// Fields are written in number order 1, 2, 3, matching CalcSerializedSize field for field.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Radius and prefab are always written; grades only when at least one exists, and an empty
      // list adds 0 bytes either way.
      output.WriteFloat(1, SummonRadius);
      if (summonGrades_ != null && summonGrades_.Count > 0) {
        output.WriteMessageArray(2, summonGrades_);
      }
      output.WriteString(3, TargetEffectPrefab);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Example: radius costs 1 + 4 = 5; one 12-byte group costs 1 + 1 + 12 = 14; a four-character
    /// ASCII prefab costs 1 + 1 + 4 = 6; total 25 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeFloatSize(1, SummonRadius);
      if (summonGrades_ != null) {
        foreach (global::Sh.Settings.SummonGroup element in summonGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      size += pb::CodedOutputStream.ComputeStringSize(3, TargetEffectPrefab);
      return size;
    }

    /// <summary>
    /// Every instance hashes to 0, in line with Equals but with every ability colliding in a hash
    /// table.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.SummonAbility other = obj as global::Sh.Settings.SummonAbility;
      if (other == null) {
        return false;
      }
      // Plain float comparison, so a NaN radius never equals itself, though Equals on the optional
      // floats elsewhere treats NaN as equal.
      if (summonRadius_ != other.summonRadius_) return false;
      // Grades are compared in order; the same groups in a different order are unequal.
      if (summonGrades_ != other.summonGrades_) {
        if (summonGrades_.Count != other.summonGrades_.Count) return false;
        for (int ix = 0; ix < summonGrades_.Count; ix++) {
          if (!summonGrades_[ix].Equals(other.summonGrades_[ix])) return false;
        }
      }
      // The prefab names must match exactly, with null equal only to null.
      if (targetEffectPrefab_ != other.targetEffectPrefab_) return false;
      return true;
    }
    /// <summary>
    /// Radius and prefab are printed with presence true, and the grades as a list.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("summonRadius", true, summonRadius_, writer);
      PrintField("summonGrades", summonGrades_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
    }
  }
  #endregion
  
}
