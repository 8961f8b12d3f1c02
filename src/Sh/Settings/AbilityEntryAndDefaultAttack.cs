/*
 * Three immutable protocol-buffer lite messages for ability settings, each built either from
 * explicit values or by reading a coded stream tag by tag, then read through getters, written back
 * under the same field numbers, sized, compared by value and printed. AbilityEntry nests further
 * AbilityEntry messages as sub-abilities and accepts extensions; DefaultAttackAbilityEntry
 * declares an extension at field 100 of AbilityEntry, and DefaultAttackAbility one at field 100 of
 * Ability. Each optional scalar carries a separate has-flag, set only when a value is passed or
 * read from the stream. Repeated fields fall back to a cached empty read-only collection when
 * nothing is supplied.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings
{

  /// <summary>
  /// One ability reference in a settings tree: an id, an optional use chance and any number of
  /// child entries of the same type, plus extension fields that the inherited machinery reads and
  /// writes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AbilityEntry : pb::ExtendableMessageLite<AbilityEntry> {
    /// <summary>
    /// Shared all-defaults instance, built by the static constructor and used as the prototype when
    /// parsing nested entries.
    /// </summary>
    private static readonly AbilityEntry defaultInstance;
    private AbilityEntry() {
      subAbilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityEntry>();
    }
    private readonly int abilityId_;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.AbilityEntry> subAbilities_;
    /// <summary>
    /// Tracks presence separately from the value, so a use chance of 0 can be told apart from one
    /// that was never set.
    /// </summary>
    private readonly bool hasUseChance;
    private readonly float useChance_;

    /// <summary>
    /// A null list becomes the cached empty collection; a non-null list is wrapped read-only rather
    /// than copied. A null use chance leaves the flag false and the value at 0.
    /// </summary>
    public AbilityEntry(int _abilityId, global::System.Collections.Generic.IList<global::Sh.Settings.AbilityEntry> _subAbilities, float? _useChance) {
      abilityId_ = _abilityId;
      subAbilities_ = _subAbilities != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.AbilityEntry>(_subAbilities) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityEntry>();
      // Example: passing 0.5f stores 0.5 and sets the flag; passing null keeps both at their
      // defaults.
      if (_useChance != null) {
        useChance_ = _useChance.Value;
        hasUseChance = true;
      }
    }

    /// <summary>
    /// Reads fields until the stream reports no more tags or an end-group tag is met. Each tag
    /// packs the field number and wire type as (field &lt;&lt; 3) | type.
    /// </summary>
    public AbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Example: field 3 as a 32-bit float is (3 << 3) | 5 = 29, and field 1 as a varint is (1
        // << 3) | 0 = 8.
        switch (tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message inside an enclosing group, so parsing stops
            // before the empty-list fallback below.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Every other tag, including extension field 100 used by DefaultAttackAbilityEntry, is
            // handed to the inherited unknown-field handling with the registry.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out abilityId_);
            break;
          }
          case 18: {
            // Sub-entries are parsed recursively, with the default instance as the prototype for
            // each element.
            subAbilities_ = input.ReadMessageArray(tag, DefaultInstance, extensionRegistry);
            break;
          }
          case 29: {
            // The presence flag takes whatever ReadFloat returns, so it follows the outcome of the
            // read rather than being set to true unconditionally.
            hasUseChance = input.ReadFloat(out useChance_);
            break;
          }
        }
      }
      // Ensures the list getters and Count checks see a collection when field 2 never appeared.
      if (subAbilities_ == null) {
        subAbilities_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.AbilityEntry>();
      }
      input.CheckLastTagZero();
    }
    static AbilityEntry() {
      // The default instance passes 0f rather than null, so its HasUseChance is true with a value
      // of 0.
      defaultInstance = new AbilityEntry(0, null, 0f);
      // The comparison result is discarded; the statement only evaluates Abilities.Descriptor,
      // which triggers that class's static initialization.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AbilityEntry(input, extensionRegistry);
    }

    public static AbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }

    public override AbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public int AbilityId {
      get { return abilityId_; }
    }

    /// <summary>
    /// Only checks Count, so it relies on the field holding a collection, which both constructors
    /// set up in their normal paths.
    /// </summary>
    public bool SubAbilitiesNullOrEmpty {
      get { return subAbilities_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.AbilityEntry> SubAbilitiesList {
      get { return subAbilities_; }
    }

    public bool HasUseChance {
      get { return hasUseChance; }
    }
    public float UseChance {
      get { return useChance_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
          pb::ExtendableMessageLite<AbilityEntry>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      // The id has no presence flag and is written every time, even when it is 0.
      output.WriteInt32(1, abilityId_);
      // An empty sub-ability list writes nothing, so it round-trips as the cached empty
      // collection.
      if(subAbilities_ != null && subAbilities_.Count > 0) {
        output.WriteMessageArray(2, subAbilities_);
      }
      if (hasUseChance) {
        output.WriteFloat(3, useChance_);
      }
      // Extension fields go out after the ordinary ones, limited to field numbers below the given
      // bound.
      extensionWriter.WriteUntil(536870912, output);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// The same presence rules as WriteTo; an empty list adds nothing because the loop runs zero
    /// times.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
        size += pb::CodedOutputStream.ComputeInt32Size(1, abilityId_);
      if(subAbilities_ != null) {
        foreach (global::Sh.Settings.AbilityEntry element in subAbilities_) {
          size += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      if (hasUseChance) {
        size += pb::CodedOutputStream.ComputeFloatSize(3, useChance_);
      }
          size += ExtensionsSerializedSize;
      return size;
    }

  /// <summary>
  /// A constant hash stays consistent with Equals for every instance, at the cost of all entries
  /// sharing one bucket in hash-based collections.
  /// </summary>
  public override int GetHashCode() {
    return 0;
  }

  public override bool Equals(object obj) {
    AbilityEntry other = obj as AbilityEntry;
    if (other == null) return false;
    if (abilityId_ != other.abilityId_) return false;
    // The same collection instance, such as two cached empties, skips the element-by-element
    // comparison.
    if (subAbilities_ != other.subAbilities_) {
      if (subAbilities_.Count != other.subAbilities_.Count) {
        return false;
      }
      for (int ix=0; ix < subAbilities_.Count; ix++) {
        if (!subAbilities_[ix].Equals(other.subAbilities_[ix])) {
          return false;
        }
      }
    }
    // Use chances are compared only when both sides have one, so differing stored values behind an
    // unset flag do not matter.
    if (hasUseChance != other.hasUseChance ||
        (hasUseChance && !useChance_.Equals(other.useChance_))) return false;
    // The last step passes the comparison to the base class, which handles the extendable part.
    return base.Equals(other);
  }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The id is printed unconditionally, matching how it is always written.
      PrintField("abilityId", true, abilityId_, writer);
      PrintField("subAbilities", subAbilities_, writer);
      PrintField("useChance", hasUseChance, useChance_, writer);
      base.PrintTo(writer);
    }
  }

  /// <summary>
  /// Damage and projectile settings attached to an Ability message through the Ext extension at
  /// field 100. Unlike AbilityEntry it is not extendable itself.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DefaultAttackAbility : pb::GeneratedMessageLite<DefaultAttackAbility> {
    private static readonly DefaultAttackAbility defaultInstance;
    public const int ExtFieldNumber = 100;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability,global::Sh.Settings.DefaultAttackAbility> Ext;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamageGroup> damageGrades_;
    private readonly global::Sh.Settings.FloatRandom criticalMultiplier_;
    private readonly string projectile_;
    private readonly bool hasProjectileSpeed;
    private readonly float projectileSpeed_;
    private readonly bool hasMultiProjectile;
    private readonly bool multiProjectile_;

    /// <summary>
    /// The critical multiplier and projectile are stored as given, including null. Speed and
    /// multi-projectile flags are set only for non-null arguments.
    /// </summary>
    public DefaultAttackAbility(global::System.Collections.Generic.IList<global::Sh.Settings.VariableDamageGroup> _damageGrades, global::Sh.Settings.FloatRandom _criticalMultiplier, string _projectile, float? _projectileSpeed, bool? _multiProjectile) {
      damageGrades_ = _damageGrades != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamageGroup>(_damageGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.VariableDamageGroup>();
      criticalMultiplier_ = _criticalMultiplier;
      projectile_ = _projectile;
      if (_projectileSpeed != null) {
        projectileSpeed_ = _projectileSpeed.Value;
        hasProjectileSpeed = true;
      }
      if (_multiProjectile != null) {
        multiProjectile_ = _multiProjectile.Value;
        hasMultiProjectile = true;
      }
    }

    /// <summary>
    /// Tags here are 10, 18 and 26 for fields 1 to 3 as length-delimited data, 37 for field 4 as a
    /// float and 40 for field 5 as a varint bool.
    /// </summary>
    public DefaultAttackAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 37: {
            hasProjectileSpeed = input.ReadFloat(out projectileSpeed_);
            // Inside the loop, continue has the same effect as break: both move on to the next
            // tag.
            continue;
          }
          case 40: {
            hasMultiProjectile = input.ReadBool(out multiProjectile_);
            continue;
          }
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
            damageGrades_ = input.ReadMessageArray(tag, global::Sh.Settings.VariableDamageGroup.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            // The nested random-float message is parsed with FloatRandom's default instance as its
            // prototype.
            criticalMultiplier_ = input.ReadMessage<global::Sh.Settings.FloatRandom>(global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            input.ReadString(out projectile_);
            break;
          }
        }
      }
      if (damageGrades_ == null) {
        damageGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.VariableDamageGroup>();
      }
      input.CheckLastTagZero();
    }
    static DefaultAttackAbility() {
      // Both optional scalars are passed as values, not null, so the default instance reports
      // HasProjectileSpeed and HasMultiProjectile as true. The critical multiplier and projectile
      // stay null.
      defaultInstance = new DefaultAttackAbility(null, null, null, 0f, false);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new DefaultAttackAbility(input, extensionRegistry);
    }

    public static DefaultAttackAbility DefaultInstance {
      get { return defaultInstance; }
    }

    public override DefaultAttackAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool DamageGradesNullOrEmpty {
      get { return damageGrades_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamageGroup> DamageGradesList {
      get { return damageGrades_; }
    }

    /// <summary>
    /// Presence for the nested message is simply whether the reference is set, with no separate
    /// flag.
    /// </summary>
    public bool HasCriticalMultiplier {
      get { return criticalMultiplier_ != null; }
    }
    public global::Sh.Settings.FloatRandom CriticalMultiplier {
      get { return criticalMultiplier_; }
    }

    public string Projectile {
      get { return projectile_; }
    }

    public bool HasProjectileSpeed {
      get { return hasProjectileSpeed; }
    }
    public float ProjectileSpeed {
      get { return projectileSpeed_; }
    }

    public bool HasMultiProjectile {
      get { return hasMultiProjectile; }
    }
    public bool MultiProjectile {
      get { return multiProjectile_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Empty damage grades write nothing; each non-empty element is written as its own field-1
      // message.
      if(damageGrades_ != null && damageGrades_.Count > 0) {
        output.WriteMessageArray(1, damageGrades_);
      }
      if(criticalMultiplier_ != null) {
        output.WriteMessage(2, criticalMultiplier_);
      }
        // The projectile string has no presence flag and is passed to the writer every time.
        output.WriteString(3, projectile_);
      if (hasProjectileSpeed) {
        output.WriteFloat(4, projectileSpeed_);
      }
      if (hasMultiProjectile) {
        output.WriteBool(5, multiProjectile_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Must follow the same conditions as WriteTo, or the size reported to callers will not match
    /// the bytes written.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if(damageGrades_ != null) {
        foreach (global::Sh.Settings.VariableDamageGroup element in damageGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if(criticalMultiplier_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, criticalMultiplier_);
      }
        size += pb::CodedOutputStream.ComputeStringSize(3, projectile_);
      if (hasProjectileSpeed) {
        size += pb::CodedOutputStream.ComputeFloatSize(4, projectileSpeed_);
      }
      if (hasMultiProjectile) {
        size += pb::CodedOutputStream.ComputeBoolSize(5, multiProjectile_);
      }
      return size;
    }

  public override int GetHashCode() {
    return 0;
  }

  public override bool Equals(object obj) {
    DefaultAttackAbility other = obj as DefaultAttackAbility;
    if (other == null) return false;
    // Damage grades are compared in order, so the same groups in a different order are not equal.
    if (damageGrades_ != other.damageGrades_) {
      if (damageGrades_.Count != other.damageGrades_.Count) {
        return false;
      }
      for (int ix=0; ix < damageGrades_.Count; ix++) {
        if (!damageGrades_[ix].Equals(other.damageGrades_[ix])) {
          return false;
        }
      }
    }
    // Two null multipliers are equal; otherwise the comparison uses FloatRandom's own Equals.
    if (criticalMultiplier_ == null ? other.criticalMultiplier_ != null : !criticalMultiplier_.Equals(other.criticalMultiplier_)) return false;
    // String inequality is by value, so equal text in separate instances still matches.
    if (projectile_ != other.projectile_) return false;
    if (hasProjectileSpeed != other.hasProjectileSpeed ||
        (hasProjectileSpeed && !projectileSpeed_.Equals(other.projectileSpeed_))) return false;
    if (hasMultiProjectile != other.hasMultiProjectile ||
        (hasMultiProjectile && !multiProjectile_.Equals(other.multiProjectile_))) return false;
    return true;
  }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("damageGrades", damageGrades_, writer);
      // The multiplier is printed only when present, while the projectile is always printed.
      PrintField("criticalMultiplier", criticalMultiplier_ != null, criticalMultiplier_, writer);
      PrintField("projectile", true, projectile_, writer);
      PrintField("projectileSpeed", hasProjectileSpeed, projectileSpeed_, writer);
      PrintField("multiProjectile", hasMultiProjectile, multiProjectile_, writer);
    }

  }

  /// <summary>
  /// Extra settings for default attack ability.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DefaultAttackAbilityEntry : pb::GeneratedMessageLite<DefaultAttackAbilityEntry> {
    private static readonly DefaultAttackAbilityEntry defaultInstance;
    /// <summary>
    /// Extension field 100 on AbilityEntry, the same number that DefaultAttackAbility uses on
    /// Ability but on a different message.
    /// </summary>
    public const int ExtFieldNumber = 100;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry,global::Sh.Settings.DefaultAttackAbilityEntry> Ext;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamage> damage_;
    private readonly bool hasCriticalMultiplier;
    /// <summary>
    /// The initializer gives 1.25 to instances parsed without field 2, while HasCriticalMultiplier
    /// stays false.
    /// </summary>
    private readonly float criticalMultiplier_ = 1.25f;

    /// <summary>
    /// A null multiplier keeps the 1.25 initializer value with the flag false; a given value
    /// replaces it and sets the flag.
    /// </summary>
    public DefaultAttackAbilityEntry(global::System.Collections.Generic.IList<global::Sh.Settings.VariableDamage> _damage, float? _criticalMultiplier) {
      damage_ = _damage != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamage>(_damage) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.VariableDamage>();
      if (_criticalMultiplier != null) {
        criticalMultiplier_ = _criticalMultiplier.Value;
        hasCriticalMultiplier = true;
      }
    }

    /// <summary>
    /// Tag 10 is field 1 as a list of damage messages; tag 21 is (2 &lt;&lt; 3) | 5, field 2 as a
    /// float.
    /// </summary>
    public DefaultAttackAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 10: {
            damage_ = input.ReadMessageArray(tag, global::Sh.Settings.VariableDamage.DefaultInstance, extensionRegistry);
            break;
          }
          case 21: {
            hasCriticalMultiplier = input.ReadFloat(out criticalMultiplier_);
            break;
          }
        }
      }
      if (damage_ == null) {
        damage_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.VariableDamage>();
      }
      input.CheckLastTagZero();
    }
    static DefaultAttackAbilityEntry() {
      // Passing 1.25f explicitly makes the default instance report HasCriticalMultiplier as true,
      // unlike a parsed message that omits the field.
      defaultInstance = new DefaultAttackAbilityEntry(null, 1.25f);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new DefaultAttackAbilityEntry(input, extensionRegistry);
    }

    public static DefaultAttackAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }

    public override DefaultAttackAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool DamageNullOrEmpty {
      get { return damage_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.VariableDamage> DamageList {
      get { return damage_; }
    }

    public bool HasCriticalMultiplier {
      get { return hasCriticalMultiplier; }
    }
    /// <summary>
    /// Returns 1.25 when unset, so callers that need to know whether the value came from the data
    /// should check HasCriticalMultiplier.
    /// </summary>
    public float CriticalMultiplier {
      get { return criticalMultiplier_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if(damage_ != null && damage_.Count > 0) {
        output.WriteMessageArray(1, damage_);
      }
      // An unset multiplier is not written, so reading the bytes back gives the 1.25 initializer
      // value again.
      if (hasCriticalMultiplier) {
        output.WriteFloat(2, criticalMultiplier_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      if(damage_ != null) {
        foreach (global::Sh.Settings.VariableDamage element in damage_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (hasCriticalMultiplier) {
        size += pb::CodedOutputStream.ComputeFloatSize(2, criticalMultiplier_);
      }
      return size;
    }

  public override int GetHashCode() {
    return 0;
  }

  public override bool Equals(object obj) {
    DefaultAttackAbilityEntry other = obj as DefaultAttackAbilityEntry;
    if (other == null) return false;
    if (damage_ != other.damage_) {
      if (damage_.Count != other.damage_.Count) {
        return false;
      }
      for (int ix=0; ix < damage_.Count; ix++) {
        if (!damage_[ix].Equals(other.damage_[ix])) {
          return false;
        }
      }
    }
    // When both flags are false, the stored multipliers are not compared.
    if (hasCriticalMultiplier != other.hasCriticalMultiplier ||
        (hasCriticalMultiplier && !criticalMultiplier_.Equals(other.criticalMultiplier_))) return false;
    return true;
  }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("damage", damage_, writer);
      PrintField("criticalMultiplier", hasCriticalMultiplier, criticalMultiplier_, writer);
    }
  }

}
