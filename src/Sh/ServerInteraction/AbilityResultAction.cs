/*
 * Holds six immutable battle action messages, each of which can be read from and written to the
 * protocol buffer wire format. A message is built either from values through its public
 * constructor or by its stream constructor. The stream constructor reads tags in a loop and stores
 * each known field, and Create lets the shared base type build an instance from a stream using
 * only the default instance. WriteTo and CalcSerializedSize visit the same fields in the same
 * order under the same presence rules, so the computed size matches the bytes written. Each type
 * has an extension field number tying it to BaseAction, and its static constructor reads
 * Battle.Descriptor before the type is first used.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages

  #region AbilityResultAction
  /// <summary>
  /// Result of one ability on one target. It carries three plain fields, a repeated damage list and
  /// three optional integers, each with its own presence flag. Once constructed it is never
  /// changed.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AbilityResultAction : pb::GeneratedMessageLite<AbilityResultAction> {
    private AbilityResultAction() { damages_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.Damage>(); }
    /// <summary>
    /// The default instance has no optional fields set, because the three optional arguments are
    /// null. It also holds the shared empty damage list.
    /// </summary>
    private static readonly AbilityResultAction defaultInstance = new AbilityResultAction(
        default(int),
        default(int),
        default(global::Sh.ServerInteraction.AbilityResultAction.Types.Result),
        default(scg::IList<global::Sh.ServerInteraction.Damage>),
        null,
        null,
        null);
    /// <summary>
    /// Field number under which this message extends BaseAction. The Ext field's type arguments
    /// name the same pair of types.
    /// </summary>
    public const int ExtFieldNumber = 105;
    /// <summary>
    /// Extension handle typed for BaseAction carrying an AbilityResultAction. It is public and
    /// static and is never assigned inside this class.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.AbilityResultAction> Ext;
      
    /// <summary>
    /// Pass null for any of the last three arguments to leave that field absent. Its Has flag then
    /// stays false and its value stays 0.
    /// </summary>
    public AbilityResultAction(
        int _targetId, 
        int _abilityId, 
        global::Sh.ServerInteraction.AbilityResultAction.Types.Result _result, 
        scg::IList<global::Sh.ServerInteraction.Damage> _damages, 
        int? _healValue, 
        int? _abilityInstanceId, 
        int? _emitterId) {
      this.targetId_ = _targetId;
      this.abilityId_ = _abilityId;
      this.result_ = _result;
      // ReadOnlyCollection wraps the caller's list without copying it, so later changes to that
      // list show through this message. A null list becomes the shared empty collection, so
      // damages_ is never null after construction.
      this.damages_ = _damages != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.Damage>(_damages) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.Damage>();
      // The value and its flag are set together. HasHealValue is the only way to tell an absent
      // value from an explicit 0.
      if (_healValue.HasValue) {
        this.healValue_ = _healValue.Value;
        this.hasHealValue = true;
      }
      if (_abilityInstanceId.HasValue) {
        this.abilityInstanceId_ = _abilityInstanceId.Value;
        this.hasAbilityInstanceId = true;
      }
      if (_emitterId.HasValue) {
        this.emitterId_ = _emitterId.Value;
        this.hasEmitterId = true;
      }
    }
    
    /// <summary>
    /// Builds the message straight from the wire. This constructor does not chain to the private
    /// one, so damages_ starts as null until a field 4 tag arrives.
    /// </summary>
    public AbilityResultAction(
        pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Each tag packs the field number and wire type as (field << 3) | type. For example, 8 is
      // field 1 as a varint and 34 is field 4, length-delimited (4 << 3 | 2).
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 is never valid in the wire format, so reading it ends the parse with an
          // exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag stops parsing early and returns without the null check on damages_
            // that follows the loop.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Tags this class does not know, including extension fields, go to ParseUnknownField
            // with the registry. Reading then continues.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Fields 1 to 3 have no presence flag. If a field is missing from the stream it keeps
          // the value 0.
          case 8: {
            input.ReadInt32(out targetId_);
            break;
          }
          case 16: {
            input.ReadInt32(out abilityId_);
            break;
          }
          case 24: {
            input.ReadEnum(ref result_);
            break;
          }
          // Field 4 holds the repeated Damage messages. Each one is parsed starting from
          // Damage.DefaultInstance and the same registry.
          case 34: {
            damages_ = input.ReadMessageArray<global::Sh.ServerInteraction.Damage>(tag, global::Sh.ServerInteraction.Damage.DefaultInstance, extensionRegistry);
            break;
          }
          // The presence flag takes the result of the read call, so it is set only through this
          // case.
          case 40: {
            hasHealValue = input.ReadInt32(out healValue_);
            break;
          }
          case 48: {
            hasAbilityInstanceId = input.ReadInt32(out abilityInstanceId_);
            break;
          }
          case 56: {
            hasEmitterId = input.ReadInt32(out emitterId_);
            break;
          }
        }
      }
      
      // Restores the rule that damages_ is never null when no field 4 appeared.
      // DamagesNullOrEmpty, Equals and CalcSerializedSize rely on it.
      if (damages_ == null) { damages_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.Damage>(); }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading Battle.Descriptor makes the runtime run Battle's static initialization before this
    /// type is used. The comparison only reads the property, and its result is discarded.
    /// </summary>
    static AbilityResultAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    /// <summary>
    /// Lets the base type parse a new instance when it only holds DefaultInstanceForType.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AbilityResultAction(input, extensionRegistry);
    }
    
    public static AbilityResultAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override AbilityResultAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
        
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Wire values 0 to 5 are written as ints by WriteEnum.
      /// </summary>
      public enum Result {
        APPLY_ON_TARGET = 0,
        DODGE = 1,
        HIT = 2,
        HEAL = 3,
        PROJECTILE = 4,
        ABSORB = 5,
        /// <summary>
        /// NONE is an alias with the same value 0 as APPLY_ON_TARGET. The two names cannot be told
        /// apart once read or compared.
        /// </summary>
        NONE = APPLY_ON_TARGET,
      }
      
    }
    
    private int targetId_;
    public int TargetId {
      get { return targetId_; }
    }
    
    private int abilityId_;
    public int AbilityId {
      get { return abilityId_; }
    }
    
    private global::Sh.ServerInteraction.AbilityResultAction.Types.Result result_;
    public global::Sh.ServerInteraction.AbilityResultAction.Types.Result Result {
      get { return result_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.Damage> damages_;
    /// <summary>
    /// Reads Count directly with no null check, which relies on damages_ never being null.
    /// </summary>
    public bool DamagesNullOrEmpty {
      get { return damages_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.Damage> DamagesList {
      get { return damages_; }
    }
    
    private bool hasHealValue;
    private int healValue_;
    public bool HasHealValue {
      get { return hasHealValue; }
    }
    public int HealValue {
      get { return healValue_; }
    }
    
    private bool hasAbilityInstanceId;
    private int abilityInstanceId_;
    public bool HasAbilityInstanceId {
      get { return hasAbilityInstanceId; }
    }
    public int AbilityInstanceId {
      get { return abilityInstanceId_; }
    }
    
    private bool hasEmitterId;
    private int emitterId_;
    public bool HasEmitterId {
      get { return hasEmitterId; }
    }
    public int EmitterId {
      get { return emitterId_; }
    }
    
    /// <summary>
    /// Fields 1 to 3 are always written, even when zero. Fields 5 to 7 are written only when their
    /// flags are set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, targetId_);
      output.WriteInt32(2, abilityId_);
      // The enum is written by its integer value under field 3.
      output.WriteEnum(3, (int) result_, result_);
      // An empty list writes nothing, matching CalcSerializedSize, whose loop adds no bytes for an
      // empty list.
      if (damages_ != null && damages_.Count > 0) {
        output.WriteMessageArray(4, damages_);
      }
      if (hasHealValue) {
        output.WriteInt32(5, healValue_);
      }
      if (hasAbilityInstanceId) {
        output.WriteInt32(6, abilityInstanceId_);
      }
      if (hasEmitterId) {
        output.WriteInt32(7, emitterId_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Adds tag plus value bytes for each field. For example, targetId 3, abilityId 7 and result
    /// HIT (2) each cost 2 bytes, giving 6 with no damages or optional fields. A negative int32 is
    /// sign-extended to a 10-byte varint, so targetId -1 alone costs 11 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, targetId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, abilityId_);
      size += pb::CodedOutputStream.ComputeEnumSize(3, (int) Result);
      // The result is recomputed on every call and never cached. SerializedSize therefore walks
      // every damage element each time it is read.
      if (damages_ != null) {
        foreach (global::Sh.ServerInteraction.Damage element in damages_) {
          size += pb::CodedOutputStream.ComputeMessageSize(4, element);
        }
      }
      if (hasHealValue) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, healValue_);
      }
      if (hasAbilityInstanceId) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, abilityInstanceId_);
      }
      if (hasEmitterId) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, emitterId_);
      }
      return size;
    }
    /// <summary>
    /// Every instance returns the same hash, so any two instances that Equals calls equal also
    /// share a hash code.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Compares field by field. The optional fields count as equal when both are absent, whatever
    /// values they store.
    /// </summary>
    public override bool Equals(object obj) {
      AbilityResultAction other = obj as AbilityResultAction;
      if (other == null) return false;
      if (targetId_ != other.targetId_) return false;
      if (abilityId_ != other.abilityId_) return false;
      if (result_ != other.result_) return false;
      // If both messages share the same collection, including the cached empty one, the element
      // comparison is skipped. Otherwise the counts must match and each element must match in
      // order.
      if (damages_ != other.damages_) {
        if (damages_.Count != other.damages_.Count) return false;
        for (int ix=0; ix < damages_.Count; ix++) {
          if (!damages_[ix].Equals(other.damages_[ix])) return false;
        }
      }
      // Presence must match first. Values are compared only when both have the field, so an absent
      // 0 and an absent 5 are equal.
      if (hasHealValue != other.hasHealValue || (hasHealValue && !healValue_.Equals(other.healValue_))) return false;
      if (hasAbilityInstanceId != other.hasAbilityInstanceId || (hasAbilityInstanceId && !abilityInstanceId_.Equals(other.abilityInstanceId_))) return false;
      if (hasEmitterId != other.hasEmitterId || (hasEmitterId && !emitterId_.Equals(other.emitterId_))) return false;
      return true;
    }
    
    /// <summary>
    /// Output follows the wire field order. Fields 1 to 3 are passed as always present, and
    /// optional fields print according to their flags.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("targetId", true, targetId_, writer);
      PrintField("abilityId", true, abilityId_, writer);
      PrintField("result", true, result_, writer);
      PrintField("damages", damages_, writer);
      PrintField("healValue", hasHealValue, healValue_, writer);
      PrintField("abilityInstanceId", hasAbilityInstanceId, abilityInstanceId_, writer);
      PrintField("emitterId", hasEmitterId, emitterId_, writer);
    }
  }
  #endregion
  
  
  #region AbilityResultEndAction
  /// <summary>
  /// Three-field message with no optional or repeated fields. All three integers are always set and
  /// always written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AbilityResultEndAction : pb::GeneratedMessageLite<AbilityResultEndAction> {
    private AbilityResultEndAction() {}
    private static readonly AbilityResultEndAction defaultInstance = new AbilityResultEndAction(
        default(int),
        default(int),
        default(int));
    public const int ExtFieldNumber = 112;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.AbilityResultEndAction> Ext;
      
    /// <summary>
    /// Takes no presence arguments, because every field is always treated as present.
    /// </summary>
    public AbilityResultEndAction(
        int _targetId, 
        int _abilityId, 
        int _abilityInstanceId) {
      this.targetId_ = _targetId;
      this.abilityId_ = _abilityId;
      this.abilityInstanceId_ = _abilityInstanceId;
    }
    
    /// <summary>
    /// Fields missing from the stream stay 0, with no way to tell them apart from an explicit 0.
    /// </summary>
    public AbilityResultEndAction(
        pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadInt32(out targetId_);
            break;
          }
          case 16: {
            input.ReadInt32(out abilityId_);
            break;
          }
          // Tag 24 is field 3 as a varint. It is read here as a plain int32, unlike
          // AbilityResultAction, where field 3 is the Result enum.
          case 24: {
            input.ReadInt32(out abilityInstanceId_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    static AbilityResultEndAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AbilityResultEndAction(input, extensionRegistry);
    }
    
    public static AbilityResultEndAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override AbilityResultEndAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
        
    
    private int targetId_;
    public int TargetId {
      get { return targetId_; }
    }
    
    private int abilityId_;
    public int AbilityId {
      get { return abilityId_; }
    }
    
    private int abilityInstanceId_;
    public int AbilityInstanceId {
      get { return abilityInstanceId_; }
    }
    
    /// <summary>
    /// Writes all three fields unconditionally, in field order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, targetId_);
      output.WriteInt32(2, abilityId_);
      output.WriteInt32(3, abilityInstanceId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For example, targetId 1, abilityId 200 and abilityInstanceId 5 cost 2, 3 and 2 bytes, giving
    /// 7, because 200 needs a 2-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, targetId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, abilityId_);
      size += pb::CodedOutputStream.ComputeInt32Size(3, abilityInstanceId_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Because no field is optional, plain value comparison of the three integers is enough.
    /// </summary>
    public override bool Equals(object obj) {
      AbilityResultEndAction other = obj as AbilityResultEndAction;
      if (other == null) return false;
      if (targetId_ != other.targetId_) return false;
      if (abilityId_ != other.abilityId_) return false;
      if (abilityInstanceId_ != other.abilityInstanceId_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("targetId", true, targetId_, writer);
      PrintField("abilityId", true, abilityId_, writer);
      PrintField("abilityInstanceId", true, abilityInstanceId_, writer);
    }
  }
  #endregion
  
  
  #region BuffAbilityAction
  /// <summary>
  /// Buff applied by an ability to a target. It carries two integers and a repeated list of
  /// BuffModifier messages, which is never null after construction.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BuffAbilityAction : pb::GeneratedMessageLite<BuffAbilityAction> {
    private BuffAbilityAction() { modifiers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BuffModifier>(); }
    private static readonly BuffAbilityAction defaultInstance = new BuffAbilityAction(
        default(int),
        default(int),
        default(scg::IList<global::Sh.ServerInteraction.BuffModifier>));
    public const int ExtFieldNumber = 107;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.BuffAbilityAction> Ext;
      
    public BuffAbilityAction(
        int _targetId, 
        int _abilityId, 
        scg::IList<global::Sh.ServerInteraction.BuffModifier> _modifiers) {
      this.targetId_ = _targetId;
      this.abilityId_ = _abilityId;
      // Wraps the caller's list without copying it. A null list becomes the shared cached empty
      // collection.
      this.modifiers_ = _modifiers != null ? new sco::ReadOnlyCollection<global::Sh.ServerInteraction.BuffModifier>(_modifiers) : pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BuffModifier>();
    }
    
    public BuffAbilityAction(
        pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadInt32(out targetId_);
            break;
          }
          case 16: {
            input.ReadInt32(out abilityId_);
            break;
          }
          // Tag 26 is field 3, length-delimited (3 << 3 | 2). It holds the repeated BuffModifier
          // messages.
          case 26: {
            modifiers_ = input.ReadMessageArray<global::Sh.ServerInteraction.BuffModifier>(tag, global::Sh.ServerInteraction.BuffModifier.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      // As with damages, the stream constructor starts modifiers_ as null, so this restores the
      // non-null rule that ModifiersNullOrEmpty and Equals rely on.
      if (modifiers_ == null) { modifiers_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.BuffModifier>(); }
      input.CheckLastTagZero();
    }
    
    static BuffAbilityAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BuffAbilityAction(input, extensionRegistry);
    }
    
    public static BuffAbilityAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BuffAbilityAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
        
    
    private int targetId_;
    public int TargetId {
      get { return targetId_; }
    }
    
    private int abilityId_;
    public int AbilityId {
      get { return abilityId_; }
    }
    
    private sco::ReadOnlyCollection<global::Sh.ServerInteraction.BuffModifier> modifiers_;
    /// <summary>
    /// Reads Count directly with no null check, which relies on modifiers_ always being set by
    /// either constructor.
    /// </summary>
    public bool ModifiersNullOrEmpty {
      get { return modifiers_.Count == 0; }
    }
    public sco::ReadOnlyCollection<global::Sh.ServerInteraction.BuffModifier> ModifiersList {
      get { return modifiers_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, targetId_);
      output.WriteInt32(2, abilityId_);
      // An empty list is left off the wire entirely. A reader will then rebuild it as the cached
      // empty collection.
      if (modifiers_ != null && modifiers_.Count > 0) {
        output.WriteMessageArray(3, modifiers_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, targetId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, abilityId_);
      if (modifiers_ != null) {
        foreach (global::Sh.ServerInteraction.BuffModifier element in modifiers_) {
          size += pb::CodedOutputStream.ComputeMessageSize(3, element);
        }
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      BuffAbilityAction other = obj as BuffAbilityAction;
      if (other == null) return false;
      if (targetId_ != other.targetId_) return false;
      if (abilityId_ != other.abilityId_) return false;
      // If both messages share the same collection reference, the loop is skipped. Otherwise the
      // counts must match and each BuffModifier must equal its counterpart at the same index.
      if (modifiers_ != other.modifiers_) {
        if (modifiers_.Count != other.modifiers_.Count) return false;
        for (int ix=0; ix < modifiers_.Count; ix++) {
          if (!modifiers_[ix].Equals(other.modifiers_[ix])) return false;
        }
      }
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("targetId", true, targetId_, writer);
      PrintField("abilityId", true, abilityId_, writer);
      PrintField("modifiers", modifiers_, writer);
    }
  }
  #endregion
  
  
  #region AbilityResultBeginAction
  /// <summary>
  /// Start of an ability use. It has a required-style ability id, an optional target id with its
  /// own flag, and an optional target position that counts as present when it is non-null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AbilityResultBeginAction : pb::GeneratedMessageLite<AbilityResultBeginAction> {
    private AbilityResultBeginAction() {}
    /// <summary>
    /// The third argument is the default for Pair, so the default instance has no target position.
    /// The null for targetId leaves that field absent.
    /// </summary>
    private static readonly AbilityResultBeginAction defaultInstance = new AbilityResultBeginAction(
        default(int),
        null,
        default(global::Sh.Settings.Pair));
    public const int ExtFieldNumber = 108;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.AbilityResultBeginAction> Ext;
      
    /// <summary>
    /// A null _targetId leaves the target absent. A null _targetPos leaves the position absent,
    /// because HasTargetPos only checks for null.
    /// </summary>
    public AbilityResultBeginAction(
        int _abilityId, 
        int? _targetId, 
        global::Sh.Settings.Pair _targetPos) {
      this.abilityId_ = _abilityId;
      // targetId_ and its flag are set together, so TargetId returns 0 whenever HasTargetId is
      // false.
      if (_targetId.HasValue) {
        this.targetId_ = _targetId.Value;
        this.hasTargetId = true;
      }
      this.targetPos_ = _targetPos;
    }
    
    public AbilityResultBeginAction(
        pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadInt32(out abilityId_);
            break;
          }
          case 16: {
            // The flag comes from the read result, so the target counts as present only after
            // field 2 has been read.
            hasTargetId = input.ReadInt32(out targetId_);
            break;
          }
          // Field 3 (tag 26) is a nested Pair message, parsed from Pair.DefaultInstance with the
          // same registry.
          case 26: {
            targetPos_ = input.ReadMessage<global::Sh.Settings.Pair>(global::Sh.Settings.Pair.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    static AbilityResultBeginAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new AbilityResultBeginAction(input, extensionRegistry);
    }
    
    public static AbilityResultBeginAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override AbilityResultBeginAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
        
    
    private int abilityId_;
    public int AbilityId {
      get { return abilityId_; }
    }
    
    private bool hasTargetId;
    private int targetId_;
    public bool HasTargetId {
      get { return hasTargetId; }
    }
    public int TargetId {
      get { return targetId_; }
    }
    
    private global::Sh.Settings.Pair targetPos_;
    /// <summary>
    /// Presence of the position is tracked by reference alone, with no separate flag as targetId
    /// has.
    /// </summary>
    public bool HasTargetPos {
      get { return targetPos_ != null; }
    }
    public global::Sh.Settings.Pair TargetPos {
      get { return targetPos_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, abilityId_);
      if (hasTargetId) {
        output.WriteInt32(2, targetId_);
      }
      // The nested Pair is written only when present, matching the null check in
      // CalcSerializedSize.
      if (targetPos_ != null) {
        output.WriteMessage(3, targetPos_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, abilityId_);
      if (hasTargetId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, targetId_);
      }
      if (targetPos_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, targetPos_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      AbilityResultBeginAction other = obj as AbilityResultBeginAction;
      if (other == null) return false;
      if (abilityId_ != other.abilityId_) return false;
      if (hasTargetId != other.hasTargetId || (hasTargetId && !targetId_.Equals(other.targetId_))) return false;
      // The message counts as unequal when only one side has a position. When this side has one,
      // the comparison is left to Pair.Equals.
      if ((targetPos_ == null && other.targetPos_ != null) || (targetPos_ != null && !targetPos_.Equals(other.targetPos_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("abilityId", true, abilityId_, writer);
      PrintField("targetId", hasTargetId, targetId_, writer);
      // The position prints only when it is present.
      PrintField("targetPos", targetPos_ != null, targetPos_, writer);
    }
  }
  #endregion
  
  
  #region ChangeZoneAction
  /// <summary>
  /// Move to a numbered zone for one battle side. Both fields are always written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChangeZoneAction : pb::GeneratedMessageLite<ChangeZoneAction> {
    private ChangeZoneAction() {}
    /// <summary>
    /// The default side is the named NO_SIDE member, not a bare default value.
    /// </summary>
    private static readonly ChangeZoneAction defaultInstance = new ChangeZoneAction(
        default(int),
        global::Sh.ServerInteraction.BattleObject.Types.Side.NO_SIDE);
    public const int ExtFieldNumber = 110;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.ChangeZoneAction> Ext;
      
    public ChangeZoneAction(
        int _zoneNum, 
        global::Sh.ServerInteraction.BattleObject.Types.Side _side) {
      this.zoneNum_ = _zoneNum;
      this.side_ = _side;
    }
    
    public ChangeZoneAction(
        pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadInt32(out zoneNum_);
            break;
          }
          // Tag 16 is field 2 as a varint. It is read into the Side enum by reference, so side_
          // keeps its prior value unless the read assigns it.
          case 16: {
            input.ReadEnum(ref side_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    static ChangeZoneAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ChangeZoneAction(input, extensionRegistry);
    }
    
    public static ChangeZoneAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ChangeZoneAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
        
    
    private int zoneNum_;
    public int ZoneNum {
      get { return zoneNum_; }
    }
    
    private global::Sh.ServerInteraction.BattleObject.Types.Side side_;
    public global::Sh.ServerInteraction.BattleObject.Types.Side Side {
      get { return side_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, zoneNum_);
      // The side is written by its integer value under field 2, even when it equals the default.
      output.WriteEnum(2, (int) side_, side_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, zoneNum_);
      // The enum size is computed from the property, which returns side_, so it matches what
      // WriteTo writes.
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Side);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      ChangeZoneAction other = obj as ChangeZoneAction;
      if (other == null) return false;
      if (zoneNum_ != other.zoneNum_) return false;
      if (side_ != other.side_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("zoneNum", true, zoneNum_, writer);
      PrintField("side", true, side_, writer);
    }
  }
  #endregion
  
  
  #region DropAbilityAction
  /// <summary>
  /// Removal of an ability from a unit, carried as two plain integer ids that are always written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DropAbilityAction : pb::GeneratedMessageLite<DropAbilityAction> {
    private DropAbilityAction() {}
    private static readonly DropAbilityAction defaultInstance = new DropAbilityAction(
        default(int),
        default(int));
    public const int ExtFieldNumber = 111;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseAction, global::Sh.ServerInteraction.DropAbilityAction> Ext;
      
    /// <summary>
    /// Both ids are stored as given. Zero is not checked and stays a valid value.
    /// </summary>
    public DropAbilityAction(
        int _objectAbilityId, 
        int _unitId) {
      this.objectAbilityId_ = _objectAbilityId;
      this.unitId_ = _unitId;
    }
    
    public DropAbilityAction(
        pb::ICodedInputStream input,
        pb::ExtensionRegistry extensionRegistry) {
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
          // Tags 8 and 16 map to fields 1 and 2. Any other nonzero tag goes to ParseUnknownField.
          case 8: {
            input.ReadInt32(out objectAbilityId_);
            break;
          }
          case 16: {
            input.ReadInt32(out unitId_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    static DropAbilityAction() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new DropAbilityAction(input, extensionRegistry);
    }
    
    public static DropAbilityAction DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override DropAbilityAction DefaultInstanceForType {
      get { return DefaultInstance; }
    }
        
    
    private int objectAbilityId_;
    public int ObjectAbilityId {
      get { return objectAbilityId_; }
    }
    
    private int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, objectAbilityId_);
      output.WriteInt32(2, unitId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Two always-present int32 fields. With ids 4 and 9 the size is 2 + 2 = 4 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, objectAbilityId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, unitId_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    /// <summary>
    /// Equal only when both ids match. Every instance returns hash 0, so equal instances always
    /// share a hash code.
    /// </summary>
    public override bool Equals(object obj) {
      DropAbilityAction other = obj as DropAbilityAction;
      if (other == null) return false;
      if (objectAbilityId_ != other.objectAbilityId_) return false;
      if (unitId_ != other.unitId_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("objectAbilityId", true, objectAbilityId_, writer);
      PrintField("unitId", true, unitId_, writer);
    }
  }
  #endregion
  
  #endregion
  
}

#endregion Designer generated code
