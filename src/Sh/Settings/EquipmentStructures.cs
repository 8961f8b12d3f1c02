/*
 * Defines two immutable protocol buffer messages for equipment settings: EquipmentView, which
 * holds a nested list of ExtendedWeaponData, and Equipment. Each can be built from constructor
 * arguments or decoded from a coded input stream. Decoding reads the stream tag by tag, stores
 * known fields in readonly fields and passes every other tag to ParseUnknownField. Encoding writes
 * the same field numbers back in ascending order. In Equipment, optional scalars carry a separate
 * has-flag and optional sub-messages use null for absence, and that presence test decides what
 * WriteTo, CalcSerializedSize, Equals and PrintTo include.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using System.Collections.ObjectModel;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace Sh.Settings {

/// <summary>
/// Immutable message with an id, a tier id, a description and a repeated list of
/// ExtendedWeaponData. Every field is readonly and set only in a constructor, so an instance never
/// changes after it is built.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class EquipmentView : pb::GeneratedMessageLite<EquipmentView> {
  /// <summary>
  /// The parameterless constructor still sets the list to an empty read-only collection, so
  /// ExtendedAnimationsNullOrEmpty can read Count without a null check.
  /// </summary>
  private EquipmentView() {
    extendedAnimations_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData>();
  }
  /// <summary>
  /// Copies the arguments directly. The list argument is wrapped in a ReadOnlyCollection, which is
  /// a view over the caller's list rather than a copy, and a null list becomes the cached empty
  /// collection.
  /// </summary>
  public  EquipmentView(
      int _id,
      int _tierId,
      string _description,
      scg::IList<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData> _extendedAnimations) {
    id_ = _id;
    tierId_ = _tierId;
    description_ = _description;
    extendedAnimations_ = _extendedAnimations != null
      ? new ReadOnlyCollection<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData>(_extendedAnimations) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData>();
  }

  /// <summary>
  /// Decodes fields until ReadTag reports no more input. A tag is (field number &lt;&lt; 3) | wire
  /// type, so 8 and 16 are varint fields 1 and 2, and 26 and 34 are length-delimited fields 3 and
  /// 4.
  /// </summary>
  public EquipmentView(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    uint tag;
    while (input.ReadTag(out tag)) {
      switch(tag) {
        // Zero is never a valid tag under the wire format, so a zero tag aborts decoding with an
        // exception.
        case 0: {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        default: {
          // An end-group tag closes the message when it is embedded as a group, so the constructor
          // returns at once without reading further.
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            return;
          }
          // Unrecognized field numbers are handed to the base class so the rest of the stream
          // stays aligned.
          ParseUnknownField(input, extensionRegistry, tag);
          break;
        }
        case 8: {
          input.ReadInt32(out id_);
          break;
        }
        case 16: {
          input.ReadInt32(out tierId_);
          break;
        }
        case 26: {
          input.ReadString(out description_);
          break;
        }
        case 34: {
          // The repeated field is read in one call that receives the current tag and the element's
          // default instance as the prototype, and the result replaces the field.
          extendedAnimations_ = input.ReadMessageArray<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData>(tag, global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData.DefaultInstance, extensionRegistry);
          break;
        }
      }
    }
    // This constructor does not chain to the private one, so the list is still null here if tag 34
    // never appeared; it is set to the empty collection before the instance is used.
    if (extendedAnimations_ == null) {
      extendedAnimations_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData>();
    }

    input.CheckLastTagZero();
  }

  /// <summary>
  /// Builds the shared default instance with zero ids and a null description; the null list
  /// argument becomes the empty collection through the public constructor.
  /// </summary>
  static EquipmentView() {
    defaultInstance = new EquipmentView(0, 0, null, null);
    // The comparison result is discarded. The line only evaluates Item.Descriptor, so any static
    // initialization of Item runs before this type's defaults are used.
    object.ReferenceEquals(global::Sh.Settings.Item.Descriptor, null);
  }
  

  public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return new EquipmentView(input, extensionRegistry);
  }
  
  private readonly int id_;
  private readonly int tierId_;
  private readonly string description_;
  /// <summary>
  /// Holds the decoded or supplied ExtendedWeaponData entries in stream order; Equals compares them
  /// position by position.
  /// </summary>
  private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData> extendedAnimations_;
  private static readonly EquipmentView defaultInstance;
  public static EquipmentView DefaultInstance {
    get {
      return defaultInstance;
    }
  }
  
  public override EquipmentView DefaultInstanceForType {
    get {
      return DefaultInstance;
    }
  }
  

  
  public int Id {
    get {
      return id_;
    }
  }
  
  public int TierId {
    get {
      return tierId_;
    }
  }
  
  public string Description {
    get {
      return description_;
    }
  }


  /// <summary>
  /// Despite the name, this reads Count directly and therefore relies on the constructors never
  /// leaving the field null.
  /// </summary>
  public bool ExtendedAnimationsNullOrEmpty {
    get { return (extendedAnimations_.Count == 0); }
  }

  public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData> ExtendedAnimationsList {
    get { return extendedAnimations_; }
  }

  /// <summary>
  /// Fields 1 to 3 are written every time, even when they hold zero or the default. Field 4 is
  /// written only when the list has entries, so an empty list produces no bytes for that field.
  /// </summary>
  public override void WriteTo(pb::ICodedOutputStream output) {
    CalcSerializedSize();
    output.WriteInt32(1, id_);
    output.WriteInt32(2, tierId_);
    output.WriteString(3, description_);
    if (extendedAnimations_ != null && extendedAnimations_.Count > 0) {
      output.WriteMessageArray(4, extendedAnimations_);
    }
  }
  
  public override int SerializedSize {
    get {
       return CalcSerializedSize();
    }
  }
  
  /// <summary>
  /// Adds up the encoded size of each field that WriteTo emits. An empty list adds nothing because
  /// the loop has no elements, which matches WriteTo skipping it. Keep this method in step with
  /// WriteTo whenever fields change.
  /// </summary>
  private int CalcSerializedSize() {
    int size = 0;
    size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
    size += pb::CodedOutputStream.ComputeInt32Size(2, tierId_);
    size += pb::CodedOutputStream.ComputeStringSize(3, description_);
    if (extendedAnimations_ != null) {
      foreach (global::Sh.Settings.EquipmentView.Types.ExtendedWeaponData element in extendedAnimations_) {
        size += pb::CodedOutputStream.ComputeMessageSize(4, element);
      }
    }
    return size;
  }
  
  public override int GetHashCode() {
    return 0;
  }
  
  /// <summary>
  /// Compares every field in turn. The description uses string equality, so two null descriptions
  /// count as equal.
  /// </summary>
  public override bool Equals(object obj) {
    EquipmentView other = obj as EquipmentView;
    if (other == null) return false;

    if (id_.Equals(other.id_) == false) return false;
    if (tierId_.Equals(other.tierId_) == false) return false;
    if (description_ != other.description_) return false;
    // When both sides hold the same collection instance, the element loop is skipped. Otherwise
    // the lists must match in length and be equal element by element in the same order.
    if (extendedAnimations_ != other.extendedAnimations_) {
      if (extendedAnimations_.Count != other.extendedAnimations_.Count)
        return false;
      for (int ix=0; ix < extendedAnimations_.Count; ix++) {
        if (!extendedAnimations_[ix].Equals(other.extendedAnimations_[ix]))
          return false;
      }
    }
    return true;
  }
  
  /// <summary>
  /// The three scalar fields are always printed because their presence argument is the constant
  /// true.
  /// </summary>
  public override void PrintTo(global::System.Text.StringBuilder writer) {
    PrintField("id", true, id_, writer);
    PrintField("tierId", true, tierId_, writer);
    PrintField("description", true, description_, writer);
    PrintField("extendedAnimations", extendedAnimations_, writer);
  }
  #region Nested types
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Types {
    /// <summary>
    /// Nested message pairing a WeaponSubRole enum (field 1) with an animation string (field 2); it
    /// is used as the element type of EquipmentView's repeated field 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class ExtendedWeaponData : pb::GeneratedMessageLite<ExtendedWeaponData> {
      private ExtendedWeaponData() {
      }
      public  ExtendedWeaponData(
          global::Sh.Settings.WeaponSubRole _weaponSubRole,
          string _weaponAnimation) {
        weaponSubRole_ = _weaponSubRole;
        weaponAnimation_ = _weaponAnimation;
      }

      /// <summary>
      /// Tag 8 is field 1 as a varint holding the enum, and tag 18 is field 2 as a length-delimited
      /// string; other tags follow the same zero, end-group and unknown-field handling as
      /// EquipmentView.
      /// </summary>
      public ExtendedWeaponData(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            case 8: {
              input.ReadEnum(ref weaponSubRole_);
              break;
            }
            case 18: {
              input.ReadString(out weaponAnimation_);
              break;
            }
          }
        }

        input.CheckLastTagZero();
      }

      static ExtendedWeaponData() {
        // The default instance uses WeaponSubRole.UNKNOWN and a null animation string.
        defaultInstance = new ExtendedWeaponData(global::Sh.Settings.WeaponSubRole.UNKNOWN, null);
        object.ReferenceEquals(global::Sh.Settings.Item.Descriptor, null);
      }
      

      public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        return new ExtendedWeaponData(input, extensionRegistry);
      }
      
      private readonly global::Sh.Settings.WeaponSubRole weaponSubRole_;
      private readonly string weaponAnimation_;
      private static readonly ExtendedWeaponData defaultInstance;
      public static ExtendedWeaponData DefaultInstance {
        get {
          return defaultInstance;
        }
      }
      
      public override ExtendedWeaponData DefaultInstanceForType {
        get {
          return DefaultInstance;
        }
      }
      

      

      public global::Sh.Settings.WeaponSubRole WeaponSubRole {
        get {
          return weaponSubRole_;
        }
      }

      public string WeaponAnimation {
        get {
          return weaponAnimation_;
        }
      }

      public override void WriteTo(pb::ICodedOutputStream output) {
        CalcSerializedSize();
        // Both fields are always written; the enum is passed both as its integer value and as the
        // typed enum.
        output.WriteEnum(1, (int) weaponSubRole_, weaponSubRole_);
        output.WriteString(2, weaponAnimation_);
      }
      
      public override int SerializedSize {
        get {
           return CalcSerializedSize();
        }
      }
      
      /// <summary>
      /// Sizes the same two fields WriteTo writes. It reads the enum through the WeaponSubRole
      /// property, which returns the same backing field.
      /// </summary>
      private int CalcSerializedSize() {
        int size = 0;
        size += pb::CodedOutputStream.ComputeEnumSize(1, (int) WeaponSubRole);
        size += pb::CodedOutputStream.ComputeStringSize(2, weaponAnimation_);
        return size;
      }
      
      public override int GetHashCode() {
        return 0;
      }
      
      /// <summary>
      /// Two entries are equal when both the sub-role and the animation string match; null strings
      /// on both sides count as equal.
      /// </summary>
      public override bool Equals(object obj) {
        ExtendedWeaponData other = obj as ExtendedWeaponData;
        if (other == null) return false;

        if (weaponSubRole_.Equals(other.weaponSubRole_) == false) return false;
        if (weaponAnimation_ != other.weaponAnimation_) return false;
        return true;
      }
      
      public override void PrintTo(global::System.Text.StringBuilder writer) {
        PrintField("weaponSubRole", true, weaponSubRole_, writer);
        PrintField("weaponAnimation", true, weaponAnimation_, writer);
      }
    }
    
  }
  #endregion
  
}

/// <summary>
/// Immutable equipment definition. Fields 1 to 4 are always present. Restrictions are repeated. The
/// optional fields use has-flags for scalars and null for the Parameters and Power sub-messages.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class Equipment : pb::GeneratedMessageLite<Equipment> {
  /// <summary>
  /// As in EquipmentView, the private constructor sets the repeated field to the empty collection
  /// so RestrictionsNullOrEmpty can read Count safely.
  /// </summary>
  private Equipment() {
    restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
  }
  /// <summary>
  /// Each nullable argument that has a value is stored and its has-flag is set; a null argument
  /// leaves the field initializer value and a false flag. For example, passing _sortIndex = 5 gives
  /// SortIndex 5 and HasSortIndex true, while null gives 0 and false.
  /// </summary>
  public  Equipment(
      int _id,
      global::Sh.Settings.EquipmentType _type,
      global::Sh.Settings.Rarity _rarity,
      string _tierTag,
      scg::IList<global::Sh.Settings.Restriction> _restrictions,
      int? _maxUnitStackSize,
      global::Sh.Settings.EquipmentParameters _parameters,
      int? _sortIndex,
      bool? _battleEquipment,
      global::Sh.Settings.BattleClassType? _battleClass,
      global::Sh.Settings.IntRange _power,
      int? _viewId,
      int? _gemstoneSlotGenerationRuleId) {
    id_ = _id;
    type_ = _type;
    rarity_ = _rarity;
    tierTag_ = _tierTag;
    restrictions_ = _restrictions != null
      ? new ReadOnlyCollection<global::Sh.Settings.Restriction>(_restrictions) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
    if(_maxUnitStackSize != null) {
      maxUnitStackSize_ = _maxUnitStackSize.Value;
      hasMaxUnitStackSize = true;
    }
    parameters_ = _parameters;
    if(_sortIndex != null) {
      sortIndex_ = _sortIndex.Value;
      hasSortIndex = true;
    }
    if(_battleEquipment != null) {
      battleEquipment_ = _battleEquipment.Value;
      hasBattleEquipment = true;
    }
    if(_battleClass != null) {
      battleClass_ = _battleClass.Value;
      hasBattleClass = true;
    }
    power_ = _power;
    if(_viewId != null) {
      viewId_ = _viewId.Value;
      hasViewId = true;
    }
    if(_gemstoneSlotGenerationRuleId != null) {
      gemstoneSlotGenerationRuleId_ = _gemstoneSlotGenerationRuleId.Value;
      hasGemstoneSlotGenerationRuleId = true;
    }
  }

  /// <summary>
  /// Tags follow (field &lt;&lt; 3) | wire type: 82 is field 10, 146 is field 18 and 258 is field
  /// 32, all length-delimited; 120, 232, 240, 248, 264 and 272 are the varint fields 15 and 29 to
  /// 34.
  /// </summary>
  public Equipment(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
        case 8: {
          input.ReadInt32(out id_);
          break;
        }
        case 16: {
          input.ReadEnum(ref type_);
          break;
        }
        case 24: {
          input.ReadEnum(ref rarity_);
          break;
        }
        case 34: {
          input.ReadString(out tierTag_);
          break;
        }
        case 82: {
          restrictions_ = input.ReadMessageArray<global::Sh.Settings.Restriction>(tag, global::Sh.Settings.Restriction.DefaultInstance, extensionRegistry);
          break;
        }
        // The has-flag takes the return value of the read, so presence is recorded exactly when
        // the read reports success.
        case 120: {
          hasMaxUnitStackSize = input.ReadInt32(out maxUnitStackSize_);
          break;
        }
        // A sub-message replaces any earlier value read for the same field, and its non-null
        // reference is what HasParameters reports.
        case 146: {
          parameters_ = input.ReadMessage<global::Sh.Settings.EquipmentParameters>(global::Sh.Settings.EquipmentParameters.DefaultInstance, extensionRegistry);
          break;
        }
        case 232: {
          hasSortIndex = input.ReadInt32(out sortIndex_);
          break;
        }
        case 240: {
          hasBattleEquipment = input.ReadBool(out battleEquipment_);
          break;
        }
        // Unlike the integer fields, the enum flag is only ever set to true here. A failed read
        // leaves the flag unchanged rather than clearing it.
        case 248: {
          if(input.ReadEnum(ref battleClass_)) {
            hasBattleClass = true;
          }
          break;
        }
        case 258: {
          power_ = input.ReadMessage<global::Sh.Settings.IntRange>(global::Sh.Settings.IntRange.DefaultInstance, extensionRegistry);
          break;
        }
        case 264: {
          hasViewId = input.ReadInt32(out viewId_);
          break;
        }
        case 272: {
          hasGemstoneSlotGenerationRuleId = input.ReadInt32(out gemstoneSlotGenerationRuleId_);
          break;
        }
      }
    }
    // Restrictions stay null if tag 82 never appeared, so they are swapped for the empty
    // collection before the instance is used.
    if (restrictions_ == null) {
      restrictions_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.Restriction>();
    }

    input.CheckLastTagZero();
  }

  static Equipment() {
    // The nullable arguments 1, 0, false, UNKNOWN_BATTLE_CLASS_TYPE, 0 and 0 all have values. As a
    // result, the default instance reports true for HasMaxUnitStackSize, HasSortIndex,
    // HasBattleEquipment, HasBattleClass, HasViewId and HasGemstoneSlotGenerationRuleId, while
    // Parameters and Power stay null.
    defaultInstance = new Equipment(0, global::Sh.Settings.EquipmentType.UNKNOWN_EQUIPMENT, global::Sh.Settings.Rarity.COMMON, null, null, 1, null, 0, false, global::Sh.Settings.BattleClassType.UNKNOWN_BATTLE_CLASS_TYPE, null, 0, 0);
    object.ReferenceEquals(global::Sh.Settings.Item.Descriptor, null);
  }
  

  public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return new Equipment(input, extensionRegistry);
  }
  
  private readonly int id_;
  private readonly global::Sh.Settings.EquipmentType type_;
  private readonly global::Sh.Settings.Rarity rarity_;
  private readonly string tierTag_;
  private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> restrictions_;
  /// <summary>
  /// Each has-flag starts false, and its paired value field keeps its initializer when the field is
  /// absent from the stream or the constructor argument is null.
  /// </summary>
  private readonly bool hasMaxUnitStackSize = false;
  /// <summary>
  /// An unset MaxUnitStackSize reads as 1, not 0, because this initializer survives when tag 120 is
  /// absent.
  /// </summary>
  private readonly int maxUnitStackSize_ = 1;
  private readonly global::Sh.Settings.EquipmentParameters parameters_;
  private readonly bool hasSortIndex = false;
  private readonly int sortIndex_ = 0;
  private readonly bool hasBattleEquipment = false;
  private readonly bool battleEquipment_ = false;
  private readonly bool hasBattleClass = false;
  /// <summary>
  /// This field has no initializer, so when the flag is unset it holds the enum's zero value.
  /// </summary>
  private readonly global::Sh.Settings.BattleClassType battleClass_;
  private readonly global::Sh.Settings.IntRange power_;
  private readonly bool hasViewId = false;
  private readonly int viewId_ = 0;
  private readonly bool hasGemstoneSlotGenerationRuleId = false;
  private readonly int gemstoneSlotGenerationRuleId_ = 0;
  private static readonly Equipment defaultInstance;
  public static Equipment DefaultInstance {
    get {
      return defaultInstance;
    }
  }
  
  public override Equipment DefaultInstanceForType {
    get {
      return DefaultInstance;
    }
  }
  

  
  public int Id {
    get {
      return id_;
    }
  }
  
  public global::Sh.Settings.EquipmentType Type {
    get {
      return type_;
    }
  }
  
  public global::Sh.Settings.Rarity Rarity {
    get {
      return rarity_;
    }
  }
  
  public string TierTag {
    get {
      return tierTag_;
    }
  }


  public bool RestrictionsNullOrEmpty {
    get { return (restrictions_.Count == 0); }
  }

  public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.Settings.Restriction> RestrictionsList {
    get { return restrictions_; }
  }

  public bool HasMaxUnitStackSize {
    get { return hasMaxUnitStackSize; }
  }

  public int MaxUnitStackSize {
    get { return maxUnitStackSize_; }
  }

  /// <summary>
  /// Presence for the two sub-message fields is the reference itself being non-null; there is no
  /// separate flag for them.
  /// </summary>
  public bool HasParameters {
    get { return parameters_ != null; }
  }

  public global::Sh.Settings.EquipmentParameters Parameters {
    get { return parameters_; }
  }

  public bool HasSortIndex {
    get { return hasSortIndex; }
  }

  public int SortIndex {
    get { return sortIndex_; }
  }

  public bool HasBattleEquipment {
    get { return hasBattleEquipment; }
  }

  public bool BattleEquipment {
    get { return battleEquipment_; }
  }

  public bool HasBattleClass {
    get { return hasBattleClass; }
  }

  public global::Sh.Settings.BattleClassType BattleClass {
    get { return battleClass_; }
  }

  public bool HasPower {
    get { return power_ != null; }
  }

  public global::Sh.Settings.IntRange Power {
    get { return power_; }
  }

  public bool HasViewId {
    get { return hasViewId; }
  }

  public int ViewId {
    get { return viewId_; }
  }

  public bool HasGemstoneSlotGenerationRuleId {
    get { return hasGemstoneSlotGenerationRuleId; }
  }

  public int GemstoneSlotGenerationRuleId {
    get { return gemstoneSlotGenerationRuleId_; }
  }

  /// <summary>
  /// Fields 1 to 4 are always written. The repeated field is written only when it is non-empty, and
  /// each optional field only when its flag is set or its reference is non-null. Output goes in
  /// ascending field-number order.
  /// </summary>
  public override void WriteTo(pb::ICodedOutputStream output) {
    CalcSerializedSize();
    output.WriteInt32(1, id_);
    output.WriteEnum(2, (int) type_, type_);
    output.WriteEnum(3, (int) rarity_, rarity_);
    output.WriteString(4, tierTag_);
    if (restrictions_ != null && restrictions_.Count > 0) {
      output.WriteMessageArray(10, restrictions_);
    }
    if (hasMaxUnitStackSize) {
      output.WriteInt32(15, maxUnitStackSize_);
    }
    if (parameters_ != null) {
      output.WriteMessage(18, parameters_);
    }
    if (hasSortIndex) {
      output.WriteInt32(29, sortIndex_);
    }
    if (hasBattleEquipment) {
      output.WriteBool(30, battleEquipment_);
    }
    if (hasBattleClass) {
      output.WriteEnum(31, (int) battleClass_, battleClass_);
    }
    if (power_ != null) {
      output.WriteMessage(32, power_);
    }
    if (hasViewId) {
      output.WriteInt32(33, viewId_);
    }
    if (hasGemstoneSlotGenerationRuleId) {
      output.WriteInt32(34, gemstoneSlotGenerationRuleId_);
    }
  }
  
  public override int SerializedSize {
    get {
       return CalcSerializedSize();
    }
  }
  
  /// <summary>
  /// Mirrors WriteTo's presence tests field for field, so the computed size equals the bytes
  /// WriteTo produces. For example, an unset sortIndex contributes nothing even though sortIndex_
  /// holds 0.
  /// </summary>
  private int CalcSerializedSize() {
    int size = 0;
    size += pb::CodedOutputStream.ComputeInt32Size(1, id_);
    size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Type);
    size += pb::CodedOutputStream.ComputeEnumSize(3, (int) Rarity);
    size += pb::CodedOutputStream.ComputeStringSize(4, tierTag_);
    if (restrictions_ != null) {
      foreach (global::Sh.Settings.Restriction element in restrictions_) {
        size += pb::CodedOutputStream.ComputeMessageSize(10, element);
      }
    }
    if (hasMaxUnitStackSize) {
      size += pb::CodedOutputStream.ComputeInt32Size(15, maxUnitStackSize_);
    }
    if (parameters_ != null) {
      size += pb::CodedOutputStream.ComputeMessageSize(18, parameters_);
    }
    if (hasSortIndex) {
      size += pb::CodedOutputStream.ComputeInt32Size(29, sortIndex_);
    }
    if (hasBattleEquipment) {
      size += pb::CodedOutputStream.ComputeBoolSize(30, battleEquipment_);
    }
    if (hasBattleClass) {
      size += pb::CodedOutputStream.ComputeEnumSize(31, (int) BattleClass);
    }
    if (power_ != null) {
      size += pb::CodedOutputStream.ComputeMessageSize(32, power_);
    }
    if (hasViewId) {
      size += pb::CodedOutputStream.ComputeInt32Size(33, viewId_);
    }
    if (hasGemstoneSlotGenerationRuleId) {
      size += pb::CodedOutputStream.ComputeInt32Size(34, gemstoneSlotGenerationRuleId_);
    }
    return size;
  }
  
  public override int GetHashCode() {
    return 0;
  }
  
  /// <summary>
  /// Optional scalars compare their has-flags first and compare values only when both flags are
  /// set. Two instances that both lack a field are therefore equal whatever their stored values.
  /// </summary>
  public override bool Equals(object obj) {
    Equipment other = obj as Equipment;
    if (other == null) return false;

    if (id_.Equals(other.id_) == false) return false;
    if (type_.Equals(other.type_) == false) return false;
    if (rarity_.Equals(other.rarity_) == false) return false;
    if (tierTag_ != other.tierTag_) return false;
    // Restrictions compare as in EquipmentView: the same instance short-circuits, otherwise the
    // lengths and each element in order must match.
    if (restrictions_ != other.restrictions_) {
      if (restrictions_.Count != other.restrictions_.Count)
        return false;
      for (int ix=0; ix < restrictions_.Count; ix++) {
        if (!restrictions_[ix].Equals(other.restrictions_[ix]))
          return false;
      }
    }
    if (hasMaxUnitStackSize != other.hasMaxUnitStackSize ||
        hasMaxUnitStackSize && !maxUnitStackSize_.Equals(other.maxUnitStackSize_)) return false;
    // A null sub-message equals only another null. When this side is non-null, the comparison is
    // left to that message's own Equals.
    if (parameters_ == null && other.parameters_ != null ||
        parameters_ != null && !parameters_.Equals(other.parameters_)) return false;
    if (hasSortIndex != other.hasSortIndex ||
        hasSortIndex && !sortIndex_.Equals(other.sortIndex_)) return false;
    if (hasBattleEquipment != other.hasBattleEquipment ||
        hasBattleEquipment && !battleEquipment_.Equals(other.battleEquipment_)) return false;
    if (hasBattleClass != other.hasBattleClass ||
        hasBattleClass && !battleClass_.Equals(other.battleClass_)) return false;
    if (power_ == null && other.power_ != null ||
        power_ != null && !power_.Equals(other.power_)) return false;
    if (hasViewId != other.hasViewId ||
        hasViewId && !viewId_.Equals(other.viewId_)) return false;
    if (hasGemstoneSlotGenerationRuleId != other.hasGemstoneSlotGenerationRuleId ||
        hasGemstoneSlotGenerationRuleId && !gemstoneSlotGenerationRuleId_.Equals(other.gemstoneSlotGenerationRuleId_)) return false;
    return true;
  }
  
  /// <summary>
  /// Required fields always print. Optional fields print only when their has-flag is set or their
  /// sub-message is non-null, the same presence tests WriteTo uses.
  /// </summary>
  public override void PrintTo(global::System.Text.StringBuilder writer) {
    PrintField("id", true, id_, writer);
    PrintField("type", true, type_, writer);
    PrintField("rarity", true, rarity_, writer);
    PrintField("tierTag", true, tierTag_, writer);
    PrintField("restrictions", restrictions_, writer);
    PrintField("maxUnitStackSize", hasMaxUnitStackSize, maxUnitStackSize_, writer);
    PrintField("parameters", parameters_ != null, parameters_, writer);
    PrintField("sortIndex", hasSortIndex, sortIndex_, writer);
    PrintField("battleEquipment", hasBattleEquipment, battleEquipment_, writer);
    PrintField("battleClass", hasBattleClass, battleClass_, writer);
    PrintField("power", power_ != null, power_, writer);
    PrintField("viewId", hasViewId, viewId_, writer);
    PrintField("gemstoneSlotGenerationRuleId", hasGemstoneSlotGenerationRuleId, gemstoneSlotGenerationRuleId_, writer);
  }
}

}

#endregion


#pragma warning restore 1591, 0612, 3021
