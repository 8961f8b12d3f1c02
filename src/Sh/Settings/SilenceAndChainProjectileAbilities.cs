/*
 * Defines read-only Google.ProtocolBuffers lite messages for two ability kinds and their per-entry
 * counterparts: SilenceAbility and ChainProjectileAbility attach to Ability, SilenceAbilityEntry
 * and ChainProjectileAbilityEntry attach to AbilityEntry through Ext fields numbered 112 and 113,
 * and ChainProjectileReduction is a float list nested inside ChainProjectileAbility. Each type is
 * built in one of two ways: from values, where null lists become cached read-only collections, or
 * by a constructor that walks the tags of an ICodedInputStream and fills the readonly fields
 * directly. WriteTo emits fields in field-number order, and CalcSerializedSize sums their encoded
 * byte counts. Equals and PrintTo walk the same fields, and GetHashCode returns 0 for every
 * instance. Each static constructor first reads Abilities.Descriptor so that class is initialized
 * before any of these types is used.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages
  /// <summary>
  /// Holds a list of FloatRandom grades, a target-effect prefab string and a list of Ability tags;
  /// every field is readonly and the lists are exposed only through read-only wrappers.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SilenceAbility : pb::GeneratedMessageLite<SilenceAbility> {
    /// <summary>
    /// Built with all nulls, so both lists hold the cached collection and the prefab string is
    /// null; DefaultInstance and DefaultInstanceForType both return this one shared object.
    /// </summary>
    private static readonly SilenceAbility defaultInstance = new SilenceAbility(null, null, null);

    /// <summary>
    /// Wraps the caller's lists in ReadOnlyCollection, which keeps a reference instead of copying,
    /// so later edits to those lists show through this message; a null list falls back to the
    /// cached collection so Count can be read.
    /// </summary>
    public SilenceAbility(scg::IList<global::Sh.Settings.FloatRandom> _silenceDurationGrades, string _targetEffectPrefab, scg::IList<global::Sh.Settings.Ability.Types.Tag> _disabledTags) {
      silenceDurationGrades_ = _silenceDurationGrades == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>() : new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_silenceDurationGrades);
      targetEffectPrefab_ = _targetEffectPrefab;
      disabledTags_ = _disabledTags == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Ability.Types.Tag>() : new sco::ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag>(_disabledTags);
    }
    
    /// <summary>
    /// Reads tags until the stream has none left. Each tag packs the field number and wire type as
    /// (field &lt;&lt; 3) | type, so 10 is field 1 length-delimited, 18 is field 2
    /// length-delimited, 24 is field 3 varint and 26 is field 3 packed.
    /// </summary>
    public SilenceAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // Tag 0 is never valid on the wire, so it aborts parsing with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is being read as a group, and the
            // constructor returns at once.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any other field is passed to ParseUnknownField together with the registry, and the
            // loop carries on with the next tag.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            // Each occurrence of tag 10 reassigns the whole list from ReadMessageArray, which is
            // given FloatRandom.DefaultInstance as the prototype for its elements.
            silenceDurationGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            // A constructor may pass a readonly field as an out argument, which is how the parsed
            // string lands in targetEffectPrefab_.
            input.ReadString(out targetEffectPrefab_);
            break;
          }
          // Both the unpacked (24) and packed (26) forms of field 3 are accepted, and the tag is
          // passed on so the reader can tell them apart.
          case 24:
          case 26: {
            disabledTags_ = input.ReadEnumArray<global::Sh.Settings.Ability.Types.Tag>(tag);
            break;
          }
        }
      }
      
      // A list field that never appeared in the stream is still null after the loop, so it gets
      // the cached collection here, matching the value constructor.
      if (silenceDurationGrades_ == null) {
        silenceDurationGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      };
      if (disabledTags_ == null) {
        disabledTags_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Ability.Types.Tag>();
      };
      input.CheckLastTagZero();
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    static SilenceAbility() {
      // The comparison result is discarded; only the read of Abilities.Descriptor matters, because
      // it runs that class's static initialization before this type is used.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// The field number under which this message is carried as an extension of Ability;
    /// SilenceAbilityEntry uses the same number on AbilityEntry.
    /// </summary>
    public const int ExtFieldNumber = 112;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.SilenceAbility> Ext;
    /// <summary>
    /// Parses a new instance from the stream, so calling it on DefaultInstance serves as the
    /// factory for parsed SilenceAbility values.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.SilenceAbility(input, extensionRegistry);
    }
    public static SilenceAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SilenceAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> silenceDurationGrades_;
    /// <summary>
    /// Reads Count directly and relies on the constructors having swapped null for the cached
    /// collection; true means there are no grades.
    /// </summary>
    public bool SilenceDurationGradesNullOrEmpty {  
      get{ return silenceDurationGrades_.Count == 0; }
    }
    /// <summary>
    /// Returns the stored read-only wrapper itself, so callers cannot add or remove grades through
    /// it.
    /// </summary>
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> SilenceDurationGradesList {
      get { return silenceDurationGrades_; }
    }
    
    private readonly string targetEffectPrefab_;
    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> disabledTags_;
    public bool DisabledTagsNullOrEmpty {  
      get{ return disabledTags_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.Ability.Types.Tag> DisabledTagsList {
      get { return disabledTags_; }
    }
    
    /// <summary>
    /// Writes fields in field-number order. The grade list and the tag list are skipped when empty,
    /// but the prefab string is written every time because it has no presence flag.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (silenceDurationGrades_ != null && silenceDurationGrades_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.FloatRandom>(1, silenceDurationGrades_);
      }
      output.WriteString(2, targetEffectPrefab_);
      if (disabledTags_.Count > 0) {
        output.WriteEnumArray<global::Sh.Settings.Ability.Types.Tag>(3, disabledTags_);
      }
    }
    
    /// <summary>
    /// Recomputed on every read; the size is not cached.
    /// </summary>
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sums the encoded size of each field. For the tag list, each element costs its varint size
    /// plus one tag byte: tags 1 and 200 give 1 + 2 = 3 data bytes plus 2 tag bytes, 5 in total.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (silenceDurationGrades_ != null) {
        foreach(global::Sh.Settings.FloatRandom element in silenceDurationGrades_) {
          // ComputeMessageSize counts the tag, the length prefix and the body of each element, so
          // an empty list adds nothing.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      size += pb::CodedOutputStream.ComputeStringSize(2, targetEffectPrefab_);
      {
        int dataSize = 0;
        if (disabledTags_.Count > 0) {
          foreach (global::Sh.Settings.Ability.Types.Tag element in disabledTags_) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          // Adds one byte per element for the field-3 tag, because tag 24 fits in a single varint
          // byte.
          size += disabledTags_.Count;
        }
      }
      return size;
    }
    /// <summary>
    /// Every instance hashes to 0. This stays consistent with Equals, but hashed containers must
    /// tell instances apart by Equals alone.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field. Lists that are the same object skip the element loop; otherwise
    /// they must match in length and in order, so [a, b] and [b, a] differ.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.SilenceAbility other = obj as global::Sh.Settings.SilenceAbility;
      if (other == null) return false;
      if (silenceDurationGrades_ != other.silenceDurationGrades_) {
        if (silenceDurationGrades_.Count != other.silenceDurationGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < silenceDurationGrades_.Count; ix++) {
          if (!silenceDurationGrades_[ix].Equals(other.silenceDurationGrades_[ix])) {
            return false;
          }
        }
      }
      // String != compares contents, and two null prefabs count as equal.
      if (targetEffectPrefab_ != other.targetEffectPrefab_) return false;
      if (disabledTags_ != other.disabledTags_) {
        if (disabledTags_.Count != other.disabledTags_.Count) {
          return false;
        }
        for (int ix = 0; ix < disabledTags_.Count; ix++) {
          if (disabledTags_[ix] != other.disabledTags_[ix]) {
            return false;
          }
        }
      }
      return true;
    }
    
    /// <summary>
    /// The prefab is printed with presence always true, while each list is printed through the
    /// generic list overload.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<global::Sh.Settings.FloatRandom>("silenceDurationGrades", silenceDurationGrades_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
      PrintField<global::Sh.Settings.Ability.Types.Tag>("disabledTags", disabledTags_, writer);
    }
  }

  /// <summary>
  /// Holds one optional float with a separate presence flag, so an explicit 0 and no value at all
  /// stay distinguishable.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SilenceAbilityEntry : pb::GeneratedMessageLite<SilenceAbilityEntry> {
    /// <summary>
    /// The default has no duration set, so it writes no field and equals an entry built with null.
    /// </summary>
    private static readonly SilenceAbilityEntry defaultInstance = new SilenceAbilityEntry(null);

    /// <summary>
    /// A non-null argument sets both the value and the presence flag; null leaves the float at 0
    /// and the flag false.
    /// </summary>
    public SilenceAbilityEntry(float? _silenceDuration) {
      if (_silenceDuration != null) {
        silenceDuration_ = _silenceDuration.Value;
        hasSilenceDuration = true;
      }
    }
    
    /// <summary>
    /// Only tag 13 (field 1, fixed 32-bit) is recognized here; any other tag except 0 and end-group
    /// goes to ParseUnknownField.
    /// </summary>
    public SilenceAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 13: {
            // Presence is taken from the return value of ReadFloat rather than set
            // unconditionally.
            hasSilenceDuration = input.ReadFloat(out silenceDuration_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    static SilenceAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Shares the number 112 with SilenceAbility, but on the AbilityEntry container instead of
    /// Ability.
    /// </summary>
    public const int ExtFieldNumber = 112;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.SilenceAbilityEntry> Ext;
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.SilenceAbilityEntry(input, extensionRegistry);
    }
    public static SilenceAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SilenceAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly bool hasSilenceDuration;
    private readonly float silenceDuration_;
    public bool HasSilenceDuration {
      get { return hasSilenceDuration; }
    }
    /// <summary>
    /// Returns 0 when HasSilenceDuration is false, so check the flag before trusting the value.
    /// </summary>
    public float SilenceDuration {
      get { return silenceDuration_; }
    }
    
    /// <summary>
    /// Writes field 1 only when it is present, so an entry built with null serializes to zero
    /// bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasSilenceDuration) {
        output.WriteFloat(1, silenceDuration_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// A present float costs 5 bytes, one tag byte plus four data bytes; an absent one costs 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasSilenceDuration) {
        size += pb::CodedOutputStream.ComputeFloatSize(1, silenceDuration_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.SilenceAbilityEntry other = obj as global::Sh.Settings.SilenceAbilityEntry;
      if (other == null) return false;
      // The presence flags must match, and the values are compared only when both are present,
      // using float.Equals, under which NaN equals NaN.
      if (hasSilenceDuration != other.hasSilenceDuration || (hasSilenceDuration && !silenceDuration_.Equals(other.silenceDuration_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The presence flag decides whether the field is printed.
      PrintField("silenceDuration", hasSilenceDuration, silenceDuration_, writer);
    }
  }

  /// <summary>
  /// Holds a projectile string, a speed, a maximum target count, an optional ricochet distance, and
  /// two lists of ChainProjectileReduction grades in fields 3 and 6.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChainProjectileAbility : pb::GeneratedMessageLite<ChainProjectileAbility> {
    /// <summary>
    /// Leaves the scalars at their defaults and sets both lists to the cached collection.
    /// </summary>
    private ChainProjectileAbility() {
      damageReductionGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChainProjectileReduction>();
      disableReductionGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChainProjectileReduction>();
    }
    
    /// <summary>
    /// Passes 0f rather than null for the optional ricochet distance. The default therefore reports
    /// HasRicochetDistance true with value 0 and writes field 5, while projectile is null and the
    /// other scalars are 0.
    /// </summary>
    private static readonly ChainProjectileAbility defaultInstance = new ChainProjectileAbility(0f, 0, null, null, 0f, null);

    /// <summary>
    /// Parameter order differs from field-number order. Ricochet distance is the only nullable
    /// scalar and the only one with a presence flag; speed and maximum target count are always
    /// treated as set.
    /// </summary>
    public ChainProjectileAbility(float _projectileSpeed, int _maxTargetCount, string _projectile, scg::IList<global::Sh.Settings.ChainProjectileReduction> _damageReductionGrades, float? _ricochetDistance, scg::IList<global::Sh.Settings.ChainProjectileReduction> _disableReductionGrades) {
      projectile_ = _projectile;
      projectileSpeed_ = _projectileSpeed;
      damageReductionGrades_ = _damageReductionGrades == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChainProjectileReduction>() : new sco::ReadOnlyCollection<global::Sh.Settings.ChainProjectileReduction>(_damageReductionGrades);
      maxTargetCount_ = _maxTargetCount;
      if (_ricochetDistance != null) {
        ricochetDistance_ = _ricochetDistance.Value;
        hasRicochetDistance = true;
      }
      disableReductionGrades_ = _disableReductionGrades == null ? pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChainProjectileReduction>() : new sco::ReadOnlyCollection<global::Sh.Settings.ChainProjectileReduction>(_disableReductionGrades);
    }
    
    /// <summary>
    /// Tags recognized here are 10 projectile string, 21 speed as a fixed 32-bit float, 26 damage
    /// grades, 32 maximum target count as a varint, 45 ricochet as a fixed 32-bit float and 50
    /// disable grades. Each tag equals field number times 8 plus wire type, for example 5 * 8 + 5 =
    /// 45.
    /// </summary>
    public ChainProjectileAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadString(out projectile_);
            break;
          }
          case 21: {
            input.ReadFloat(out projectileSpeed_);
            break;
          }
          case 26: {
            // Element messages are parsed with ChainProjectileReduction.DefaultInstance as the
            // prototype; tag 50 below does the same for the disable grades.
            damageReductionGrades_ = input.ReadMessageArray<global::Sh.Settings.ChainProjectileReduction>(tag, global::Sh.Settings.ChainProjectileReduction.DefaultInstance, extensionRegistry);
            break;
          }
          case 32: {
            input.ReadInt32(out maxTargetCount_);
            break;
          }
          case 45: {
            // Only this field records presence, taken from the return value of ReadFloat; a
            // message without field 5 keeps HasRicochetDistance false.
            hasRicochetDistance = input.ReadFloat(out ricochetDistance_);
            break;
          }
          case 50: {
            disableReductionGrades_ = input.ReadMessageArray<global::Sh.Settings.ChainProjectileReduction>(tag, global::Sh.Settings.ChainProjectileReduction.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      // Absent grade lists get the cached collection here, as in the value constructor.
      if (damageReductionGrades_ == null) {
        damageReductionGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChainProjectileReduction>();
      };
      if (disableReductionGrades_ == null) {
        disableReductionGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChainProjectileReduction>();
      };
      input.CheckLastTagZero();
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    static ChainProjectileAbility() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// The number 113 carries this message on Ability; ChainProjectileAbilityEntry uses 113 on
    /// AbilityEntry.
    /// </summary>
    public const int ExtFieldNumber = 113;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.ChainProjectileAbility> Ext;
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.ChainProjectileAbility(input, extensionRegistry);
    }
    public static ChainProjectileAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ChainProjectileAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly string projectile_;
    public string Projectile {
      get { return projectile_; }
    }
    
    private readonly float projectileSpeed_;
    public float ProjectileSpeed {
      get { return projectileSpeed_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ChainProjectileReduction> damageReductionGrades_;
    public bool DamageReductionGradesNullOrEmpty {  
      get{ return damageReductionGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.ChainProjectileReduction> DamageReductionGradesList {
      get { return damageReductionGrades_; }
    }
    
    private readonly int maxTargetCount_;
    public int MaxTargetCount {
      get { return maxTargetCount_; }
    }
    
    private readonly bool hasRicochetDistance;
    private readonly float ricochetDistance_;
    public bool HasRicochetDistance {
      get { return hasRicochetDistance; }
    }
    /// <summary>
    /// Meaningful only when HasRicochetDistance is true; a parsed message without field 5 returns
    /// 0.
    /// </summary>
    public float RicochetDistance {
      get { return ricochetDistance_; }
    }
    
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ChainProjectileReduction> disableReductionGrades_;
    public bool DisableReductionGradesNullOrEmpty {  
      get{ return disableReductionGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.ChainProjectileReduction> DisableReductionGradesList {
      get { return disableReductionGrades_; }
    }
    
    /// <summary>
    /// Projectile, speed and maximum target count are written every time, even when 0. The two
    /// grade lists are written only when non-empty, and the ricochet distance only when present.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteString(1, projectile_);
      output.WriteFloat(2, projectileSpeed_);
      if (damageReductionGrades_ != null && damageReductionGrades_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.ChainProjectileReduction>(3, damageReductionGrades_);
      }
      output.WriteInt32(4, maxTargetCount_);
      if (hasRicochetDistance) {
        output.WriteFloat(5, ricochetDistance_);
      }
      if (disableReductionGrades_ != null && disableReductionGrades_.Count > 0) {
        output.WriteMessageArray<global::Sh.Settings.ChainProjectileReduction>(6, disableReductionGrades_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Mirrors WriteTo's choice of fields. Speed always adds 5 bytes (tag plus a four-byte float),
    /// and a maximum target count of 7 adds 1 tag byte plus 1 varint byte, which is 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeStringSize(1, projectile_);
      size += pb::CodedOutputStream.ComputeFloatSize(2, projectileSpeed_);
      if (damageReductionGrades_ != null) {
        foreach(global::Sh.Settings.ChainProjectileReduction element in damageReductionGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      size += pb::CodedOutputStream.ComputeInt32Size(4, maxTargetCount_);
      if (hasRicochetDistance) {
        size += pb::CodedOutputStream.ComputeFloatSize(5, ricochetDistance_);
      }
      if (disableReductionGrades_ != null) {
        foreach(global::Sh.Settings.ChainProjectileReduction element in disableReductionGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(6, element);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.ChainProjectileAbility other = obj as global::Sh.Settings.ChainProjectileAbility;
      if (other == null) return false;
      if (projectile_ != other.projectile_) return false;
      // Speed is compared with !=, under which NaN never equals itself, while the ricochet
      // distance below is compared with float.Equals.
      if (projectileSpeed_ != other.projectileSpeed_) return false;
      if (damageReductionGrades_ != other.damageReductionGrades_) {
        if (damageReductionGrades_.Count != other.damageReductionGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < damageReductionGrades_.Count; ix++) {
          if (!damageReductionGrades_[ix].Equals(other.damageReductionGrades_[ix])) {
            return false;
          }
        }
      }
      if (maxTargetCount_ != other.maxTargetCount_) return false;
      // The presence flags must match, and the distances are compared only when both are present.
      if (hasRicochetDistance != other.hasRicochetDistance || (hasRicochetDistance && !ricochetDistance_.Equals(other.ricochetDistance_))) return false;
      if (disableReductionGrades_ != other.disableReductionGrades_) {
        if (disableReductionGrades_.Count != other.disableReductionGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < disableReductionGrades_.Count; ix++) {
          if (!disableReductionGrades_[ix].Equals(other.disableReductionGrades_[ix])) {
            return false;
          }
        }
      }
      return true;
    }
    
    /// <summary>
    /// Fields without a presence flag are printed with presence true; the ricochet distance follows
    /// its flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("projectile", true, projectile_, writer);
      PrintField("projectileSpeed", true, projectileSpeed_, writer);
      PrintField<global::Sh.Settings.ChainProjectileReduction>("damageReductionGrades", damageReductionGrades_, writer);
      PrintField("maxTargetCount", true, maxTargetCount_, writer);
      PrintField("ricochetDistance", hasRicochetDistance, ricochetDistance_, writer);
      PrintField<global::Sh.Settings.ChainProjectileReduction>("disableReductionGrades", disableReductionGrades_, writer);
    }
  }

  /// <summary>
  /// Holds a single repeated float field. It has no Ext field and appears only as the element type
  /// of ChainProjectileAbility's two grade lists.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChainProjectileReduction : pb::GeneratedMessageLite<ChainProjectileReduction> {
    private static readonly ChainProjectileReduction defaultInstance = new ChainProjectileReduction(null);

    /// <summary>
    /// Wraps rather than copies the caller's list; null becomes the cached collection.
    /// </summary>
    public ChainProjectileReduction(scg::IList<float> _values) {
      values_ = _values == null ? pb::ReadOnlyCollectionsCache.Get<float>() : new sco::ReadOnlyCollection<float>(_values);
    }
    
    /// <summary>
    /// Accepts field 1 either packed (tag 10, length-delimited) or as a lone fixed 32-bit float
    /// (tag 13), passing the tag so ReadFloatArray can tell which form it is.
    /// </summary>
    public ChainProjectileReduction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 10:
          case 13: {
            // Each matching tag reassigns the field with whatever ReadFloatArray returns.
            values_ = input.ReadFloatArray(tag);
            break;
          }
        }
      }
      
      if (values_ == null) {
        values_ = pb::ReadOnlyCollectionsCache.Get<float>();
      };
      input.CheckLastTagZero();
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    static ChainProjectileReduction() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.ChainProjectileReduction(input, extensionRegistry);
    }
    public static ChainProjectileReduction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ChainProjectileReduction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly sco::ReadOnlyCollection<float> values_;
    public bool ValuesNullOrEmpty {  
      get{ return values_.Count == 0; }
    }
    public sco::ReadOnlyCollection<float> ValuesList {
      get { return values_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (values_ != null && values_.Count > 0) {
        output.WriteFloatArray(1, values_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Counts 4 bytes per float plus one byte per value for the one-byte tag 13: three values give
    /// 12 + 3 = 15 bytes, and an empty list gives 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        dataSize = 4 * values_.Count;
        size += dataSize;
        size += values_.Count;
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      global::Sh.Settings.ChainProjectileReduction other = obj as global::Sh.Settings.ChainProjectileReduction;
      if (other == null) return false;
      if (values_ != other.values_) {
        if (values_.Count != other.values_.Count) {
          return false;
        }
        for (int ix = 0; ix < values_.Count; ix++) {
          // Values are compared with !=, so a NaN entry makes two distinct lists unequal even when
          // both hold NaN at that position.
          if (values_[ix] != other.values_[ix]) {
            return false;
          }
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<float>("values", values_, writer);
    }
  }

  /// <summary>
  /// Holds two float lists: damage reduction in field 1 and disable reduction in field 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChainProjectileAbilityEntry : pb::GeneratedMessageLite<ChainProjectileAbilityEntry> {
    /// <summary>
    /// The casts select this two-list constructor over the stream-parsing one, because two bare
    /// nulls would match both signatures.
    /// </summary>
    private static readonly ChainProjectileAbilityEntry defaultInstance = new ChainProjectileAbilityEntry((scg::IList<float>) null, (scg::IList<float>) null);

    public ChainProjectileAbilityEntry(scg::IList<float> _damageReduction, scg::IList<float> _disableReduction) {
      damageReduction_ = _damageReduction == null ? pb::ReadOnlyCollectionsCache.Get<float>() : new sco::ReadOnlyCollection<float>(_damageReduction);
      disableReduction_ = _disableReduction == null ? pb::ReadOnlyCollectionsCache.Get<float>() : new sco::ReadOnlyCollection<float>(_disableReduction);
    }
    
    /// <summary>
    /// Tags 10 and 13 fill field 1, and tags 18 and 21 fill field 2; the even tag is the packed
    /// length-delimited form, and the odd tag is a single fixed 32-bit float.
    /// </summary>
    public ChainProjectileAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 10:
          case 13: {
            damageReduction_ = input.ReadFloatArray(tag);
            break;
          }
          case 18:
          case 21: {
            disableReduction_ = input.ReadFloatArray(tag);
            break;
          }
        }
      }
      
      if (damageReduction_ == null) {
        damageReduction_ = pb::ReadOnlyCollectionsCache.Get<float>();
      };
      if (disableReduction_ == null) {
        disableReduction_ = pb::ReadOnlyCollectionsCache.Get<float>();
      };
      input.CheckLastTagZero();
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    static ChainProjectileAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Shares the number 113 with ChainProjectileAbility, but on AbilityEntry instead of Ability.
    /// </summary>
    public const int ExtFieldNumber = 113;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.ChainProjectileAbilityEntry> Ext;
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.ChainProjectileAbilityEntry(input, extensionRegistry);
    }
    public static ChainProjectileAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ChainProjectileAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly sco::ReadOnlyCollection<float> damageReduction_;
    public bool DamageReductionNullOrEmpty {  
      get{ return damageReduction_.Count == 0; }
    }
    public sco::ReadOnlyCollection<float> DamageReductionList {
      get { return damageReduction_; }
    }
    
    private readonly sco::ReadOnlyCollection<float> disableReduction_;
    public bool DisableReductionNullOrEmpty {  
      get{ return disableReduction_.Count == 0; }
    }
    public sco::ReadOnlyCollection<float> DisableReductionList {
      get { return disableReduction_; }
    }
    
    /// <summary>
    /// Each list is written only when it has values, so the default entry writes nothing.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (damageReduction_ != null && damageReduction_.Count > 0) {
        output.WriteFloatArray(1, damageReduction_);
      }
      if (disableReduction_ != null && disableReduction_.Count > 0) {
        output.WriteFloatArray(2, disableReduction_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Applies the same per-value rule to each list, 4 data bytes plus one tag byte, since tags 13
    /// and 21 fit in a single byte. Damage [0.5, 0.25] with an empty disable list gives 8 + 2 + 0 =
    /// 10 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        int dataSize = 0;
        dataSize = 4 * damageReduction_.Count;
        size += dataSize;
        size += damageReduction_.Count;
      }
      {
        int dataSize = 0;
        dataSize = 4 * disableReduction_.Count;
        size += dataSize;
        size += disableReduction_.Count;
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Each list is compared by length, then element by element in order with !=, unless both sides
    /// hold the same collection object.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.ChainProjectileAbilityEntry other = obj as global::Sh.Settings.ChainProjectileAbilityEntry;
      if (other == null) return false;
      if (damageReduction_ != other.damageReduction_) {
        if (damageReduction_.Count != other.damageReduction_.Count) {
          return false;
        }
        for (int ix = 0; ix < damageReduction_.Count; ix++) {
          if (damageReduction_[ix] != other.damageReduction_[ix]) {
            return false;
          }
        }
      }
      if (disableReduction_ != other.disableReduction_) {
        if (disableReduction_.Count != other.disableReduction_.Count) {
          return false;
        }
        for (int ix = 0; ix < disableReduction_.Count; ix++) {
          if (disableReduction_[ix] != other.disableReduction_[ix]) {
            return false;
          }
        }
      }
      return true;
    }
    
    /// <summary>
    /// Prints both lists through the generic list overload, damage reduction first.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField<float>("damageReduction", damageReduction_, writer);
      PrintField<float>("disableReduction", disableReduction_, writer);
    }
  }

  #endregion
  
}

#endregion Designer generated code
