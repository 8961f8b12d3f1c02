/*
 * Holds the settings of one buff or debuff ability as an immutable protocol buffer lite message,
 * which an Ability message can carry as extension field 102. Instances come from the
 * field-by-field constructor, or from the stream constructor that Create wraps. On their normal
 * path, both constructors leave each repeated field as a read-only collection and fall back to a
 * shared empty one when nothing was given. Optional scalars carry a separate has-flag that
 * WriteTo, CalcSerializedSize and Equals consult. Debuff, buffDuration and targetEffectPrefab have
 * no flag and are always written and compared. WriteTo emits fields in ascending number from 1 to
 * 19, and CalcSerializedSize follows the same rules to sum their encoded size.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BuffAbility : pb::GeneratedMessageLite<BuffAbility> {
    /// <summary>
    /// Built once by the static constructor; DefaultInstance and DefaultInstanceForType both return
    /// this same object.
    /// </summary>
    private static readonly BuffAbility defaultInstance;
    
    /// <summary>Field number for the "ext" extension.</summary>
    public const int ExtFieldNumber = 102;
    /// <summary>
    /// Extension descriptor that lets an Ability message carry a BuffAbility under field number
    /// 102.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Ability, global::Sh.Settings.BuffAbility> Ext;
    
    /// <summary>
    /// Each repeated field is a read-only collection; a list that is missing becomes the cached
    /// empty collection from ReadOnlyCollectionsCache, in the value constructor and after the
    /// stream loop.
    /// </summary>
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.StatValueModifierGroup> statsModifierGrades_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> damageMultiplierGrades_;
    /// <summary>
    /// Debuff_, buffDuration_ and targetEffectPrefab_ have no has-flag, so they count as always
    /// set: WriteTo and CalcSerializedSize include them even when false, zero or null.
    /// </summary>
    private readonly bool debuff_;
    private readonly float buffDuration_;
    /// <summary>
    /// Each has-flag records whether the field after it was supplied; when it is false, WriteTo,
    /// CalcSerializedSize and Equals ignore the paired value.
    /// </summary>
    private readonly bool hasMultipleAmount;
    private readonly int multipleAmount_;
    private readonly string targetEffectPrefab_;
    private readonly bool hasMortal;
    private readonly bool mortal_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> cooldownMultiplierGrades_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> changeHealthMultiplierGrades_;
    private readonly bool hasChangeHealthDirection;
    private readonly global::Sh.Settings.BuffAbility.Types.ChangeHealthDirection changeHealthDirection_;
    private readonly bool hasChangeHealthType;
    private readonly global::Sh.Settings.BuffAbility.Types.ChangeHealthType changeHealthType_;
    private readonly bool hasResetOnTargetChange;
    private readonly bool resetOnTargetChange_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.HuntersMarkDamageModifiers> huntersMarkGrades_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ValueModifierRange> targetHealthDependedDamageBonusGrades_;
    private readonly bool hasBuffGroupId;
    private readonly int buffGroupId_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> attackCooldownMultiplierGrades_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> critMultiplierBonusGrades_;
    private readonly sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier> damageModifierGrades_;
    private readonly bool hasChargeAttack;
    private readonly bool chargeAttack_;
    
    /// <summary>
    /// Gives every repeated field the shared empty collection and leaves all scalars and has-flags
    /// at their C# defaults: false, 0, null, and enum value 0 (OUTGOING, BOTH_TYPES).
    /// </summary>
    private BuffAbility() {
      statsModifierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.StatValueModifierGroup>();
      damageMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      cooldownMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      changeHealthMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      huntersMarkGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.HuntersMarkDamageModifiers>();
      targetHealthDependedDamageBonusGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifierRange>();
      attackCooldownMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      critMultiplierBonusGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      damageModifierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>();
    }
    
    /// <summary>
    /// Builds a message from plain values: a null list becomes the cached empty collection, and a
    /// null nullable scalar leaves its has-flag false. A non-null list is wrapped, not copied, by
    /// ReadOnlyCollection, so later changes the caller makes to that list show through this
    /// message. For example, passing _mortal = false sets hasMortal true with mortal_ false, while
    /// passing null leaves both false.
    /// </summary>
    public BuffAbility(bool _debuff, float _buffDuration, scg::IList<global::Sh.Settings.StatValueModifierGroup> _statsModifierGrades, scg::IList<global::Sh.Settings.FloatRandom> _damageMultiplierGrades, int? _multipleAmount, string _targetEffectPrefab, bool? _mortal, scg::IList<global::Sh.Settings.FloatRandom> _cooldownMultiplierGrades, scg::IList<global::Sh.Settings.FloatRandom> _changeHealthMultiplierGrades, global::Sh.Settings.BuffAbility.Types.ChangeHealthDirection? _changeHealthDirection, global::Sh.Settings.BuffAbility.Types.ChangeHealthType? _changeHealthType, bool? _resetOnTargetChange, scg::IList<global::Sh.Settings.HuntersMarkDamageModifiers> _huntersMarkGrades, scg::IList<global::Sh.Settings.ValueModifierRange> _targetHealthDependedDamageBonusGrades, int? _buffGroupId, scg::IList<global::Sh.Settings.FloatRandom> _attackCooldownMultiplierGrades, scg::IList<global::Sh.Settings.FloatRandom> _critMultiplierBonusGrades, scg::IList<global::Sh.Settings.ValueModifier> _damageModifierGrades, bool? _chargeAttack) {
      statsModifierGrades_ = _statsModifierGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.StatValueModifierGroup>(_statsModifierGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.StatValueModifierGroup>();
      damageMultiplierGrades_ = _damageMultiplierGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_damageMultiplierGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      debuff_ = _debuff;
      buffDuration_ = _buffDuration;
      // Presence comes from nullability alone, so a supplied 0 still sets hasMultipleAmount and
      // stays distinguishable from an absent value.
      if (_multipleAmount != null) {
        multipleAmount_ = _multipleAmount.Value;
        hasMultipleAmount = true;
      }
      // Stored as given, null included; no flag records whether it was supplied.
      targetEffectPrefab_ = _targetEffectPrefab;
      if (_mortal != null) {
        mortal_ = _mortal.Value;
        hasMortal = true;
      }
      cooldownMultiplierGrades_ = _cooldownMultiplierGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_cooldownMultiplierGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      changeHealthMultiplierGrades_ = _changeHealthMultiplierGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_changeHealthMultiplierGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      if (_changeHealthDirection != null) {
        changeHealthDirection_ = _changeHealthDirection.Value;
        hasChangeHealthDirection = true;
      }
      if (_changeHealthType != null) {
        changeHealthType_ = _changeHealthType.Value;
        hasChangeHealthType = true;
      }
      if (_resetOnTargetChange != null) {
        resetOnTargetChange_ = _resetOnTargetChange.Value;
        hasResetOnTargetChange = true;
      }
      huntersMarkGrades_ = _huntersMarkGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.HuntersMarkDamageModifiers>(_huntersMarkGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.HuntersMarkDamageModifiers>();
      targetHealthDependedDamageBonusGrades_ = _targetHealthDependedDamageBonusGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.ValueModifierRange>(_targetHealthDependedDamageBonusGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifierRange>();
      if (_buffGroupId != null) {
        buffGroupId_ = _buffGroupId.Value;
        hasBuffGroupId = true;
      }
      attackCooldownMultiplierGrades_ = _attackCooldownMultiplierGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_attackCooldownMultiplierGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      critMultiplierBonusGrades_ = _critMultiplierBonusGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom>(_critMultiplierBonusGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      damageModifierGrades_ = _damageModifierGrades != null ? new sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier>(_damageModifierGrades) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>();
      if (_chargeAttack != null) {
        chargeAttack_ = _chargeAttack.Value;
        hasChargeAttack = true;
      }
    }
    
    /// <summary>
    /// Parses a message from the wire tag by tag until ReadTag reports no more input or an
    /// end-group tag arrives. Each tag is the field number shifted left by three, ORed with the
    /// wire type. For example, 10 is field 1 length-delimited (1&lt;&lt;3|2), 37 is field 4 as a
    /// fixed 32-bit float (4&lt;&lt;3|5), and 152 is field 19 as a varint (19&lt;&lt;3|0). Fields
    /// may arrive in any order.
    /// </summary>
    public BuffAbility(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // Tag 0 holds field number 0, which no field uses, so parsing stops with InvalidTag.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // On an end-group tag the constructor returns right after CheckLastTagZero, so the
            // empty-collection substitution after the loop does not run on that path.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            
            // Any other tag, extensions included, goes to ParseUnknownField with the registry, and
            // the loop then reads the next tag.
            ParseUnknownField(input, extensionRegistry, tag);
            continue;
          }
          // Repeated message fields take whatever ReadMessageArray returns for this tag; the
          // element type's DefaultInstance is passed as the prototype for building entries.
          case 10: {
            statsModifierGrades_ = input.ReadMessageArray<global::Sh.Settings.StatValueModifierGroup>(tag, global::Sh.Settings.StatValueModifierGroup.DefaultInstance, extensionRegistry);
            continue;
          }
          case 18: {
            damageMultiplierGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            continue;
          }
          // Debuff and buffDuration ignore the reader's return value, since neither field has a
          // has-flag.
          case 24: {
            input.ReadBool(out debuff_);
            continue;
          }
          case 37: {
            input.ReadFloat(out buffDuration_);
            continue;
          }
          // For optional scalars the reader's return value becomes the has-flag, so a successful
          // read of 0 still marks multipleAmount as present.
          case 40: {
            hasMultipleAmount = input.ReadInt32(out multipleAmount_);
            continue;
          }
          case 50: {
            input.ReadString(out targetEffectPrefab_);
            continue;
          }
          case 56: {
            hasMortal = input.ReadBool(out mortal_);
            continue;
          }
          case 66: {
            cooldownMultiplierGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            continue;
          }
          case 74: {
            changeHealthMultiplierGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            continue;
          }
          // Enum fields set their has-flag only when ReadEnum returns true.
          case 80: {
            if (input.ReadEnum(ref changeHealthDirection_)) {
              hasChangeHealthDirection = true;
            }
            continue;
          }
          case 88: {
            if (input.ReadEnum(ref changeHealthType_)) {
              hasChangeHealthType = true;
            }
            continue;
          }
          case 96: {
            hasResetOnTargetChange = input.ReadBool(out resetOnTargetChange_);
            continue;
          }
          case 106: {
            huntersMarkGrades_ = input.ReadMessageArray<global::Sh.Settings.HuntersMarkDamageModifiers>(tag, global::Sh.Settings.HuntersMarkDamageModifiers.DefaultInstance, extensionRegistry);
            continue;
          }
          case 114: {
            targetHealthDependedDamageBonusGrades_ = input.ReadMessageArray<global::Sh.Settings.ValueModifierRange>(tag, global::Sh.Settings.ValueModifierRange.DefaultInstance, extensionRegistry);
            continue;
          }
          case 120: {
            hasBuffGroupId = input.ReadInt32(out buffGroupId_);
            continue;
          }
          // From field 16 upward the tag needs two varint bytes, because 16<<3|2 = 130 exceeds
          // 127.
          case 130: {
            attackCooldownMultiplierGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            continue;
          }
          case 138: {
            critMultiplierBonusGrades_ = input.ReadMessageArray<global::Sh.Settings.FloatRandom>(tag, global::Sh.Settings.FloatRandom.DefaultInstance, extensionRegistry);
            continue;
          }
          case 146: {
            damageModifierGrades_ = input.ReadMessageArray<global::Sh.Settings.ValueModifier>(tag, global::Sh.Settings.ValueModifier.DefaultInstance, extensionRegistry);
            continue;
          }
          case 152: {
            hasChargeAttack = input.ReadBool(out chargeAttack_);
            continue;
          }
        }
      }
      
      // A repeated field that never appeared is still null here, so it gets the shared empty
      // collection; without this, Count and the NullOrEmpty properties would throw on that field.
      if (statsModifierGrades_ == null) {
        statsModifierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.StatValueModifierGroup>();
      }
      if (damageMultiplierGrades_ == null) {
        damageMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      }
      if (cooldownMultiplierGrades_ == null) {
        cooldownMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      }
      if (changeHealthMultiplierGrades_ == null) {
        changeHealthMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      }
      if (huntersMarkGrades_ == null) {
        huntersMarkGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.HuntersMarkDamageModifiers>();
      }
      if (targetHealthDependedDamageBonusGrades_ == null) {
        targetHealthDependedDamageBonusGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifierRange>();
      }
      if (attackCooldownMultiplierGrades_ == null) {
        attackCooldownMultiplierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      }
      if (critMultiplierBonusGrades_ == null) {
        critMultiplierBonusGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.FloatRandom>();
      }
      if (damageModifierGrades_ == null) {
        damageModifierGrades_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.ValueModifier>();
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Builds the default instance with every optional scalar given as a value rather than null. As
    /// a result, its seven has-flags (multipleAmount, mortal, changeHealthDirection,
    /// changeHealthType, resetOnTargetChange, buffGroupId, chargeAttack) are all true. For example,
    /// DefaultInstance.HasMortal is true while Mortal is false; targetEffectPrefab stays null and
    /// every list is empty.
    /// </summary>
    static BuffAbility() {
      defaultInstance = new BuffAbility(false, 0f, null, null, 0, null, false, null, null, global::Sh.Settings.BuffAbility.Types.ChangeHealthDirection.OUTGOING, global::Sh.Settings.BuffAbility.Types.ChangeHealthType.BOTH_TYPES, false, null, null, 0, null, null, null, false);
      // Reading Abilities.Descriptor makes sure that class's static initialization has run by this
      // point; the comparison result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Abilities.Descriptor, null);
    }

    /// <summary>
    /// Factory reached through the message interface: parses a fresh instance from the stream and
    /// neither reads nor changes this one.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BuffAbility(input, extensionRegistry);
    }

    public static BuffAbility DefaultInstance {
      get { return defaultInstance; }
    }

    /// <summary>
    /// Same object as DefaultInstance, exposed through the base type's contract.
    /// </summary>
    public override BuffAbility DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// The numeric values are what field 10 carries on the wire; OUTGOING (0) is the default
      /// instance's value.
      /// </summary>
      public enum ChangeHealthDirection {
        OUTGOING = 0,
        INCOMING = 1,
        BOTH_WAYS = 2,
      }
      
      /// <summary>
      /// Carried on field 11; BOTH_TYPES (0) is the default instance's value.
      /// </summary>
      public enum ChangeHealthType {
        BOTH_TYPES = 0,
        DAMAGE = 1,
        HEAL = 2,
      }
      
    }
    #endregion
    
    /// <summary>
    /// NullOrEmpty properties only test Count, so they need the field to be non-null; an explicitly
    /// supplied empty list and an absent field both read as empty.
    /// </summary>
    public bool StatsModifierGradesNullOrEmpty => statsModifierGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.StatValueModifierGroup> StatsModifierGradesList => statsModifierGrades_;
    public bool DamageMultiplierGradesNullOrEmpty => damageMultiplierGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> DamageMultiplierGradesList => damageMultiplierGrades_;

    public bool Debuff => debuff_;

    public float BuffDuration => buffDuration_;

    /// <summary>
    /// Has properties expose the presence flags, while the value properties return the stored or
    /// default value either way, so check Has first to tell a real 0 or false from an absent field.
    /// </summary>
    public bool HasMultipleAmount => hasMultipleAmount;
    public int MultipleAmount => multipleAmount_;

    public string TargetEffectPrefab => targetEffectPrefab_;

    public bool HasMortal => hasMortal;
    public bool Mortal => mortal_;

    public bool CooldownMultiplierGradesNullOrEmpty => cooldownMultiplierGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> CooldownMultiplierGradesList => cooldownMultiplierGrades_;
    public bool ChangeHealthMultiplierGradesNullOrEmpty => changeHealthMultiplierGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> ChangeHealthMultiplierGradesList => changeHealthMultiplierGrades_;

    public bool HasChangeHealthDirection => hasChangeHealthDirection;
    public global::Sh.Settings.BuffAbility.Types.ChangeHealthDirection ChangeHealthDirection => changeHealthDirection_;

    public bool HasChangeHealthType => hasChangeHealthType;
    public global::Sh.Settings.BuffAbility.Types.ChangeHealthType ChangeHealthType => changeHealthType_;

    public bool HasResetOnTargetChange => hasResetOnTargetChange;
    public bool ResetOnTargetChange => resetOnTargetChange_;

    public bool HuntersMarkGradesNullOrEmpty => huntersMarkGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.HuntersMarkDamageModifiers> HuntersMarkGradesList => huntersMarkGrades_;
    public bool TargetHealthDependedDamageBonusGradesNullOrEmpty => targetHealthDependedDamageBonusGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.ValueModifierRange> TargetHealthDependedDamageBonusGradesList => targetHealthDependedDamageBonusGrades_;

    public bool HasBuffGroupId => hasBuffGroupId;
    public int BuffGroupId => buffGroupId_;

    public bool AttackCooldownMultiplierGradesNullOrEmpty => attackCooldownMultiplierGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> AttackCooldownMultiplierGradesList => attackCooldownMultiplierGrades_;
    public bool CritMultiplierBonusGradesNullOrEmpty => critMultiplierBonusGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.FloatRandom> CritMultiplierBonusGradesList => critMultiplierBonusGrades_;
    public bool DamageModifierGradesNullOrEmpty => damageModifierGrades_.Count == 0;
    public sco::ReadOnlyCollection<global::Sh.Settings.ValueModifier> DamageModifierGradesList => damageModifierGrades_;

    public bool HasChargeAttack => hasChargeAttack;
    public bool ChargeAttack => chargeAttack_;
    /// <summary>
    /// Writes present fields in ascending field number. Repeated fields are skipped when empty and
    /// optional scalars when their has-flag is false, while fields 3, 4 and 6 are written
    /// unconditionally.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (statsModifierGrades_ != null && statsModifierGrades_.Count > 0) {
        output.WriteMessageArray(1, statsModifierGrades_);
      }
      if (damageMultiplierGrades_ != null && damageMultiplierGrades_.Count > 0) {
        output.WriteMessageArray(2, damageMultiplierGrades_);
      }
      output.WriteBool(3, debuff_);
      output.WriteFloat(4, buffDuration_);
      if (hasMultipleAmount) {
        output.WriteInt32(5, multipleAmount_);
      }
      output.WriteString(6, targetEffectPrefab_);
      if (hasMortal) {
        output.WriteBool(7, mortal_);
      }
      if (cooldownMultiplierGrades_ != null && cooldownMultiplierGrades_.Count > 0) {
        output.WriteMessageArray(8, cooldownMultiplierGrades_);
      }
      if (changeHealthMultiplierGrades_ != null && changeHealthMultiplierGrades_.Count > 0) {
        output.WriteMessageArray(9, changeHealthMultiplierGrades_);
      }
      if (hasChangeHealthDirection) {
        // WriteEnum receives both the numeric value, which goes on the wire, and the enum value
        // itself.
        output.WriteEnum(10, (int) changeHealthDirection_, changeHealthDirection_);
      }
      if (hasChangeHealthType) {
        output.WriteEnum(11, (int) changeHealthType_, changeHealthType_);
      }
      if (hasResetOnTargetChange) {
        output.WriteBool(12, resetOnTargetChange_);
      }
      if (huntersMarkGrades_ != null && huntersMarkGrades_.Count > 0) {
        output.WriteMessageArray(13, huntersMarkGrades_);
      }
      if (targetHealthDependedDamageBonusGrades_ != null && targetHealthDependedDamageBonusGrades_.Count > 0) {
        output.WriteMessageArray(14, targetHealthDependedDamageBonusGrades_);
      }
      if (hasBuffGroupId) {
        output.WriteInt32(15, buffGroupId_);
      }
      if (attackCooldownMultiplierGrades_ != null && attackCooldownMultiplierGrades_.Count > 0) {
        output.WriteMessageArray(16, attackCooldownMultiplierGrades_);
      }
      if (critMultiplierBonusGrades_ != null && critMultiplierBonusGrades_.Count > 0) {
        output.WriteMessageArray(17, critMultiplierBonusGrades_);
      }
      if (damageModifierGrades_ != null && damageModifierGrades_.Count > 0) {
        output.WriteMessageArray(18, damageModifierGrades_);
      }
      if (hasChargeAttack) {
        output.WriteBool(19, chargeAttack_);
      }
    }

    /// <summary>
    /// Recomputed on every read with nothing cached, so the cost grows with the number of list
    /// entries.
    /// </summary>
    public override int SerializedSize => CalcSerializedSize();

    /// <summary>
    /// Sums the encoded size of each field WriteTo emits, under the same presence rules. Every
    /// repeated entry adds its own tag, length prefix and message bytes. Worked example: debuff_
    /// (field 3) costs 1 tag byte plus 1 = 2, and buffDuration_ (field 4) costs 1 plus 4 fixed
    /// bytes = 5. ChargeAttack_ (field 19) costs 2 tag bytes plus 1 = 3, because its tag 152 needs
    /// two varint bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int num = 0;
      // An empty collection adds nothing because the loop body never runs, which matches the Count
      // > 0 check in WriteTo.
      if (statsModifierGrades_ != null) {
        foreach (global::Sh.Settings.StatValueModifierGroup element in statsModifierGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }
      if (damageMultiplierGrades_ != null) {
        foreach (global::Sh.Settings.FloatRandom element in damageMultiplierGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(2, element);
        }
      }
      num += pb::CodedOutputStream.ComputeBoolSize(3, debuff_);
      num += pb::CodedOutputStream.ComputeFloatSize(4, buffDuration_);
      if (hasMultipleAmount) {
        num += pb::CodedOutputStream.ComputeInt32Size(5, multipleAmount_);
      }
      // Adds the tag, a varint length prefix and the UTF-8 byte count of the string.
      num += pb::CodedOutputStream.ComputeStringSize(6, targetEffectPrefab_);
      if (hasMortal) {
        num += pb::CodedOutputStream.ComputeBoolSize(7, mortal_);
      }
      if (cooldownMultiplierGrades_ != null) {
        foreach (global::Sh.Settings.FloatRandom element in cooldownMultiplierGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(8, element);
        }
      }
      if (changeHealthMultiplierGrades_ != null) {
        foreach (global::Sh.Settings.FloatRandom element in changeHealthMultiplierGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(9, element);
        }
      }
      // Enum size uses the numeric value; for example, BOTH_WAYS (2) costs 1 tag byte plus 1 value
      // byte = 2.
      if (hasChangeHealthDirection) {
        num += pb::CodedOutputStream.ComputeEnumSize(10, (int) ChangeHealthDirection);
      }
      if (hasChangeHealthType) {
        num += pb::CodedOutputStream.ComputeEnumSize(11, (int) ChangeHealthType);
      }
      if (hasResetOnTargetChange) {
        num += pb::CodedOutputStream.ComputeBoolSize(12, resetOnTargetChange_);
      }
      if (huntersMarkGrades_ != null) {
        foreach (global::Sh.Settings.HuntersMarkDamageModifiers element in huntersMarkGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(13, element);
        }
      }
      if (targetHealthDependedDamageBonusGrades_ != null) {
        foreach (global::Sh.Settings.ValueModifierRange element in targetHealthDependedDamageBonusGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(14, element);
        }
      }
      // Int32 is a varint, so buffGroupId_ = 300 costs 1 tag byte plus 2 value bytes = 3, and any
      // negative value takes 10 value bytes.
      if (hasBuffGroupId) {
        num += pb::CodedOutputStream.ComputeInt32Size(15, buffGroupId_);
      }
      if (attackCooldownMultiplierGrades_ != null) {
        foreach (global::Sh.Settings.FloatRandom element in attackCooldownMultiplierGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(16, element);
        }
      }
      if (critMultiplierBonusGrades_ != null) {
        foreach (global::Sh.Settings.FloatRandom element in critMultiplierBonusGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(17, element);
        }
      }
      if (damageModifierGrades_ != null) {
        foreach (global::Sh.Settings.ValueModifier element in damageModifierGrades_) {
          num += pb::CodedOutputStream.ComputeMessageSize(18, element);
        }
      }
      if (hasChargeAttack) {
        num += pb::CodedOutputStream.ComputeBoolSize(19, chargeAttack_);
      }
      return num;
    }

    /// <summary>
    /// Every instance hashes to 0; this agrees with Equals for any pair, but all instances share
    /// one hash bucket.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares field by field and returns false at the first difference; a null argument or one of
    /// another type is unequal.
    /// </summary>
    public override bool Equals(object obj) {
      BuffAbility other = obj as BuffAbility;
      if (other == null) {
        return false;
      }
      // Repeated fields compare references first, so two messages sharing the cached empty
      // collection skip the element loop. Otherwise the counts must match and the elements are
      // compared pairwise in order, so the same entries in a different order are unequal.
      if (statsModifierGrades_ != other.statsModifierGrades_) {
        if (statsModifierGrades_.Count != other.statsModifierGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < statsModifierGrades_.Count; ix++) {
          if (!statsModifierGrades_[ix].Equals(other.statsModifierGrades_[ix])) {
            return false;
          }
        }
      }
      if (damageMultiplierGrades_ != other.damageMultiplierGrades_) {
        if (damageMultiplierGrades_.Count != other.damageMultiplierGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < damageMultiplierGrades_.Count; ix++) {
          if (!damageMultiplierGrades_[ix].Equals(other.damageMultiplierGrades_[ix])) {
            return false;
          }
        }
      }
      if (debuff_ != other.debuff_) {
        return false;
      }
      // Plain float comparison, under which 0f and -0f count as equal.
      if (buffDuration_ != other.buffDuration_) {
        return false;
      }
      // Optional scalars compare presence first and values only when both sides are present, so
      // two messages without multipleAmount are equal whatever multipleAmount_ holds.
      if (hasMultipleAmount != other.hasMultipleAmount || (hasMultipleAmount && !multipleAmount_.Equals(other.multipleAmount_))) {
        return false;
      }
      // The string operator compares contents, and two null prefabs count as equal.
      if (targetEffectPrefab_ != other.targetEffectPrefab_) {
        return false;
      }
      if (hasMortal != other.hasMortal || (hasMortal && !mortal_.Equals(other.mortal_))) {
        return false;
      }
      if (cooldownMultiplierGrades_ != other.cooldownMultiplierGrades_) {
        if (cooldownMultiplierGrades_.Count != other.cooldownMultiplierGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < cooldownMultiplierGrades_.Count; ix++) {
          if (!cooldownMultiplierGrades_[ix].Equals(other.cooldownMultiplierGrades_[ix])) {
            return false;
          }
        }
      }
      if (changeHealthMultiplierGrades_ != other.changeHealthMultiplierGrades_) {
        if (changeHealthMultiplierGrades_.Count != other.changeHealthMultiplierGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < changeHealthMultiplierGrades_.Count; ix++) {
          if (!changeHealthMultiplierGrades_[ix].Equals(other.changeHealthMultiplierGrades_[ix])) {
            return false;
          }
        }
      }
      if (hasChangeHealthDirection != other.hasChangeHealthDirection || (hasChangeHealthDirection && !changeHealthDirection_.Equals(other.changeHealthDirection_))) {
        return false;
      }
      if (hasChangeHealthType != other.hasChangeHealthType || (hasChangeHealthType && !changeHealthType_.Equals(other.changeHealthType_))) {
        return false;
      }
      if (hasResetOnTargetChange != other.hasResetOnTargetChange || (hasResetOnTargetChange && !resetOnTargetChange_.Equals(other.resetOnTargetChange_))) {
        return false;
      }
      if (huntersMarkGrades_ != other.huntersMarkGrades_) {
        if (huntersMarkGrades_.Count != other.huntersMarkGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < huntersMarkGrades_.Count; ix++) {
          if (!huntersMarkGrades_[ix].Equals(other.huntersMarkGrades_[ix])) {
            return false;
          }
        }
      }
      if (targetHealthDependedDamageBonusGrades_ != other.targetHealthDependedDamageBonusGrades_) {
        if (targetHealthDependedDamageBonusGrades_.Count != other.targetHealthDependedDamageBonusGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < targetHealthDependedDamageBonusGrades_.Count; ix++) {
          if (!targetHealthDependedDamageBonusGrades_[ix].Equals(other.targetHealthDependedDamageBonusGrades_[ix])) {
            return false;
          }
        }
      }
      if (hasBuffGroupId != other.hasBuffGroupId || (hasBuffGroupId && !buffGroupId_.Equals(other.buffGroupId_))) {
        return false;
      }
      if (attackCooldownMultiplierGrades_ != other.attackCooldownMultiplierGrades_) {
        if (attackCooldownMultiplierGrades_.Count != other.attackCooldownMultiplierGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < attackCooldownMultiplierGrades_.Count; ix++) {
          if (!attackCooldownMultiplierGrades_[ix].Equals(other.attackCooldownMultiplierGrades_[ix])) {
            return false;
          }
        }
      }
      if (critMultiplierBonusGrades_ != other.critMultiplierBonusGrades_) {
        if (critMultiplierBonusGrades_.Count != other.critMultiplierBonusGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < critMultiplierBonusGrades_.Count; ix++) {
          if (!critMultiplierBonusGrades_[ix].Equals(other.critMultiplierBonusGrades_[ix])) {
            return false;
          }
        }
      }
      if (damageModifierGrades_ != other.damageModifierGrades_) {
        if (damageModifierGrades_.Count != other.damageModifierGrades_.Count) {
          return false;
        }
        for (int ix = 0; ix < damageModifierGrades_.Count; ix++) {
          if (!damageModifierGrades_[ix].Equals(other.damageModifierGrades_[ix])) {
            return false;
          }
        }
      }
      if (hasChargeAttack != other.hasChargeAttack || (hasChargeAttack && !chargeAttack_.Equals(other.chargeAttack_))) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Appends each field to writer in field-number order. Debuff, buffDuration and
    /// targetEffectPrefab pass true as their presence, the optional scalars pass their has-flags,
    /// and repeated fields pass the collection itself.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("statsModifierGrades", statsModifierGrades_, writer);
      PrintField("damageMultiplierGrades", damageMultiplierGrades_, writer);
      PrintField("debuff", true, debuff_, writer);
      PrintField("buffDuration", true, buffDuration_, writer);
      PrintField("multipleAmount", hasMultipleAmount, multipleAmount_, writer);
      PrintField("targetEffectPrefab", true, targetEffectPrefab_, writer);
      PrintField("mortal", hasMortal, mortal_, writer);
      PrintField("cooldownMultiplierGrades", cooldownMultiplierGrades_, writer);
      PrintField("changeHealthMultiplierGrades", changeHealthMultiplierGrades_, writer);
      PrintField("changeHealthDirection", hasChangeHealthDirection, changeHealthDirection_, writer);
      PrintField("changeHealthType", hasChangeHealthType, changeHealthType_, writer);
      PrintField("resetOnTargetChange", hasResetOnTargetChange, resetOnTargetChange_, writer);
      PrintField("huntersMarkGrades", huntersMarkGrades_, writer);
      PrintField("targetHealthDependedDamageBonusGrades", targetHealthDependedDamageBonusGrades_, writer);
      PrintField("buffGroupId", hasBuffGroupId, buffGroupId_, writer);
      PrintField("attackCooldownMultiplierGrades", attackCooldownMultiplierGrades_, writer);
      PrintField("critMultiplierBonusGrades", critMultiplierBonusGrades_, writer);
      PrintField("damageModifierGrades", damageModifierGrades_, writer);
      PrintField("chargeAttack", hasChargeAttack, chargeAttack_, writer);
    }
  }
  
}

#endregion
