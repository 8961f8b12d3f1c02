/*
 * Defines five immutable protocol-buffer lite message types for ability settings: summon, shield
 * and teleport payloads that attach as extensions to either Ability or AbilityEntry messages. Each
 * type is built in one of two ways: from constructor arguments, or by parsing an ICodedInputStream
 * tag by tag. After that it exposes only read-only getters. WriteTo emits fields in ascending
 * field-number order, and SerializedSize recomputes the byte count on every call using the same
 * per-field rules. Optional scalars carry a separate has-flag that gates writing, equality and
 * printing.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;

namespace Sh.Settings {
  /// <summary>
  /// Entry-side summon payload holding a single repeated field (number 2) of SummonInfo messages
  /// and no scalars.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SummonAbilityEntry : pb::GeneratedMessageLite<SummonAbilityEntry> {
    /// <summary>
    /// The shared default passes a null list, so the constructor substitutes the cached empty
    /// collection and the default reports zero summon infos.
    /// </summary>
    private static readonly SummonAbilityEntry defaultInstance = new SummonAbilityEntry(default(scg::IList<global::Sh.Settings.SummonInfo>));
    /// <summary>
    /// Comparing the descriptor to null discards the result. The point is the access itself, which
    /// makes the Abilities type finish static initialization before this type's static members are
    /// used.
    /// </summary>
    static SummonAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Extension number 105 on AbilityEntry. The shield and teleport pairs reuse 106 and 108 on
    /// both Ability and AbilityEntry, which do not clash because each pair extends a different
    /// containing message.
    /// </summary>
    public const int ExtFieldNumber = 105;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.SummonAbilityEntry> Ext;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.SummonInfo> summonInfo_;
    /// <summary>
    /// A non-null list is wrapped in a ReadOnlyCollection rather than copied, so later changes the
    /// caller makes to that list show through this message.
    /// </summary>
    public SummonAbilityEntry(scg::IList<global::Sh.Settings.SummonInfo> _summonInfo) {
      summonInfo_ = _summonInfo != null ? new sco::ReadOnlyCollection<global::Sh.Settings.SummonInfo>(_summonInfo) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.SummonInfo>();
    }
    /// <summary>
    /// Reads tags until ReadTag reports end of input. Each wire tag is the field number shifted
    /// left three bits, ORed with the wire type.
    /// </summary>
    public SummonAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is never valid on the wire, so parsing stops with an exception instead of
          // looping on it.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag means this message was embedded as a group, so parsing returns at
            // once and skips the empty-list substitution below.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags this type does not recognize are handed to the base class instead of being
            // dropped.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // 18 is (2 << 3) | 2: field 2, length-delimited, matching the field number WriteTo uses.
          case 18: {
            summonInfo_ = input.ReadMessageArray<global::Sh.Settings.SummonInfo>(tag, global::Sh.Settings.SummonInfo.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // If no summon-info tag appeared, the field is still null here, so it is replaced with the
      // cached empty collection before the getters use Count.
      if (summonInfo_ == null) {
          summonInfo_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.SummonInfo>();
      }
      input.CheckLastTagZero();
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SummonAbilityEntry(input, extensionRegistry);
    }

    public static SummonAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SummonAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool SummonInfoNullOrEmpty {
      get { return summonInfo_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.SummonInfo> SummonInfoList {
      get { return summonInfo_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      // The size result is discarded here; writing does not depend on it.
      CalcSerializedSize();
      // An empty list writes nothing, so an empty message serializes to zero bytes.
      if (summonInfo_ != null && summonInfo_.Count > 0) {
        output.WriteMessageArray(2, summonInfo_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sums the tag, length prefix and body for each element; a null or empty list contributes 0.
    /// </summary>
    private int CalcSerializedSize() {
      int output = 0;
      if (summonInfo_ != null) {
        foreach (global::Sh.Settings.SummonInfo element in summonInfo_) {
          output += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      return output;
    }

    /// <summary>
    /// Every instance returns the same constant, which stays consistent with Equals because equal
    /// messages then always share a hash.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      SummonAbilityEntry other = obj as SummonAbilityEntry;
      if (other == null) return false;
      // The element loop is skipped when both sides hold the same collection object. Otherwise
      // counts must match and elements are compared pairwise in order, so the same infos in a
      // different order compare unequal.
      if (summonInfo_ != other.summonInfo_) {
        if (summonInfo_.Count != other.summonInfo_.Count) {
          return false;
        }
        for (int i = 0; i < summonInfo_.Count; i++) {
          if (!summonInfo_[i].Equals(other.summonInfo_[i])) {
            return false;
          }
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("summonInfo", summonInfo_, writer);
    }
  }
  
  /// <summary>
  /// Ability-side shield settings: a repeated list of damage-modifier groups, an optional shield
  /// duration tracked by a has-flag, and an effect prefab string.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ShieldAbility : pb::GeneratedMessageLite<ShieldAbility> {
    /// <summary>
    /// The default has no groups, a 0F duration and a null prefab. Passing 0F fills the nullable
    /// parameter, so hasShieldDuration is true on the default instance.
    /// </summary>
    private static readonly ShieldAbility defaultInstance = new ShieldAbility(default(scg::IList<global::Sh.Settings.DamageValueModifierGroup>), 0F, default(string));
    static ShieldAbility() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public const int ExtFieldNumber = 106;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.ShieldAbility> Ext;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifierGroup> absorbDamageGrades_;
    /// <summary>
    /// Tracks presence separately from the value, so a duration explicitly set to 0 can be told
    /// apart from an absent one.
    /// </summary>
    private readonly bool hasShieldDuration;
    private readonly float shieldDuration_;
    private readonly string targetEffectPrefab_;
    /// <summary>
    /// A null _shieldDuration leaves the flag false and the value at 0; a non-null one sets both.
    /// </summary>
    public ShieldAbility(scg::IList<global::Sh.Settings.DamageValueModifierGroup> _absorbDamageGrades, float? _shieldDuration, string _targetEffectPrefab) {
      absorbDamageGrades_ = _absorbDamageGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifierGroup>(_absorbDamageGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifierGroup>();
      if (_shieldDuration != null) {
        shieldDuration_ = _shieldDuration.Value;
        hasShieldDuration = true;
      }
      targetEffectPrefab_ = _targetEffectPrefab;
    }
    public ShieldAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 10 is field 1, length-delimited: one absorb-damage group message.
          case 10: {
            absorbDamageGrades_ = input.ReadMessageArray<global::Sh.Settings.DamageValueModifierGroup>(tag, global::Sh.Settings.DamageValueModifierGroup.DefaultInstance, extensionRegistry);
            break;
          }
          // 21 is (2 << 3) | 5: field 2 as a 32-bit fixed float. The flag takes ReadFloat's return
          // value, so it records whether the float was read.
          case 21: {
            hasShieldDuration = input.ReadFloat(out shieldDuration_);
            break;
          }
          // 26 is field 3, length-delimited: the prefab string. If this tag never appears,
          // targetEffectPrefab_ keeps its default value.
          case 26: {
            input.ReadString(out targetEffectPrefab_);
            break;
          }
        }
      }
      // Substitutes the cached empty collection when no group tag was read, so the list getters
      // never see null on this path.
      if (absorbDamageGrades_ == null) {
          absorbDamageGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifierGroup>();
      }
      input.CheckLastTagZero();
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ShieldAbility(input, extensionRegistry);
    }

    public static ShieldAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ShieldAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool AbsorbDamageGradesNullOrEmpty {
      get { return absorbDamageGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifierGroup> AbsorbDamageGradesList {
      get { return absorbDamageGrades_; }
    }
    
    public bool HasShieldDuration {
      get { return hasShieldDuration; }
    }
    public float ShieldDuration {
      get { return shieldDuration_; }
    }

    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }
    
    
    /// <summary>
    /// The duration is written only when flagged, but field 3 is written on every call, unlike the
    /// optional duration.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (absorbDamageGrades_ != null && absorbDamageGrades_.Count > 0) {
        output.WriteMessageArray(1, absorbDamageGrades_);
      }
      if (hasShieldDuration) {
        output.WriteFloat(2, shieldDuration_);
      }
      output.WriteString(3, targetEffectPrefab_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Worked example: no groups, a duration set, and prefab "ab" gives 0 + 5 (one tag byte plus
    /// four float bytes) + 4 (tag, length and two bytes) = 9.
    /// </summary>
    private int CalcSerializedSize() {
      int output = 0;
      if (absorbDamageGrades_ != null) {
        foreach (global::Sh.Settings.DamageValueModifierGroup element in absorbDamageGrades_) {
          output += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (hasShieldDuration) {
        output += pb::CodedOutputStream.ComputeFloatSize(2, shieldDuration_);
      }
      output += pb::CodedOutputStream.ComputeStringSize(3, targetEffectPrefab_);
      return output;
    }

    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ShieldAbility other = obj as ShieldAbility;
      if (other == null) return false;
      if (absorbDamageGrades_ != other.absorbDamageGrades_) {
        if (absorbDamageGrades_.Count != other.absorbDamageGrades_.Count) {
          return false;
        }
        for (int i = 0; i < absorbDamageGrades_.Count; i++) {
          if (!absorbDamageGrades_[i].Equals(other.absorbDamageGrades_[i])) {
            return false;
          }
        }
      }
      // Durations are compared only when both sides have the flag set, so two messages without a
      // duration are equal whatever their stored float.
      if (hasShieldDuration != other.hasShieldDuration || hasShieldDuration && !shieldDuration_.Equals(other.shieldDuration_)) return false;
      // String != compares by value in C#, so distinct string objects with the same text compare
      // equal.
      if (targetEffectPrefab_ != other.targetEffectPrefab_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("absorbDamageGrades", absorbDamageGrades_, writer);
      // Passing the has-flag lets PrintField leave out an absent duration. The prefab line passes
      // true, so it is always printed.
      PrintField("shieldDuration", hasShieldDuration, shieldDuration_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
    }
  }
  
  /// <summary>
  /// Entry-side shield payload: a single repeated field 1 of individual DamageValueModifier
  /// messages, in contrast to the grouped list on ShieldAbility.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ShieldAbilityEntry : pb::GeneratedMessageLite<ShieldAbilityEntry> {
    private static readonly ShieldAbilityEntry defaultInstance = new ShieldAbilityEntry(default(scg::IList<global::Sh.Settings.DamageValueModifier>));
    static ShieldAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public const int ExtFieldNumber = 106;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.ShieldAbilityEntry> Ext;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifier> absorbDamage_;
    public ShieldAbilityEntry(scg::IList<global::Sh.Settings.DamageValueModifier> _absorbDamage) {
      // As in the other types, a null list becomes the cached empty collection, and a non-null one
      // is wrapped rather than copied.
      absorbDamage_ = _absorbDamage != null ? new sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifier>(_absorbDamage) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifier>();
    }
    public ShieldAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 10 is field 1, length-delimited: one DamageValueModifier.
          case 10: {
            absorbDamage_ = input.ReadMessageArray<global::Sh.Settings.DamageValueModifier>(tag, global::Sh.Settings.DamageValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Substitutes the empty collection when the input held no modifier tags.
      if (absorbDamage_ == null) {
          absorbDamage_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifier>();
      }
      input.CheckLastTagZero();
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ShieldAbilityEntry(input, extensionRegistry);
    }

    public static ShieldAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ShieldAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool AbsorbDamageNullOrEmpty {
      get { return absorbDamage_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifier> AbsorbDamageList {
      get { return absorbDamage_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Nothing is written for an empty list, so SerializedSize is then 0.
      if (absorbDamage_ != null && absorbDamage_.Count > 0) {
        output.WriteMessageArray(1, absorbDamage_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int output = 0;
      if (absorbDamage_ != null) {
        foreach (global::Sh.Settings.DamageValueModifier element in absorbDamage_) {
          output += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      return output;
    }

    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ShieldAbilityEntry other = obj as ShieldAbilityEntry;
      if (other == null) return false;
      // Same pairwise ordered comparison as the other list fields: a shared reference skips the
      // loop, then counts, then elements in order.
      if (absorbDamage_ != other.absorbDamage_) {
        if (absorbDamage_.Count != other.absorbDamage_.Count) {
          return false;
        }
        for (int i = 0; i < absorbDamage_.Count; i++) {
          if (!absorbDamage_[i].Equals(other.absorbDamage_[i])) {
            return false;
          }
        }
      }
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("absorbDamage", absorbDamage_, writer);
    }
  }
  
  /// <summary>
  /// Ability-side teleport settings with five fields: target settings (1), teleport duration (2),
  /// optional target area (3), return-duration grades (4) and an effect prefab (5).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TeleportAbility : pb::GeneratedMessageLite<TeleportAbility> {
    /// <summary>
    /// Leaves teleportDuration_ at 0, hasTargetArea false and the prefab null, but sets both lists
    /// to cached empties so their Count getters work.
    /// </summary>
    private TeleportAbility() {
      targetSettings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TargetSettings>();
      returnDurationGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
    }
    /// <summary>
    /// The default passes 0F for the nullable target area, so hasTargetArea is true on the default
    /// instance; the teleport duration is also 0.
    /// </summary>
    private static readonly TeleportAbility defaultInstance = new TeleportAbility(0F, default(scg::IList<global::Sh.Settings.TargetSettings>), 0F, default(scg::IList<global::Sh.Settings.FloatRandom>), default(string));
    static TeleportAbility() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public const int ExtFieldNumber = 108;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.TeleportAbility> Ext;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.TargetSettings> targetSettings_;
    /// <summary>
    /// Has no presence flag: an input without tag 21 leaves it at 0, and WriteTo always writes it.
    /// </summary>
    private readonly float teleportDuration_;
    private readonly bool hasTargetArea;
    private readonly float targetArea_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> returnDurationGrades_;
    private readonly string targetEffectPrefab_;
    /// <summary>
    /// Parameter order differs from field-number order: teleport duration comes first here but is
    /// field 2 on the wire.
    /// </summary>
    public TeleportAbility(float _teleportDuration, scg::IList<global::Sh.Settings.TargetSettings> _targetSettings, float? _targetArea, scg::IList<global::Sh.Settings.FloatRandom> _returnDurationGrades, string _targetEffectPrefab) {
      targetSettings_ = _targetSettings != null ? new sco::ReadOnlyCollection<global::Sh.Settings.TargetSettings>(_targetSettings) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TargetSettings>();
      teleportDuration_ = _teleportDuration;
      if (_targetArea != null) {
        targetArea_ = _targetArea.Value;
        hasTargetArea = true;
      }
      returnDurationGrades_ = _returnDurationGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_returnDurationGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      targetEffectPrefab_ = _targetEffectPrefab;
    }
    public TeleportAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 10 is field 1, length-delimited: one TargetSettings message.
          case 10: {
            targetSettings_ = input.ReadMessageArray<global::Sh.Settings.TargetSettings>(tag, global::Sh.Settings.TargetSettings.DefaultInstance, extensionRegistry);
            break;
          }
          // 21 is field 2 as a fixed 32-bit float. Unlike the target area, the read's return value
          // is ignored because there is no flag to set.
          case 21: {
            input.ReadFloat(out teleportDuration_);
            break;
          }
          // 29 is (3 << 3) | 5: field 3 as a float, with presence recorded in hasTargetArea.
          case 29: {
            hasTargetArea = input.ReadFloat(out targetArea_);
            break;
          }
          // 34 is (4 << 3) | 2: field 4, length-delimited: one FloatRandom grade.
          case 34: {
            returnDurationGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            break;
          }
          // 42 is (5 << 3) | 2: field 5, the prefab string.
          case 42: {
            input.ReadString(out targetEffectPrefab_);
            break;
          }
        }
      }
      // Both lists are checked separately because either may be absent from the input
      // independently of the other.
      if (targetSettings_ == null) {
          targetSettings_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.TargetSettings>();
      }
      if (returnDurationGrades_ == null) {
          returnDurationGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      }
      input.CheckLastTagZero();
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TeleportAbility(input, extensionRegistry);
    }

    public static TeleportAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TeleportAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool TargetSettingsNullOrEmpty {
      get { return targetSettings_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.TargetSettings> TargetSettingsList {
      get { return targetSettings_; }
    }
    
    public float TeleportDuration {
      get { return teleportDuration_; }
    }

    
    public bool HasTargetArea {
      get { return hasTargetArea; }
    }
    public float TargetArea {
      get { return targetArea_; }
    }

    public bool ReturnDurationGradesNullOrEmpty {
      get { return returnDurationGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> ReturnDurationGradesList {
      get { return returnDurationGrades_; }
    }
    
    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }
    
    
    /// <summary>
    /// Field 2 is written unconditionally, even at 0, while field 3 depends on its flag and the
    /// lists are skipped when empty.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (targetSettings_ != null && targetSettings_.Count > 0) {
        output.WriteMessageArray(1, targetSettings_);
      }
      output.WriteFloat(2, teleportDuration_);
      if (hasTargetArea) {
        output.WriteFloat(3, targetArea_);
      }
      if (returnDurationGrades_ != null && returnDurationGrades_.Count > 0) {
        output.WriteMessageArray(4, returnDurationGrades_);
      }
      output.WriteString(5, targetEffectPrefab_);
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Worked example: no target settings, teleport duration set, no target area, two grades of 3
    /// body bytes each, and prefab "ab" gives 0 + 5 + 0 + 2 × (1 + 1 + 3) + 4 = 19.
    /// </summary>
    private int CalcSerializedSize() {
      int output = 0;
      if (targetSettings_ != null) {
        foreach (global::Sh.Settings.TargetSettings element in targetSettings_) {
          output += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      // Always adds five bytes for field 2, matching the unconditional write in WriteTo.
      output += pb::CodedOutputStream.ComputeFloatSize(2, teleportDuration_);
      if (hasTargetArea) {
        output += pb::CodedOutputStream.ComputeFloatSize(3, targetArea_);
      }
      if (returnDurationGrades_ != null) {
        foreach (global::Sh.Settings.FloatRandom element in returnDurationGrades_) {
          output += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      output += pb::CodedOutputStream.ComputeStringSize(5, targetEffectPrefab_);
      return output;
    }

    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      TeleportAbility other = obj as TeleportAbility;
      if (other == null) return false;
      if (targetSettings_ != other.targetSettings_) {
        if (targetSettings_.Count != other.targetSettings_.Count) {
          return false;
        }
        for (int i = 0; i < targetSettings_.Count; i++) {
          if (!targetSettings_[i].Equals(other.targetSettings_[i])) {
            return false;
          }
        }
      }
      // The teleport duration uses the float != operator, while the target area below uses
      // float.Equals, and only when both sides have it set.
      if (teleportDuration_ != other.teleportDuration_) return false;
      if (hasTargetArea != other.hasTargetArea || hasTargetArea && !targetArea_.Equals(other.targetArea_)) return false;
      if (returnDurationGrades_ != other.returnDurationGrades_) {
        if (returnDurationGrades_.Count != other.returnDurationGrades_.Count) {
          return false;
        }
        for (int i = 0; i < returnDurationGrades_.Count; i++) {
          if (!returnDurationGrades_[i].Equals(other.returnDurationGrades_[i])) {
            return false;
          }
        }
      }
      if (targetEffectPrefab_ != other.targetEffectPrefab_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("targetSettings", targetSettings_, writer);
      // Passing true prints the teleport duration every time, mirroring its unconditional
      // serialization.
      PrintField("teleportDuration", true, teleportDuration_, writer);
      PrintField("targetArea", hasTargetArea, targetArea_, writer);
      PrintField("returnDurationGrades", returnDurationGrades_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
    }
  }

  /// <summary>
  /// Entry-side teleport payload carrying only an optional return duration (field 1), tracked with
  /// a has-flag.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TeleportAbilityEntry : pb::GeneratedMessageLite<TeleportAbilityEntry> {
    /// <summary>
    /// The default passes 0F, which is non-null, so the default instance reports HasReturnDuration
    /// as true with a value of 0.
    /// </summary>
    private static readonly TeleportAbilityEntry defaultInstance = new TeleportAbilityEntry(0F);
    static TeleportAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    public const int ExtFieldNumber = 108;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.TeleportAbilityEntry> Ext;
    private readonly bool hasReturnDuration;
    private readonly float returnDuration_;
    /// <summary>
    /// A null argument leaves both the flag and the value at their defaults.
    /// </summary>
    public TeleportAbilityEntry(float? _returnDuration) {
      if (_returnDuration != null) {
        returnDuration_ = _returnDuration.Value;
        hasReturnDuration = true;
      }
    }
    public TeleportAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 13 is (1 << 3) | 5: field 1 as a fixed 32-bit float. The flag comes from ReadFloat's
          // return value.
          case 13: {
            hasReturnDuration = input.ReadFloat(out returnDuration_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TeleportAbilityEntry(input, extensionRegistry);
    }

    public static TeleportAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TeleportAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public bool HasReturnDuration {
      get { return hasReturnDuration; }
    }
    public float ReturnDuration {
      get { return returnDuration_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (hasReturnDuration) {
        output.WriteFloat(1, returnDuration_);
      }
    }
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Either 0 bytes when the flag is clear, or 5 bytes when set: one tag byte plus four float
    /// bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int output = 0;
      if (hasReturnDuration) {
        output += pb::CodedOutputStream.ComputeFloatSize(1, returnDuration_);
      }
      return output;
    }

    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      TeleportAbilityEntry other = obj as TeleportAbilityEntry;
      if (other == null) return false;
      // Instances without a return duration compare equal regardless of the stored float;
      // instances with one must match by float.Equals.
      if (hasReturnDuration != other.hasReturnDuration || hasReturnDuration && !returnDuration_.Equals(other.returnDuration_)) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("returnDuration", hasReturnDuration, returnDuration_, writer);
    }
  }
}
