/*
 * Holds two immutable protocol-buffer-lite settings messages for a health-changing ability.
 * ChangeHealthAbility carries lists of graded damage and heal modifiers, timing values, effect
 * prefab names and feature flags, and ChangeHealthAbilityEntry carries one set of damage, heal,
 * restriction and bonus values. Each message is built either from explicit values through its
 * public constructor or by decoding a coded input stream through its stream constructor, which
 * Create exposes to the library's parser. Once built, no field changes, and Has... or
 * ...NullOrEmpty properties tell an absent value from a default. WriteTo, CalcSerializedSize,
 * Equals and PrintTo each walk the same fields in field-number order.
 */
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using System.Collections.Generic;
namespace Sh.Settings {
  
  #region Messages
  /// <summary>
  /// An immutable message with eleven fields; singular optional values keep a separate has-flag,
  /// and repeated values are read-only collections that are never null once a constructor finishes
  /// normally.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChangeHealthAbility : pb::GeneratedMessageLite<ChangeHealthAbility> {
    /// <summary>
    /// With every argument null, all four lists become shared empty collections from the cache, the
    /// message and string fields stay null, and every has-flag stays false, so DefaultInstance
    /// reports every field as absent.
    /// </summary>
    private static readonly ChangeHealthAbility defaultInstance = new ChangeHealthAbility(null, null, null, null, null, null, null, null, null, null, null);
    /// <summary>
    /// Reading Abilities.Descriptor forces that type's static initialization before this type is
    /// first used; the comparison result itself is discarded.
    /// </summary>
    static ChangeHealthAbility() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Values are encoded on the wire as varints, so both members take one byte each.
      /// </summary>
      public enum Feature {
        MORTAL_DAMAGE = 0,
        IGNORE_SHIELD_DAMAGE = 1,
      }
      
    }
    #region Extensions

    /// <summary>
    /// Number under which this message is attached as an extension of Ability;
    /// ChangeHealthAbilityEntry uses the same number on AbilityEntry.
    /// </summary>
    public const int ExtFieldNumber = 101;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, ChangeHealthAbility> Ext;
    #endregion
    /// <summary>
    /// The four repeated fields are wrapped or replaced with cached empty collections in both
    /// constructors, so the Count checks in the properties and Equals rely on them being non-null.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifierGroup> damageGrades_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier> healGrades_;
    private readonly global::Sh.Settings.FloatRandom healthRestriction_;
    /// <summary>
    /// Each has-flag records whether its paired value was supplied, because a value of 0 or false
    /// alone cannot show presence.
    /// </summary>
    private readonly bool hasChangeHealthDuration;
    private readonly float changeHealthDuration_;
    private readonly bool hasTickTime;
    private readonly float tickTime_;
    /// <summary>
    /// String fields have no has-flag; null here means the field was not supplied to the value
    /// constructor or not present in the stream.
    /// </summary>
    private readonly string targetEffectPrefab_;
    private readonly bool hasDistributed;
    private readonly bool distributed_;
    private readonly bool hasRelativeCurStat;
    private readonly bool relativeCurStat_;
    private readonly string extraEffectPrefab_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ChangeHealthAbility.Types.Feature> features_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ValueModifierRange> targetHealthDependedDamageBonusGrades_;
    
    /// <summary>
    /// Passing null for a list gives an empty collection, and passing null for a nullable value
    /// leaves its has-flag false and the value at its type default.
    /// </summary>
    public ChangeHealthAbility(
        IList<global::Sh.Settings.DamageValueModifierGroup> _damageGrades,
        IList<global::Sh.Settings.ValueModifier> _healGrades,
        global::Sh.Settings.FloatRandom _healthRestriction,
        float? _changeHealthDuration,
        float? _tickTime,
        string _targetEffectPrefab,
        bool? _distributed,
        bool? _relativeCurStat,
        string _extraEffectPrefab,
        IList<global::Sh.Settings.ChangeHealthAbility.Types.Feature> _features,
        IList<global::Sh.Settings.ValueModifierRange> _targetHealthDependedDamageBonusGrades) {
       // The caller's list is wrapped, not copied, so changes the caller later makes to that list
       // show through this message.
       damageGrades_ = _damageGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifierGroup>(_damageGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifierGroup>();
       healGrades_ = _healGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier>(_healGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>();
       healthRestriction_ = _healthRestriction;
       // Example: passing 2.5f sets changeHealthDuration_ to 2.5 and hasChangeHealthDuration to
       // true; passing null leaves 0 and false.
       if (_changeHealthDuration != null) {changeHealthDuration_=_changeHealthDuration.Value;
        hasChangeHealthDuration=true;}
       if (_tickTime != null) {tickTime_=_tickTime.Value;
        hasTickTime=true;}
       targetEffectPrefab_ = _targetEffectPrefab;
       if (_distributed != null) {distributed_=_distributed.Value;
        hasDistributed=true;}
       if (_relativeCurStat != null) {relativeCurStat_=_relativeCurStat.Value;
        hasRelativeCurStat=true;}
       extraEffectPrefab_ = _extraEffectPrefab;
       features_ = _features != null ? new sco::ReadOnlyCollection<global::Sh.Settings.ChangeHealthAbility.Types.Feature>(_features) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChangeHealthAbility.Types.Feature>();
       targetHealthDependedDamageBonusGrades_ = _targetHealthDependedDamageBonusGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.ValueModifierRange>(_targetHealthDependedDamageBonusGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifierRange>();
      }
    
    /// <summary>
    /// Decodes fields until ReadTag reports no more input, dispatching on the full tag, which is
    /// the field number shifted left three bits plus the wire type.
    /// </summary>
    public ChangeHealthAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is never valid in the protocol-buffer format, so decoding stops with an
          // exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag means this message was embedded as a group, so decoding ends here
            // and the empty-list fallbacks below are not reached.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Any field number or wire type not matched by a case, including fields added later by
            // newer writers, is passed to ParseUnknownField instead of failing.
            ParseUnknownField(input, extensionRegistry,
            tag);
            break;
          }
          // Tag 10 is field 1 with wire type 2 (1 << 3 | 2); tags 18, 26, 50, 74 and 90 follow the
          // same rule for fields 2, 3, 6, 9 and 11.
          case 10: {
            damageGrades_ = input.ReadMessageArray<global::Sh.Settings.DamageValueModifierGroup>(tag, global::Sh.Settings.DamageValueModifierGroup.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            healGrades_ = input.ReadMessageArray<global::Sh.Settings.ValueModifier>(tag, global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            healthRestriction_ = input.ReadMessage<global::Sh.Settings.FloatRandom>(global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 37 is field 4 with wire type 5, a fixed 32-bit float (4 << 3 | 5); ReadFloat's
          // return value becomes the has-flag.
          case 37: {
            hasChangeHealthDuration = input.ReadFloat(out changeHealthDuration_);
            break;
          }
          case 45: {
            hasTickTime = input.ReadFloat(out tickTime_);
            break;
          }
          case 50: {
            input.ReadString(out targetEffectPrefab_);
            break;
          }
          // Tags 56 and 64 are fields 7 and 8 with wire type 0, a varint boolean.
          case 56: {
            hasDistributed = input.ReadBool(out distributed_);
            break;
          }
          case 64: {
            hasRelativeCurStat = input.ReadBool(out relativeCurStat_);
            break;
          }
          case 74: {
            input.ReadString(out extraEffectPrefab_);
            break;
          }
          // Field 10 arrives either as tag 82, the packed length-delimited form, or as tag 80, one
          // varint per element, and both forms go through ReadEnumArray.
          case 82:
          case 80: {
            features_ = input.ReadEnumArray<global::Sh.Settings.ChangeHealthAbility.Types.Feature>(tag);
            break;
          }
          case 90: {
            targetHealthDependedDamageBonusGrades_ = input.ReadMessageArray<global::Sh.Settings.ValueModifierRange>(tag, global::Sh.Settings.ValueModifierRange.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // Repeated fields absent from the stream stay null after the loop, so they are replaced with
      // cached empty collections to keep the never-null rule the properties depend on.
      if (damageGrades_ == null) {
        damageGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifierGroup>();
      }
      if (healGrades_ == null) {
        healGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>();
      }
      if (features_ == null) {
        features_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ChangeHealthAbility.Types.Feature>();
      }
      if (targetHealthDependedDamageBonusGrades_ == null) {
        targetHealthDependedDamageBonusGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifierRange>();
      }
      // Runs after the input has been used up by the loop, confirming the stream ended on a valid
      // boundary.
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Lets the library's parsing code create this message from a stream through an instance,
    /// usually DefaultInstance, without knowing the concrete type.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ChangeHealthAbility(input, extensionRegistry);
    }
    
    public static ChangeHealthAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ChangeHealthAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    /// <summary>
    /// Reads Count directly, since the constructors always leave this list non-null.
    /// </summary>
    public bool DamageGradesNullOrEmpty {
      get { return damageGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifierGroup> DamageGradesList {
      get { return damageGrades_; }
    }
    
    public bool HealGradesNullOrEmpty {
      get { return healGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier> HealGradesList {
      get { return healGrades_; }
    }
    
    /// <summary>
    /// Presence of this message field is the reference itself, so no separate has-flag is stored.
    /// </summary>
    public bool HasHealthRestriction {
      get { return healthRestriction_ != null; }
    }
    public global::Sh.Settings.FloatRandom HealthRestriction {
      get { return healthRestriction_; }
    }
    
    public bool HasChangeHealthDuration {
      get { return hasChangeHealthDuration; }
    }
    public float ChangeHealthDuration {
      get { return changeHealthDuration_; }
    }
    
    public bool HasTickTime {
      get { return hasTickTime; }
    }
    public float TickTime {
      get { return tickTime_; }
    }
    
    /// <summary>
    /// Returns null when the field was never set; no has-flag exists for strings.
    /// </summary>
    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }
    
    public bool HasDistributed {
      get { return hasDistributed; }
    }
    public bool Distributed {
      get { return distributed_; }
    }
    
    public bool HasRelativeCurStat {
      get { return hasRelativeCurStat; }
    }
    public bool RelativeCurStat {
      get { return relativeCurStat_; }
    }
    
    public string ExtraEffectPrefab {
      get { return extraEffectPrefab_; }
    }
    
    public bool FeaturesNullOrEmpty {
      get { return features_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.ChangeHealthAbility.Types.Feature> FeaturesList {
      get { return features_; }
    }
    
    public bool TargetHealthDependedDamageBonusGradesNullOrEmpty {
      get { return targetHealthDependedDamageBonusGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.ValueModifierRange> TargetHealthDependedDamageBonusGradesList {
      get { return targetHealthDependedDamageBonusGrades_; }
    }
    
    /// <summary>
    /// Fields are written in ascending field number; empty lists and unset optional values are
    /// skipped, but both string fields are written on every call.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // The null checks on lists guard a message whose stream decoding ended early at an end-group
      // tag.
      if (damageGrades_ != null && damageGrades_.Count > 0) {
        output.WriteMessageArray(1, damageGrades_);
      }
      if (healGrades_ != null && healGrades_.Count > 0) {
        output.WriteMessageArray(2, healGrades_);
      }
      if (healthRestriction_ != null) {
        output.WriteMessage(3, healthRestriction_);
      }
      if (hasChangeHealthDuration) {
        output.WriteFloat(4, changeHealthDuration_);
      }
      if (hasTickTime) {
        output.WriteFloat(5, tickTime_);
      }
      output.WriteString(6, targetEffectPrefab_);
      if (hasDistributed) {
        output.WriteBool(7, distributed_);
      }
      if (hasRelativeCurStat) {
        output.WriteBool(8, relativeCurStat_);
      }
      output.WriteString(9, extraEffectPrefab_);
      // Uses field number 10; how the elements are laid out is left to WriteEnumArray.
      if (features_.Count > 0) {
        output.WriteEnumArray(10, features_);
      }
      if (targetHealthDependedDamageBonusGrades_ != null && targetHealthDependedDamageBonusGrades_.Count > 0) {
        output.WriteMessageArray(11, targetHealthDependedDamageBonusGrades_);
      }
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Adds up the encoded size of each field that WriteTo would emit, using the same presence
    /// tests and field numbers, so the two methods must be changed together.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (damageGrades_ != null) {
        foreach (global::Sh.Settings.DamageValueModifierGroup element in damageGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (healGrades_ != null) {
        foreach (global::Sh.Settings.ValueModifier element in healGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (healthRestriction_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, healthRestriction_);
      }
      if (hasChangeHealthDuration) {
        size += pb::CodedOutputStream.ComputeFloatSize(4, changeHealthDuration_);
      }
      if (hasTickTime) {
        size += pb::CodedOutputStream.ComputeFloatSize(5, tickTime_);
      }
      // Both strings are counted on every call, matching WriteTo's unconditional writes.
      size += pb::CodedOutputStream.ComputeStringSize(6, targetEffectPrefab_);
      if (hasDistributed) {
        size += pb::CodedOutputStream.ComputeBoolSize(7, distributed_);
      }
      if (hasRelativeCurStat) {
        size += pb::CodedOutputStream.ComputeBoolSize(8, relativeCurStat_);
      }
      size += pb::CodedOutputStream.ComputeStringSize(9, extraEffectPrefab_);
      {
        // Counts each enum value's varint bytes plus one tag byte per element; for [MORTAL_DAMAGE,
        // IGNORE_SHIELD_DAMAGE], dataSize is 1 + 1 = 2 and Count adds 2 more, giving 4.
        int dataSize = 0;
        if (features_.Count > 0) {
          foreach (global::Sh.Settings.ChangeHealthAbility.Types.Feature element in features_) {
            dataSize += pb::CodedOutputStream.ComputeEnumSizeNoTag((int) element);
          }
          size += dataSize;
          // One byte per element is the size of tag 80, which fits in a single varint byte.
          size += features_.Count;
        }
      }
      if (targetHealthDependedDamageBonusGrades_ != null) {
        foreach (global::Sh.Settings.ValueModifierRange element in targetHealthDependedDamageBonusGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(11, element);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares field by field and returns false at the first difference; lists are equal when they
    /// are the same instance or have equal elements in the same order.
    /// </summary>
    public override bool Equals(object obj) {
      ChangeHealthAbility other = obj as ChangeHealthAbility;
      if (other == null) {return false;}

      // The reference test lets two messages that share the same cached empty collection skip the
      // element loop.
      if (damageGrades_ != other.damageGrades_) {
        if (damageGrades_.Count != other.damageGrades_.Count) { return false; }
        for (int ix=0; ix < damageGrades_.Count; ix++) {
          if (!damageGrades_[ix].Equals(other.damageGrades_[ix])) return false;
        }
      }
      if (healGrades_ != other.healGrades_) {
        if (healGrades_.Count != other.healGrades_.Count) { return false; }
        for (int ix=0; ix < healGrades_.Count; ix++) {
          if (!healGrades_[ix].Equals(other.healGrades_[ix])) return false;
        }
      }
      // A null message field equals only another null; otherwise the comparison is left to the
      // field type's Equals.
      if (healthRestriction_ == null) {
        if (other.healthRestriction_ != null) return false;
      } else {
        if (!healthRestriction_.Equals(other.healthRestriction_)) return false;
      }
      // Values are compared only when both sides have the field set, so two unset fields are equal
      // even if their stored values differ; float.Equals treats NaN as equal to NaN.
      if (hasChangeHealthDuration != other.hasChangeHealthDuration ||
          (hasChangeHealthDuration && !changeHealthDuration_.Equals(other.changeHealthDuration_))) return false;
      if (hasTickTime != other.hasTickTime ||
          (hasTickTime && !tickTime_.Equals(other.tickTime_))) return false;
      // On strings, != compares contents, so two equal strings held in different instances count
      // as the same.
      if (targetEffectPrefab_ != other.targetEffectPrefab_) return false;
      if (hasDistributed != other.hasDistributed ||
          (hasDistributed && !distributed_.Equals(other.distributed_))) return false;
      if (hasRelativeCurStat != other.hasRelativeCurStat ||
          (hasRelativeCurStat && !relativeCurStat_.Equals(other.relativeCurStat_))) return false;
      if (extraEffectPrefab_ != other.extraEffectPrefab_) return false;
      // Feature elements are enum values, so != compares their numeric values directly.
      if (features_ != other.features_) {
        if (features_.Count != other.features_.Count) { return false; }
        for (int ix=0; ix < features_.Count; ix++) {
          if (features_[ix] != other.features_[ix]) return false;
        }
      }
      if (targetHealthDependedDamageBonusGrades_ != other.targetHealthDependedDamageBonusGrades_) {
        if (targetHealthDependedDamageBonusGrades_.Count != other.targetHealthDependedDamageBonusGrades_.Count) { return false; }
        for (int ix=0; ix < targetHealthDependedDamageBonusGrades_.Count; ix++) {
          if (!targetHealthDependedDamageBonusGrades_[ix].Equals(other.targetHealthDependedDamageBonusGrades_[ix])) return false;
        }
      }
      return true;
    }
    
    /// <summary>
    /// Prints each field under its wire name; for the two strings the presence argument is always
    /// true, so they are printed even when null.
    /// </summary>
    public override void PrintTo(System.Text.StringBuilder writer) {
      PrintField("damageGrades", damageGrades_, writer);
      PrintField("healGrades", healGrades_, writer);
      PrintField("healthRestriction", HasHealthRestriction, healthRestriction_, writer);
      PrintField("changeHealthDuration", hasChangeHealthDuration, changeHealthDuration_, writer);
      PrintField("tickTime", hasTickTime, tickTime_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
      PrintField("distributed", hasDistributed, distributed_, writer);
      PrintField("relativeCurStat", hasRelativeCurStat, relativeCurStat_, writer);
      PrintField("extraEffectPrefab", true, extraEffectPrefab_, writer);
      PrintField("features", features_, writer);
      PrintField("targetHealthDependedDamageBonusGrades", targetHealthDependedDamageBonusGrades_, writer);
    }
  }
  
  /// <summary>
  /// A single entry holding one damage list, one heal modifier, a float restriction and one bonus
  /// range, in place of the graded lists and FloatRandom restriction of ChangeHealthAbility.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChangeHealthAbilityEntry : pb::GeneratedMessageLite<ChangeHealthAbilityEntry> {
    /// <summary>
    /// With every argument null, damage_ is a shared empty collection, the three other fields are
    /// absent, and hasHealthRestriction is false.
    /// </summary>
    private static readonly ChangeHealthAbilityEntry defaultInstance = new ChangeHealthAbilityEntry(null, null, null, null);
    static ChangeHealthAbilityEntry() {
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }
    
    #region Extensions

    public const int ExtFieldNumber = 101;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, ChangeHealthAbilityEntry> Ext;
    #endregion
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifier> damage_;
    private readonly global::Sh.Settings.ValueModifier heal_;
    /// <summary>
    /// Here the restriction is a plain float with a has-flag, while ChangeHealthAbility stores it
    /// as a FloatRandom message.
    /// </summary>
    private readonly bool hasHealthRestriction;
    private readonly float healthRestriction_;
    private readonly global::Sh.Settings.ValueModifierRange targetHealthDependedDamageBonus_;
    
    public ChangeHealthAbilityEntry(
        IList<global::Sh.Settings.DamageValueModifier> _damage,
        global::Sh.Settings.ValueModifier _heal,
        float? _healthRestriction,
        global::Sh.Settings.ValueModifierRange _targetHealthDependedDamageBonus) {
       // As in ChangeHealthAbility, a non-null list is wrapped without copying, and a null list
       // becomes the cached empty collection.
       damage_ = _damage != null ? new sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifier>(_damage) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifier>();
       heal_ = _heal;
       if (_healthRestriction != null) {healthRestriction_=_healthRestriction.Value;
        hasHealthRestriction=true;}
       targetHealthDependedDamageBonus_ = _targetHealthDependedDamageBonus;
      }
    
    /// <summary>
    /// Same decoding loop as ChangeHealthAbility; only fields 1, 2, 3 and 5 are recognized, so any
    /// field 4 tag goes to ParseUnknownField.
    /// </summary>
    public ChangeHealthAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            ParseUnknownField(input, extensionRegistry,
            tag);
            break;
          }
          case 10: {
            damage_ = input.ReadMessageArray<global::Sh.Settings.DamageValueModifier>(tag, global::Sh.Settings.DamageValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            heal_ = input.ReadMessage<global::Sh.Settings.ValueModifier>(global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
          // Tag 29 is field 3 with wire type 5 (3 << 3 | 5), a fixed 32-bit float.
          case 29: {
            hasHealthRestriction = input.ReadFloat(out healthRestriction_);
            break;
          }
          // Tag 42 is field 5 with wire type 2 (5 << 3 | 2), an embedded ValueModifierRange
          // message.
          case 42: {
            targetHealthDependedDamageBonus_ = input.ReadMessage<global::Sh.Settings.ValueModifierRange>(global::Sh.Settings.ValueModifierRange.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // Only damage_ is repeated, so it alone needs the empty-collection fallback.
      if (damage_ == null) {
        damage_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.DamageValueModifier>();
      }
      input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ChangeHealthAbilityEntry(input, extensionRegistry);
    }
    
    public static ChangeHealthAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ChangeHealthAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    
    public bool DamageNullOrEmpty {
      get { return damage_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.DamageValueModifier> DamageList {
      get { return damage_; }
    }
    
    /// <summary>
    /// Message-typed fields use a null test for presence, while HealthRestriction uses its stored
    /// flag.
    /// </summary>
    public bool HasHeal {
      get { return heal_ != null; }
    }
    public global::Sh.Settings.ValueModifier Heal {
      get { return heal_; }
    }
    
    public bool HasHealthRestriction {
      get { return hasHealthRestriction; }
    }
    public float HealthRestriction {
      get { return healthRestriction_; }
    }
    
    public bool HasTargetHealthDependedDamageBonus {
      get { return targetHealthDependedDamageBonus_ != null; }
    }
    public global::Sh.Settings.ValueModifierRange TargetHealthDependedDamageBonus {
      get { return targetHealthDependedDamageBonus_; }
    }
    
    /// <summary>
    /// Writes fields 1, 2, 3 and 5 in that order, skipping the empty list and any absent value.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (damage_ != null && damage_.Count > 0) {
        output.WriteMessageArray(1, damage_);
      }
      if (heal_ != null) {
        output.WriteMessage(2, heal_);
      }
      if (hasHealthRestriction) {
        output.WriteFloat(3, healthRestriction_);
      }
      if (targetHealthDependedDamageBonus_ != null) {
        output.WriteMessage(5, targetHealthDependedDamageBonus_);
      }
    }

    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// Mirrors WriteTo's presence tests and field numbers, so the size it returns matches the bytes
    /// WriteTo emits.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (damage_ != null) {
        foreach (global::Sh.Settings.DamageValueModifier element in damage_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (heal_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, heal_);
      }
      if (hasHealthRestriction) {
        size += pb::CodedOutputStream.ComputeFloatSize(3, healthRestriction_);
      }
      if (targetHealthDependedDamageBonus_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(5, targetHealthDependedDamageBonus_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Follows the same rules as ChangeHealthAbility.Equals: list reference shortcut, null-aware
    /// message comparison, and values compared only when both has-flags are set.
    /// </summary>
    public override bool Equals(object obj) {
      ChangeHealthAbilityEntry other = obj as ChangeHealthAbilityEntry;
      if (other == null) {return false;}

      if (damage_ != other.damage_) {
        if (damage_.Count != other.damage_.Count) { return false; }
        for (int ix=0; ix < damage_.Count; ix++) {
          if (!damage_[ix].Equals(other.damage_[ix])) return false;
        }
      }
      if (heal_ == null) {
        if (other.heal_ != null) return false;
      } else {
        if (!heal_.Equals(other.heal_)) return false;
      }
      if (hasHealthRestriction != other.hasHealthRestriction ||
          (hasHealthRestriction && !healthRestriction_.Equals(other.healthRestriction_))) return false;
      if (targetHealthDependedDamageBonus_ == null) {
        if (other.targetHealthDependedDamageBonus_ != null) return false;
      } else {
        if (!targetHealthDependedDamageBonus_.Equals(other.targetHealthDependedDamageBonus_)) return false;
      }
      return true;
    }
    
    /// <summary>
    /// Message fields pass their Has... property as presence, and the float passes its stored flag.
    /// </summary>
    public override void PrintTo(System.Text.StringBuilder writer) {
      PrintField("damage", damage_, writer);
      PrintField("heal", HasHeal, heal_, writer);
      PrintField("healthRestriction", hasHealthRestriction, healthRestriction_, writer);
      PrintField("targetHealthDependedDamageBonus", HasTargetHealthDependedDamageBonus, targetHealthDependedDamageBonus_, writer);
    }
  }
  
  #endregion
  
  #region Services
  #endregion
  
}

#endregion Designer generated code
