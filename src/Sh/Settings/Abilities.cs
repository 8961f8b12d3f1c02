/*
 * Defines four immutable protocol-buffer lite messages for ability settings: BuffAbilityEntry, an
 * extension payload for AbilityEntry with stat modifiers, optional float multipliers and nested
 * modifiers; HuntersMarkDamageModifiers and ValueModifierRange, pairs of ValueModifier messages
 * nested in BuffAbilityEntry; and ReviveAbility, an extension payload for Ability. Each class is
 * built from explicit values or by a constructor that reads tags from an ICodedInputStream until
 * the input or an enclosing group ends. Fields are readonly, and WriteTo and CalcSerializedSize
 * walk the same fields in the same order, so they must stay in step.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using sco = global::System.Collections.ObjectModel;
#pragma warning disable 1591, 0612, 3021
namespace Sh.Settings {
  /// <summary>
  /// Buff settings attached to an AbilityEntry through Ext. Each float field pairs a value with a
  /// has-flag so an explicit 0 can be told apart from an absent field, while message fields use
  /// null for absence.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BuffAbilityEntry : pb::GeneratedMessageLite<BuffAbilityEntry> {
    private static readonly BuffAbilityEntry defaultInstance;
      /// <summary>
      /// Extension handle linking this message to AbilityEntry; it has no initializer and nothing
      /// in this class assigns it, so it stays null until set from outside.
      /// </summary>
      public static pb::GeneratedExtensionLite<global::Sh.Settings.AbilityEntry, global::Sh.Settings.BuffAbilityEntry> Ext;
    /// <summary>
    /// Builds an entry from explicit values. A null float clears that field's has-flag and stores
    /// 0, so null and 0f both make DamageMultiplier read 0, but only 0f sets HasDamageMultiplier
    /// and makes WriteTo emit field 2. Message arguments are kept by reference, with null meaning
    /// absent.
    /// </summary>
    public BuffAbilityEntry(scg::IList<global::Sh.Settings.StatValueModifier> _statsModifiers, float? _damageMultiplier, float? _cooldownMultiplier, float? _changeHealthMultiplier, global::Sh.Settings.HuntersMarkDamageModifiers _huntersMark, global::Sh.Settings.ValueModifierRange _targetHealthDependedDamageBonus, float? _attackCooldownMultiplier, float? _critMultiplierBonus, global::Sh.Settings.ValueModifier _damageModifier) {
      // The caller's list is wrapped in a ReadOnlyCollection rather than copied, so later changes
      // to that list show through this entry; null is replaced by the collection from
      // ReadOnlyCollectionsCache so the field is not left null.
      statsModifiers_ = _statsModifiers == null ?
          pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.StatValueModifier>() :
          new sco::ReadOnlyCollection<global::Sh.Settings.StatValueModifier>(_statsModifiers);
      if (_damageMultiplier == null) {
        damageMultiplier_ = 0F;
        hasDamageMultiplier = false;
      } else {
        damageMultiplier_ = _damageMultiplier.Value;
        hasDamageMultiplier = true;
      }

      if (_cooldownMultiplier == null) {
        cooldownMultiplier_ = 0F;
        hasCooldownMultiplier = false;
      } else {
        cooldownMultiplier_ = _cooldownMultiplier.Value;
        hasCooldownMultiplier = true;
      }

      if (_changeHealthMultiplier == null) {
        changeHealthMultiplier_ = 0F;
        hasChangeHealthMultiplier = false;
      } else {
        changeHealthMultiplier_ = _changeHealthMultiplier.Value;
        hasChangeHealthMultiplier = true;
      }

      huntersMark_ = _huntersMark;
      targetHealthDependedDamageBonus_ = _targetHealthDependedDamageBonus;
      if (_attackCooldownMultiplier == null) {
        attackCooldownMultiplier_ = 0F;
        hasAttackCooldownMultiplier = false;
      } else {
        attackCooldownMultiplier_ = _attackCooldownMultiplier.Value;
        hasAttackCooldownMultiplier = true;
      }

      if (_critMultiplierBonus == null) {
        critMultiplierBonus_ = 0F;
        hasCritMultiplierBonus = false;
      } else {
        critMultiplierBonus_ = _critMultiplierBonus.Value;
        hasCritMultiplierBonus = true;
      }

      damageModifier_ = _damageModifier;
    }
    
    /// <summary>
    /// Parses an entry from the wire. Each case matches a whole tag, the field number shifted left
    /// three bits plus the wire type: 10 is field 1 length-delimited (1&lt;&lt;3|2), 21 is field 2
    /// fixed32 (2&lt;&lt;3|5), 66 is field 8 length-delimited (8&lt;&lt;3|2). A known field
    /// arriving with another wire type falls to the default branch.
    /// </summary>
    public BuffAbilityEntry(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // ReadTag returning false ends the loop at the end of the input; a zero tag is rejected as
      // malformed.
      while (input.ReadTag(out tag)) {
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        // An end-group tag means this message was read as a group, so parsing returns here and the
        // empty-list fallback after the loop does not run.
        if (pb::WireFormat.IsEndGroupTag(tag)) {
          input.CheckLastTagZero();
          return;
        }
        switch (tag) {
          default: {
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            // The array read is assigned, replacing any list stored earlier in this field.
            this.statsModifiers_ = input.ReadMessageArray<global::Sh.Settings.StatValueModifier>(tag, global::Sh.Settings.StatValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
          case 21: {
            // The has-flag takes ReadFloat's return value, and a later occurrence of field 2
            // overwrites an earlier one.
            hasDamageMultiplier = input.ReadFloat(out this.damageMultiplier_);
            break;
          }
          case 37: {
            hasCooldownMultiplier = input.ReadFloat(out this.cooldownMultiplier_);
            break;
          }
          case 53: {
            hasChangeHealthMultiplier = input.ReadFloat(out this.changeHealthMultiplier_);
            break;
          }
          case 66: {
            // A nested message is assigned, not merged, so if field 8 appears twice only the last
            // copy is kept.
            huntersMark_ = input.ReadMessage<global::Sh.Settings.HuntersMarkDamageModifiers>(global::Sh.Settings.HuntersMarkDamageModifiers.DefaultInstance, extensionRegistry);
            break;
          }
          case 74: {
            targetHealthDependedDamageBonus_ = input.ReadMessage<global::Sh.Settings.ValueModifierRange>(global::Sh.Settings.ValueModifierRange.DefaultInstance, extensionRegistry);
            break;
          }
          case 85: {
            hasAttackCooldownMultiplier = input.ReadFloat(out this.attackCooldownMultiplier_);
            break;
          }
          case 101: {
            hasCritMultiplierBonus = input.ReadFloat(out this.critMultiplierBonus_);
            break;
          }
          case 114: {
            damageModifier_ = input.ReadMessage<global::Sh.Settings.ValueModifier>(global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      // Runs after the loop so an entry with no field-1 records still gets a non-null collection,
      // which StatsModifiersNullOrEmpty and Equals read without a null check.
      if (statsModifiers_ == null) {
        statsModifiers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.StatValueModifier>();
      }
      input.CheckLastTagZero();
    }
    
    static BuffAbilityEntry() {
      // The default passes null for every float, so its has-flags stay unset and it equals an
      // entry parsed from empty input.
      defaultInstance = new BuffAbilityEntry(null, null, null, null, null, null, null, null, null);
      // Reads Abilities.Descriptor only for its side effect: touching that static property runs
      // the Abilities type's static initialization if it has not run yet; the comparison result is
      // discarded.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Lets the library build a fresh entry from a stream through a default instance by delegating
    /// to the parsing constructor.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BuffAbilityEntry(input, extensionRegistry);
    }
  
    public static BuffAbilityEntry DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BuffAbilityEntry DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    

    /// <summary>
    /// Field number under which Ext attaches this message to AbilityEntry.
    /// </summary>
    public const int ExtFieldNumber = 102;

    private readonly sco::ReadOnlyCollection<global::Sh.Settings.StatValueModifier> statsModifiers_;
    
    // repeated .Sh.Settings.StatValueModifier statsModifiers = 1;
    public bool StatsModifiersNullOrEmpty {
      // Reads Count directly, so it depends on the constructors having replaced a null list.
      get { return statsModifiers_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.StatValueModifier> StatsModifiersList {
      get { return statsModifiers_; }
    }

    // optional float damageMultiplier = 2;
    private readonly bool hasDamageMultiplier;
    private readonly float damageMultiplier_;
    public bool HasDamageMultiplier {
      get { return hasDamageMultiplier; }
    }

    /// <summary>
    /// Returns 0 when the field is absent; check HasDamageMultiplier to tell absence from an
    /// explicit 0.
    /// </summary>
    public float DamageMultiplier {
      get { return damageMultiplier_; }
    }

    // optional float cooldownMultiplier = 4;
    private readonly bool hasCooldownMultiplier;
    private readonly float cooldownMultiplier_;
    public bool HasCooldownMultiplier {
      get { return hasCooldownMultiplier; }
    }

    public float CooldownMultiplier {
      get { return cooldownMultiplier_; }
    }

    // optional float changeHealthMultiplier = 6;
    private readonly bool hasChangeHealthMultiplier;
    private readonly float changeHealthMultiplier_;
    public bool HasChangeHealthMultiplier {
      get { return hasChangeHealthMultiplier; }
    }

    public float ChangeHealthMultiplier {
      get { return changeHealthMultiplier_; }
    }

    // optional .Sh.Settings.HuntersMarkDamageModifiers huntersMark = 8;
    private readonly global::Sh.Settings.HuntersMarkDamageModifiers huntersMark_;
    /// <summary>
    /// For message fields presence is the null test itself; there is no separate flag.
    /// </summary>
    public bool HasHuntersMark {
      get { return huntersMark_ != null; }
    }

    public global::Sh.Settings.HuntersMarkDamageModifiers HuntersMark {
      get { return huntersMark_; }
    }

    // optional .Sh.Settings.ValueModifierRange targetHealthDependedDamageBonus = 9;
    private readonly global::Sh.Settings.ValueModifierRange targetHealthDependedDamageBonus_;
    public bool HasTargetHealthDependedDamageBonus {
      get { return targetHealthDependedDamageBonus_ != null; }
    }

    public global::Sh.Settings.ValueModifierRange TargetHealthDependedDamageBonus {
      get { return targetHealthDependedDamageBonus_; }
    }

    // optional float attackCooldownMultiplier = 10;
    private readonly bool hasAttackCooldownMultiplier;
    private readonly float attackCooldownMultiplier_;
    public bool HasAttackCooldownMultiplier {
      get { return hasAttackCooldownMultiplier; }
    }

    public float AttackCooldownMultiplier {
      get { return attackCooldownMultiplier_; }
    }

    // optional float critMultiplierBonus = 12;
    private readonly bool hasCritMultiplierBonus;
    private readonly float critMultiplierBonus_;
    public bool HasCritMultiplierBonus {
      get { return hasCritMultiplierBonus; }
    }

    public float CritMultiplierBonus {
      get { return critMultiplierBonus_; }
    }

    // optional .Sh.Settings.ValueModifier damageModifier = 14;
    private readonly global::Sh.Settings.ValueModifier damageModifier_;
    public bool HasDamageModifier {
      get { return damageModifier_ != null; }
    }

    public global::Sh.Settings.ValueModifier DamageModifier {
      get { return damageModifier_; }
    }

    /// <summary>
    /// Writes fields in ascending field-number order, each under the same presence test
    /// CalcSerializedSize uses, so the bytes written match SerializedSize. An empty stats list
    /// writes nothing for field 1.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (statsModifiers_ != null && statsModifiers_.Count > 0) {
        output.WriteMessageArray(1, statsModifiers_);
      }
      if (hasDamageMultiplier) {
        output.WriteFloat(2, DamageMultiplier);
      }
      if (hasCooldownMultiplier) {
        output.WriteFloat(4, CooldownMultiplier);
      }
      if (hasChangeHealthMultiplier) {
        output.WriteFloat(6, ChangeHealthMultiplier);
      }
      if (huntersMark_ != null) {
        output.WriteMessage(8, HuntersMark);
      }
      if (targetHealthDependedDamageBonus_ != null) {
        output.WriteMessage(9, TargetHealthDependedDamageBonus);
      }
      if (hasAttackCooldownMultiplier) {
        output.WriteFloat(10, AttackCooldownMultiplier);
      }
      if (hasCritMultiplierBonus) {
        output.WriteFloat(12, CritMultiplierBonus);
      }
      if (damageModifier_ != null) {
        output.WriteMessage(14, DamageModifier);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Sums tag, length and payload bytes for each present field. A present damageMultiplier costs
    /// 5 bytes: 1 tag byte, since field 2 fits in one varint byte, plus 4 fixed32 bytes. Each stats
    /// element adds a tag byte, a length varint and its body, so a 3-byte element adds 1 + 1 + 3 =
    /// 5.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (statsModifiers_ != null) {
        foreach (global::Sh.Settings.StatValueModifier element in statsModifiers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (hasDamageMultiplier) {
        size += pb::CodedOutputStream.ComputeFloatSize(2, DamageMultiplier);
      }
      if (hasCooldownMultiplier) {
        size += pb::CodedOutputStream.ComputeFloatSize(4, CooldownMultiplier);
      }
      if (hasChangeHealthMultiplier) {
        size += pb::CodedOutputStream.ComputeFloatSize(6, ChangeHealthMultiplier);
      }
      if (huntersMark_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(8, HuntersMark);
      }
      if (targetHealthDependedDamageBonus_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(9, TargetHealthDependedDamageBonus);
      }
      if (hasAttackCooldownMultiplier) {
        size += pb::CodedOutputStream.ComputeFloatSize(10, AttackCooldownMultiplier);
      }
      if (hasCritMultiplierBonus) {
        size += pb::CodedOutputStream.ComputeFloatSize(12, CritMultiplierBonus);
      }
      if (damageModifier_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(14, DamageModifier);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Uses the same presence rules as serialization: two floats match only if their has-flags
    /// agree and, when set, the values are equal, with float.Equals counting two NaN values as
    /// equal. A stored 0 with the flag cleared never equals an explicit 0.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.BuffAbilityEntry other = obj as global::Sh.Settings.BuffAbilityEntry;
      if (other == null) return false;

      // The same list instance short-circuits; otherwise counts and then elements are compared
      // pairwise in order, so [a, b] does not equal [b, a].
      if (statsModifiers_ != other.statsModifiers_) {
        if (statsModifiers_.Count != other.statsModifiers_.Count) { return false; }
        for (int ix = 0; ix < statsModifiers_.Count; ix++) {
          if (!statsModifiers_[ix].Equals(other.statsModifiers_[ix])) return false;
        }
      }
      if (hasDamageMultiplier != other.hasDamageMultiplier || (hasDamageMultiplier && !damageMultiplier_.Equals(other.damageMultiplier_))) return false;
      if (hasCooldownMultiplier != other.hasCooldownMultiplier || (hasCooldownMultiplier && !cooldownMultiplier_.Equals(other.cooldownMultiplier_))) return false;
      if (hasChangeHealthMultiplier != other.hasChangeHealthMultiplier || (hasChangeHealthMultiplier && !changeHealthMultiplier_.Equals(other.changeHealthMultiplier_))) return false;
      // Equal when both references match, both null included; otherwise a null on this side fails
      // and a non-null one defers to the nested message's Equals.
      if (huntersMark_ != other.huntersMark_ && (huntersMark_ == null || !huntersMark_.Equals(other.huntersMark_))) return false;
      if (targetHealthDependedDamageBonus_ != other.targetHealthDependedDamageBonus_ && (targetHealthDependedDamageBonus_ == null || !targetHealthDependedDamageBonus_.Equals(other.targetHealthDependedDamageBonus_))) return false;
      if (hasAttackCooldownMultiplier != other.hasAttackCooldownMultiplier || (hasAttackCooldownMultiplier && !attackCooldownMultiplier_.Equals(other.attackCooldownMultiplier_))) return false;
      if (hasCritMultiplierBonus != other.hasCritMultiplierBonus || (hasCritMultiplierBonus && !critMultiplierBonus_.Equals(other.critMultiplierBonus_))) return false;
      if (damageModifier_ != other.damageModifier_ && (damageModifier_ == null || !damageModifier_.Equals(other.damageModifier_))) return false;
      return true;
    }
    
    /// <summary>
    /// Passes each field's presence test with its value: the has-flag for floats and a null check
    /// for messages.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("statsModifiers", statsModifiers_, writer);
      PrintField("damageMultiplier", hasDamageMultiplier, damageMultiplier_, writer);
      PrintField("cooldownMultiplier", hasCooldownMultiplier, cooldownMultiplier_, writer);
      PrintField("changeHealthMultiplier", hasChangeHealthMultiplier, changeHealthMultiplier_, writer);
      PrintField("huntersMark", huntersMark_ != null, huntersMark_, writer);
      PrintField("targetHealthDependedDamageBonus", targetHealthDependedDamageBonus_ != null, targetHealthDependedDamageBonus_, writer);
      PrintField("attackCooldownMultiplier", hasAttackCooldownMultiplier, attackCooldownMultiplier_, writer);
      PrintField("critMultiplierBonus", hasCritMultiplierBonus, critMultiplierBonus_, writer);
      PrintField("damageModifier", damageModifier_ != null, damageModifier_, writer);
    }
  }
  
  /// <summary>
  /// Pairs two ValueModifier messages, source and others, stored as field 8 of BuffAbilityEntry.
  /// Either may be null, which counts as absent when writing, sizing and comparing.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class HuntersMarkDamageModifiers : pb::GeneratedMessageLite<HuntersMarkDamageModifiers> {
    private static readonly HuntersMarkDamageModifiers defaultInstance;
    private HuntersMarkDamageModifiers() { }
    public HuntersMarkDamageModifiers(global::Sh.Settings.ValueModifier _source, global::Sh.Settings.ValueModifier _others) {
      source_ = _source;
      others_ = _others;
    }
    
    /// <summary>
    /// Tag 10 (field 1, length-delimited) fills source and tag 18 (field 2, length-delimited) fills
    /// others; a repeated field replaces the earlier value rather than merging, and any other tag
    /// goes to ParseUnknownField.
    /// </summary>
    public HuntersMarkDamageModifiers(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        if (pb::WireFormat.IsEndGroupTag(tag)) {
          input.CheckLastTagZero();
          return;
        }
        switch (tag) {
          default: {
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            source_ = input.ReadMessage<global::Sh.Settings.ValueModifier>(global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            others_ = input.ReadMessage<global::Sh.Settings.ValueModifier>(global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    static HuntersMarkDamageModifiers() {
      // The cast selects the ValueModifier constructor over the (ICodedInputStream,
      // ExtensionRegistry) one; with both fields null the default sizes to 0 bytes.
      defaultInstance = new HuntersMarkDamageModifiers((global::Sh.Settings.ValueModifier) null, null);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new HuntersMarkDamageModifiers(input, extensionRegistry);
    }
  
    public static HuntersMarkDamageModifiers DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override HuntersMarkDamageModifiers DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    // optional .Sh.Settings.ValueModifier source = 1;
    private readonly global::Sh.Settings.ValueModifier source_;
    public global::Sh.Settings.ValueModifier Source {
      get { return source_; }
    }
    
    // optional .Sh.Settings.ValueModifier others = 2;
    private readonly global::Sh.Settings.ValueModifier others_;
    public global::Sh.Settings.ValueModifier Others {
      get { return others_; }
    }
    
    /// <summary>
    /// Only non-null halves are written, matching CalcSerializedSize.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (source_ != null) {
        output.WriteMessage(1, Source);
      }
      if (others_ != null) {
        output.WriteMessage(2, Others);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      if (source_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, Source);
      }
      if (others_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, Others);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Each field matches on identical references, both null included; otherwise a null on this
    /// side fails and a non-null one defers to ValueModifier.Equals.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.HuntersMarkDamageModifiers other = obj as global::Sh.Settings.HuntersMarkDamageModifiers;
      if (other == null) return false;
      if (source_ != other.source_ && (source_ == null || !source_.Equals(other.source_))) return false;
      if (others_ != other.others_ && (others_ == null || !others_.Equals(other.others_))) return false;
      return true;
    }
    
    /// <summary>
    /// Passes true as the presence argument for both fields, whether or not they are null.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("source", true, source_, writer);
      PrintField("others", true, others_, writer);
    }
  }
  
  /// <summary>
  /// Holds two ValueModifier bounds, min and max, stored as field 9 of BuffAbilityEntry; either may
  /// be null and is then left off the wire.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ValueModifierRange : pb::GeneratedMessageLite<ValueModifierRange> {
    private static readonly ValueModifierRange defaultInstance;
    private ValueModifierRange() { }
    public ValueModifierRange(global::Sh.Settings.ValueModifier _min, global::Sh.Settings.ValueModifier _max) {
      min_ = _min;
      max_ = _max;
    }
    
    /// <summary>
    /// Same layout as HuntersMarkDamageModifiers: tag 10 fills min and tag 18 fills max, each
    /// assignment replacing an earlier one.
    /// </summary>
    public ValueModifierRange(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        if (pb::WireFormat.IsEndGroupTag(tag)) {
          input.CheckLastTagZero();
          return;
        }
        switch (tag) {
          default: {
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            min_ = input.ReadMessage<global::Sh.Settings.ValueModifier>(global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
          case 18: {
            max_ = input.ReadMessage<global::Sh.Settings.ValueModifier>(global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    static ValueModifierRange() {
      // The cast selects the ValueModifier constructor over the parsing one; both bounds start
      // null.
      defaultInstance = new ValueModifierRange((global::Sh.Settings.ValueModifier) null, null);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ValueModifierRange(input, extensionRegistry);
    }
  
    public static ValueModifierRange DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ValueModifierRange DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    // optional .Sh.Settings.ValueModifier min = 1;
    private readonly global::Sh.Settings.ValueModifier min_;
    public global::Sh.Settings.ValueModifier Min {
      get { return min_; }
    }
    
    // optional .Sh.Settings.ValueModifier max = 2;
    private readonly global::Sh.Settings.ValueModifier max_;
    public global::Sh.Settings.ValueModifier Max {
      get { return max_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (min_ != null) {
        output.WriteMessage(1, Min);
      }
      if (max_ != null) {
        output.WriteMessage(2, Max);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// With both bounds null the size is 0, so the default instance writes no bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (min_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, Min);
      }
      if (max_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, Max);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      global::Sh.Settings.ValueModifierRange other = obj as global::Sh.Settings.ValueModifierRange;
      if (other == null) return false;
      if (min_ != other.min_ && (min_ == null || !min_.Equals(other.min_))) return false;
      if (max_ != other.max_ && (max_ == null || !max_.Equals(other.max_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("min", true, min_, writer);
      PrintField("max", true, max_, writer);
    }
  }
  
  /// <summary>
  /// Revive settings attached to an Ability through Ext: a list of health grades, a duration and a
  /// prefab name string. Unlike BuffAbilityEntry, its scalar fields have no has-flags, so they are
  /// always written and sized.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ReviveAbility : pb::GeneratedMessageLite<ReviveAbility> {
    private static readonly ReviveAbility defaultInstance;
      public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.ReviveAbility> Ext;
    /// <summary>
    /// The parameterless path still installs the cached collection so the list is not null.
    /// </summary>
    private ReviveAbility() {
      reviveHealthGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>();
    }
    /// <summary>
    /// Wraps the caller's list without copying, with null becoming the cached collection; the
    /// duration and prefab are stored as given, a null prefab included.
    /// </summary>
    public ReviveAbility(float _reviveDuration, scg::IList<global::Sh.Settings.ValueModifier> _reviveHealthGrades, string _targetEffectPrefab) {
      reviveHealthGrades_ = _reviveHealthGrades == null ?
          pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>() :
          new sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier>(_reviveHealthGrades);
      reviveDuration_ = _reviveDuration;
      targetEffectPrefab_ = _targetEffectPrefab;
    }
    
    /// <summary>
    /// Tag 10 is field 1 length-delimited (grades), 21 is field 2 fixed32 (duration, 2&lt;&lt;3|5)
    /// and 26 is field 3 length-delimited (prefab, 3&lt;&lt;3|2). The ReadFloat and ReadString
    /// results are not kept, as these fields have no presence flag; a field never read keeps 0 or
    /// null.
    /// </summary>
    public ReviveAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        if (pb::WireFormat.IsEndGroupTag(tag)) {
          input.CheckLastTagZero();
          return;
        }
        switch (tag) {
          default: {
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            this.reviveHealthGrades_ = input.ReadMessageArray<global::Sh.Settings.ValueModifier>(tag, global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            break;
          }
          case 21: {
            input.ReadFloat(out this.reviveDuration_);
            
            break;
          }
          case 26: {
            input.ReadString(out this.targetEffectPrefab_);
            
            break;
          }
        }
      }
      // Gives a message without grades a non-null list, which ReviveHealthGradesNullOrEmpty and
      // Equals read without a null check.
      if (reviveHealthGrades_ == null) {
        reviveHealthGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>();
      }
      input.CheckLastTagZero();
    }
    
    static ReviveAbility() {
      // The default has duration 0, the cached grade list and a null prefab.
      defaultInstance = new ReviveAbility(0f, null, null);
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ReviveAbility(input, extensionRegistry);
    }
  
    public static ReviveAbility DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ReviveAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    

    public const int ExtFieldNumber = 103;

    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier> reviveHealthGrades_;

    // repeated .Sh.Settings.ValueModifier reviveHealthGrades = 1;
    public bool ReviveHealthGradesNullOrEmpty {
      get { return reviveHealthGrades_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier> ReviveHealthGradesList {
      get { return reviveHealthGrades_; }
    }
    
    // optional float reviveDuration = 2;
    private readonly float reviveDuration_;
    public float ReviveDuration {
      get { return reviveDuration_; }
    }
    
    // optional string targetEffectPrefab = 3;
    private readonly string targetEffectPrefab_;
    public string TargetEffectPrefab {
      get { return targetEffectPrefab_; }
    }
    
    /// <summary>
    /// Duration and prefab are written unconditionally, so even a parsed message that lacked them
    /// writes fields 2 and 3 back out; grades are written only when the list has elements.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (reviveHealthGrades_ != null && reviveHealthGrades_.Count > 0) {
        output.WriteMessageArray(1, reviveHealthGrades_);
      }
      output.WriteFloat(2, ReviveDuration);
      output.WriteString(3, TargetEffectPrefab);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      if (reviveHealthGrades_ != null) {
        foreach (global::Sh.Settings.ValueModifier element in reviveHealthGrades_) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      // Counted unconditionally to match WriteTo: the duration costs 5 bytes, 1 tag byte plus 4
      // fixed32 bytes, even when it is 0.
      size += pb::CodedOutputStream.ComputeFloatSize(2, ReviveDuration);
      size += pb::CodedOutputStream.ComputeStringSize(3, TargetEffectPrefab);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Grades are compared in order after a reference shortcut; the duration uses float != and the
    /// prefab uses string !=, which compares contents rather than references.
    /// </summary>
    public override bool Equals(object obj) {
      global::Sh.Settings.ReviveAbility other = obj as global::Sh.Settings.ReviveAbility;
      if (other == null) return false;

      if (reviveHealthGrades_ != other.reviveHealthGrades_) {
        if (reviveHealthGrades_.Count != other.reviveHealthGrades_.Count) { return false; }
        for (int ix = 0; ix < reviveHealthGrades_.Count; ix++) {
          if (!reviveHealthGrades_[ix].Equals(other.reviveHealthGrades_[ix])) return false;
        }
      }
      if (reviveDuration_ != other.reviveDuration_) return false;
      if (targetEffectPrefab_ != other.targetEffectPrefab_) return false;
      return true;
    }
    
    /// <summary>
    /// Passes true as presence for the duration and prefab, since they have no has-flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("reviveHealthGrades", reviveHealthGrades_, writer);
      PrintField("reviveDuration", true, reviveDuration_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
    }
  }
}
#pragma warning restore 1591, 0612, 3021
