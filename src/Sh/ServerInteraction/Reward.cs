/*
 * Defines immutable protocol-buffer lite messages for rewards: equipment, a unit and a happiness
 * change, plus the UnitInfo and UnitInfoRandom payloads that a unit reward carries. Each type is
 * built either from constructor arguments or by a parsing constructor. That constructor reads wire
 * tags in a loop, stores known fields, hands other tags to ParseUnknownField, and stops at end of
 * input or at an end-group tag. WriteTo emits fields in field-number order, and CalcSerializedSize
 * sums the same fields with the matching Compute helpers, so the two must change together.
 * EquipmentReward, UnitReward and HappinessReward also carry an extension number and handle for
 * Settings.Reward.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class EquipmentReward : pb::GeneratedMessageLite<EquipmentReward> {
    
    /// <summary>
    /// Field number under which an EquipmentReward travels as an extension of Settings.Reward, and
    /// Ext is typed for that pairing. UnitReward and HappinessReward use 102 and 103, so the three
    /// numbers must stay distinct.
    /// </summary>
    public const int ExtFieldNumber = 101;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Reward, EquipmentReward> Ext;
    
    /// <summary>
    /// Shared empty instance: both sub-messages are null, so HasEquipmentRandom is false and
    /// WriteTo emits nothing, giving size 0.
    /// </summary>
    private static readonly EquipmentReward defaultInstance = new EquipmentReward(_equipment: null, _equipmentRandom: null);
    /// <summary>
    /// The fields are readonly, and the parsing constructor can still assign them only because it
    /// is a constructor, so an instance cannot change once built.
    /// </summary>
    private readonly global::Sh.Settings.EquipmentEntry equipment_;
    private readonly global::Sh.Settings.EquipmentEntryRandom equipmentRandom_;
    
    /// <summary>
    /// Leaves both fields null, the same state as defaultInstance.
    /// </summary>
    private EquipmentReward() { }
    
    public EquipmentReward(global::Sh.Settings.EquipmentEntry _equipment, global::Sh.Settings.EquipmentEntryRandom _equipmentRandom) {
      equipment_ = _equipment;
      equipmentRandom_ = _equipmentRandom;
    }
    /// <summary>
    /// Reads one tag at a time. A tag packs the field number and wire type as (number &lt;&lt; 3) |
    /// type, so 10 is field 1 and 18 is field 2, both length-delimited (type 2). A later occurrence
    /// of the same field replaces the earlier value rather than merging with it.
    /// </summary>
    public EquipmentReward(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
       uint tag;
       while (input.ReadTag(out tag)) {
         switch(tag) {
           // Tag 0 is never a valid field key, so it aborts parsing with an exception.
           case 0:
             throw pb::InvalidProtocolBufferException.InvalidTag();
           default: {
             // An end-group tag ends this message's fields, so the constructor returns at once and
             // leaves the bytes after it to the caller's reader.
             if (pb::WireFormat.IsEndGroupTag(tag)) {
               input.CheckLastTagZero();
               return;
             }
             // A tag that matches no case is passed to ParseUnknownField with the registry, so
             // fields this type does not know do not stop the parse.
             ParseUnknownField(input, extensionRegistry, tag);
             break;
           }
           case 10: {
             equipment_ = input.ReadMessage<global::Sh.Settings.EquipmentEntry>(global::Sh.Settings.EquipmentEntry.DefaultInstance, extensionRegistry);
             break;
           }
           case 18: {
             equipmentRandom_ = input.ReadMessage<global::Sh.Settings.EquipmentEntryRandom>(global::Sh.Settings.EquipmentEntryRandom.DefaultInstance, extensionRegistry);
             break;
           }
         }
       }
       input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Factory the base class calls to build a fresh instance from a stream; this instance's own
    /// contents play no part.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new EquipmentReward(input, extensionRegistry);
    }
    
    public static EquipmentReward DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override EquipmentReward DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Extensions
    /// <summary>
    /// Reading Proto.Reward.Descriptor runs that type's static initialization before this type is
    /// first used; the comparison result is discarded. The other four message types do the same.
    /// </summary>
    static EquipmentReward() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Reward.Descriptor, null);
    }
    #endregion
    
    /// <summary>
    /// Unlike EquipmentRandom there is no Has property, so callers test for null to see whether
    /// field 1 was present.
    /// </summary>
    public global::Sh.Settings.EquipmentEntry Equipment {
      get { return equipment_; }
    }
    
    public bool HasEquipmentRandom {
      get { return equipmentRandom_ != null; }
    }
    public global::Sh.Settings.EquipmentEntryRandom EquipmentRandom {
      get { return equipmentRandom_; }
    }
    
    /// <summary>
    /// Each field is written only when non-null, field 1 before field 2, matching
    /// CalcSerializedSize term by term.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (equipment_ != null) {
        output.WriteMessage(1, equipment_);
      }
      if (equipmentRandom_ != null) {
        output.WriteMessage(2, equipmentRandom_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// ComputeMessageSize counts the tag, the length prefix and the nested bytes. For example, a
    /// nested message of 3 bytes costs 1 + 1 + 3 = 5, and with both fields of that size the total
    /// is 10.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (equipment_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, equipment_);
      }
      if (equipmentRandom_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, equipmentRandom_);
      }
      return size;
    }
    
    /// <summary>
    /// A constant keeps equal instances hashing alike no matter which fields Equals compares.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      EquipmentReward other = obj as EquipmentReward;
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Two nulls count as equal, and a null on this side alone fails. Otherwise the nested
      // message's own Equals decides.
      if (equipment_ == null && other.equipment_ != null || equipment_ != null && !equipment_.Equals(other.equipment_))
        return false;
      if (equipmentRandom_ == null && other.equipmentRandom_ != null || equipmentRandom_ != null && !equipmentRandom_.Equals(other.equipmentRandom_))
        return false;
      return true;
    }
    
    /// <summary>
    /// equipment is printed with presence forced to true, so it appears even when null;
    /// equipmentRandom appears only when set.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("equipment", true, equipment_, writer);
      PrintField("equipmentRandom", equipmentRandom_ != null, equipmentRandom_, writer);
    }
  }
  
  /// <summary>
  /// Unit description with three scalar fields and three repeated message lists, exposed as
  /// ReadOnlyCollection so that no items can be added or removed through this object.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitInfo : pb::GeneratedMessageLite<UnitInfo> {
    /// <summary>
    /// Default: MALE, a null name, potentialId 0 and, since the list arguments are null, the cached
    /// empty collections.
    /// </summary>
    private static readonly UnitInfo defaultInstance = new UnitInfo(global::Sh.Settings.Sex.MALE, null, 0, null, null, null);
    /// <summary>
    /// The initializer runs before any constructor body, so the parsing constructor keeps MALE when
    /// field 2 never appears.
    /// </summary>
    private readonly global::Sh.Settings.Sex sex_ = global::Sh.Settings.Sex.MALE;
    private readonly string name_;
    private readonly int potentialId_;
    
    private readonly ReadOnlyCollection<global::Sh.Settings.UnitStatValue> baseStats_;
    private readonly ReadOnlyCollection<global::Sh.Settings.EquipmentEntry> baseEquipments_;
    private readonly ReadOnlyCollection<UnitEquipmentSlot> equipmentSlots_;
    
    /// <summary>
    /// Gives every list the cached empty collection, so Count and foreach work on it without null
    /// checks.
    /// </summary>
    private UnitInfo() {
      baseStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
      baseEquipments_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>();
      equipmentSlots_ = pb::ReadOnlyCollectionsCache.Get<UnitEquipmentSlot>();
    }
    
    /// <summary>
    /// A non-null list is wrapped, not copied, so later changes the caller makes to that IList show
    /// through the ReadOnlyCollection. A null list becomes the cached empty collection.
    /// </summary>
    public UnitInfo(global::Sh.Settings.Sex _sex, string _name, int _potentialId, scg::IList<global::Sh.Settings.UnitStatValue> _baseStats, scg::IList<global::Sh.Settings.EquipmentEntry> _baseEquipments, scg::IList<UnitEquipmentSlot> _equipmentSlots) {
      baseStats_ = _baseStats != null ? new ReadOnlyCollection<global::Sh.Settings.UnitStatValue>(_baseStats) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>(); 
      sex_ = _sex;
      name_ = _name;
      potentialId_ = _potentialId;
      baseEquipments_ = _baseEquipments != null ? new ReadOnlyCollection<global::Sh.Settings.EquipmentEntry>(_baseEquipments) : pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>(); 
      equipmentSlots_ = _equipmentSlots != null ? new ReadOnlyCollection<UnitEquipmentSlot>(_equipmentSlots) : pb::ReadOnlyCollectionsCache.Get<UnitEquipmentSlot>(); 
    }
    /// <summary>
    /// Tags map to fields as 10 to baseStats (1), 16 to sex (2), 26 to name (3), 32 to potentialId
    /// (4), 42 to baseEquipments (5) and 50 to equipmentSlots (6). Scalars use varint type 0 and
    /// the string and messages use type 2; for example, 42 = (5 &lt;&lt; 3) | 2.
    /// </summary>
    public UnitInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
       uint tag;
       while (input.ReadTag(out tag)) {
         switch(tag) {
           case 0:
             throw pb::InvalidProtocolBufferException.InvalidTag();
           default: {
             if (pb::WireFormat.IsEndGroupTag(tag)) {
               input.CheckLastTagZero();
               return;
             }
             ParseUnknownField(input, extensionRegistry, tag);
             break;
           }
           case 10: {
             // ReadMessageArray gets the current tag, and its result replaces baseStats_; fields 5
             // and 6 follow the same pattern.
             baseStats_ = input.ReadMessageArray<global::Sh.Settings.UnitStatValue>(tag, global::Sh.Settings.UnitStatValue.DefaultInstance, extensionRegistry);
             break;
           }
           case 16: {
             input.ReadEnum(ref sex_);
             break;
           }
           case 26: {
             input.ReadString(out name_);
             break;
           }
           case 32: {
             input.ReadInt32(out potentialId_);
             break;
           }
           case 42: {
             baseEquipments_ = input.ReadMessageArray<global::Sh.Settings.EquipmentEntry>(tag, global::Sh.Settings.EquipmentEntry.DefaultInstance, extensionRegistry);
             break;
           }
           case 50: {
             equipmentSlots_ = input.ReadMessageArray<UnitEquipmentSlot>(tag, UnitEquipmentSlot.DefaultInstance, extensionRegistry);
             break;
           }
         }
       }
       // A repeated field that never appeared leaves its list null after the loop, so each such
       // list gets the cached empty collection before the constructor finishes.
       if (baseStats_ == null) {
         baseStats_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.UnitStatValue>();
       }
       if (baseEquipments_ == null) {
         baseEquipments_ = pb::ReadOnlyCollectionsCache.Get<global::Sh.Settings.EquipmentEntry>();
       }
       if (equipmentSlots_ == null) {
         equipmentSlots_ = pb::ReadOnlyCollectionsCache.Get<UnitEquipmentSlot>();
       }
       input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitInfo(input, extensionRegistry);
    }
    
    public static UnitInfo DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override UnitInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Extensions
    static UnitInfo() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Reward.Descriptor, null);
    }
    #endregion
    
    /// <summary>
    /// Tests only Count, so it is true when the list holds no items; the name's "Null" part is not
    /// checked here. The two properties like it below behave the same way.
    /// </summary>
    public bool BaseStatsNullOrEmpty {
      get { return baseStats_.Count == 0; }
    }
    public ReadOnlyCollection<global::Sh.Settings.UnitStatValue> BaseStatsList {
      get { return baseStats_; }
    }
    public global::Sh.Settings.Sex Sex {
      get { return sex_; }
    }
    public string Name {
      get { return name_; }
    }
    public int PotentialId {
      get { return potentialId_; }
    }
    public bool BaseEquipmentsNullOrEmpty {
      get { return baseEquipments_.Count == 0; }
    }
    public ReadOnlyCollection<global::Sh.Settings.EquipmentEntry> BaseEquipmentsList {
      get { return baseEquipments_; }
    }
    public bool EquipmentSlotsNullOrEmpty {
      get { return equipmentSlots_.Count == 0; }
    }
    public ReadOnlyCollection<UnitEquipmentSlot> EquipmentSlotsList {
      get { return equipmentSlots_; }
    }
    
    /// <summary>
    /// Repeated fields are skipped when empty, but sex, name and potentialId are written every
    /// time, even at their default values. For example, potentialId 0 still costs a tag byte and a
    /// one-byte varint.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (baseStats_ != null) {
        if (baseStats_.Count > 0) {
          output.WriteMessageArray(1, baseStats_);
        }
      }
      output.WriteEnum(2, (int) sex_, sex_);
      output.WriteString(3, name_);
      output.WriteInt32(4, potentialId_);
      if (baseEquipments_ != null) {
        if (baseEquipments_.Count > 0) {
          output.WriteMessageArray(5, baseEquipments_);
        }
      }
      if (equipmentSlots_ != null) {
        if (equipmentSlots_.Count > 0) {
          output.WriteMessageArray(6, equipmentSlots_);
        }
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Each list element adds its own ComputeMessageSize, because every repeated element carries
    /// its own tag. The three scalars are always counted. For example, potentialId 300 adds 1 tag
    /// byte plus a 2-byte varint, 3 bytes in all.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        if (baseStats_ != null) {
          foreach (global::Sh.Settings.UnitStatValue element in baseStats_) {
            size += pb::CodedOutputStream.ComputeMessageSize(1, element);
          }
        }
      }
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Sex);
      size += pb::CodedOutputStream.ComputeStringSize(3, name_);
      size += pb::CodedOutputStream.ComputeInt32Size(4, potentialId_);
      {
        if (baseEquipments_ != null) {
          foreach (global::Sh.Settings.EquipmentEntry element in baseEquipments_) {
            size += pb::CodedOutputStream.ComputeMessageSize(5, element);
          }
        }
      }
      {
        if (equipmentSlots_ != null) {
          foreach (UnitEquipmentSlot element in equipmentSlots_) {
            size += pb::CodedOutputStream.ComputeMessageSize(6, element);
          }
        }
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      UnitInfo other = obj as UnitInfo;
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // When both lists are the same object, such as the shared empty collection, element
      // comparison is skipped. Otherwise counts and then elements are compared in order, so the
      // same items in a different order make the messages unequal.
      if (baseStats_ != other.baseStats_) {
        if (baseStats_.Count != other.baseStats_.Count) {
          return false;
        }
        for (int ix = 0; ix < baseStats_.Count; ix++) {
          if (!baseStats_[ix].Equals(other.baseStats_[ix])) {
            return false;
          }
        }
      }
      
      if (sex_ != other.sex_) return false;
      // String != compares by value, so equal names from separate parses match, and two null names
      // match.
      if (name_ != other.name_) return false;
      if (potentialId_ != other.potentialId_) return false;
      if (baseEquipments_ != other.baseEquipments_) {
        if (baseEquipments_.Count != other.baseEquipments_.Count) {
          return false;
        }
        for (int ix = 0; ix < baseEquipments_.Count; ix++) {
          if (!baseEquipments_[ix].Equals(other.baseEquipments_[ix])) {
            return false;
          }
        }
      }
      
      if (equipmentSlots_ != other.equipmentSlots_) {
        if (equipmentSlots_.Count != other.equipmentSlots_.Count) {
          return false;
        }
        for (int ix = 0; ix < equipmentSlots_.Count; ix++) {
          if (!equipmentSlots_[ix].Equals(other.equipmentSlots_[ix])) {
            return false;
          }
        }
      }
      
      return true;
    }
    
    /// <summary>
    /// The repeated fields use the list overload of PrintField, while scalars pass presence true so
    /// they always print.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("baseStats", baseStats_, writer);
      PrintField("sex", true, sex_, writer);
      PrintField("name", true, name_, writer);
      PrintField("potentialId", true, potentialId_, writer);
      PrintField("baseEquipments", baseEquipments_, writer);
      PrintField("equipmentSlots", equipmentSlots_, writer);
    }
  }
  
  /// <summary>
  /// Holds only a unit id, read as a varint under tag 8 = (1 &lt;&lt; 3) | 0.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitInfoRandom : pb::GeneratedMessageLite<UnitInfoRandom> {
    /// <summary>
    /// Default carries unitId 0, the same value a parse sees when field 1 is absent.
    /// </summary>
    private static readonly UnitInfoRandom defaultInstance = new UnitInfoRandom(0);
    private readonly int unitId_;
    
    private UnitInfoRandom() { }
    
    public UnitInfoRandom(int _unitId) {
      unitId_ = _unitId;
    }
    public UnitInfoRandom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
       uint tag;
       while (input.ReadTag(out tag)) {
         switch(tag) {
           case 0:
             throw pb::InvalidProtocolBufferException.InvalidTag();
           default: {
             if (pb::WireFormat.IsEndGroupTag(tag)) {
               input.CheckLastTagZero();
               return;
             }
             ParseUnknownField(input, extensionRegistry, tag);
             break;
           }
           case 8: {
             input.ReadInt32(out unitId_);
             break;
           }
         }
       }
       input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitInfoRandom(input, extensionRegistry);
    }
    
    public static UnitInfoRandom DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override UnitInfoRandom DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Extensions
    static UnitInfoRandom() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Reward.Descriptor, null);
    }
    #endregion
    
    public int UnitId {
      get { return unitId_; }
    }
    
    /// <summary>
    /// unitId is written even when 0; for example, unitId 5 takes a tag byte and a one-byte varint,
    /// 2 bytes, the same figure CalcSerializedSize returns.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      UnitInfoRandom other = obj as UnitInfoRandom;
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (unitId_ != other.unitId_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
    }
  }
  
  /// <summary>
  /// Unit reward with two optional nested messages and two optional scalars. The scalars track
  /// presence in separate flags because an int or enum field cannot be null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UnitReward : pb::GeneratedMessageLite<UnitReward> {
    
    public const int ExtFieldNumber = 102;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Reward, UnitReward> Ext;
    
    /// <summary>
    /// Passes 0 and UNKNOWN_UNIT_STAT rather than null, so on the default instance both
    /// HasQueueMaxDuration and HasRenderStat are true and WriteTo writes fields 3 and 4.
    /// </summary>
    private static readonly UnitReward defaultInstance = new UnitReward(null, null, 0, global::Sh.Settings.UnitStat.UNKNOWN_UNIT_STAT);
    private readonly UnitInfo unit_;
    private readonly UnitInfoRandom unitRandom_;
    private readonly bool hasQueueMaxDuration;
    private readonly int queueMaxDuration_;
    private readonly bool hasRenderStat;
    private readonly global::Sh.Settings.UnitStat renderStat_;
    
    private UnitReward() { }
    
    /// <summary>
    /// Nullable arguments decide presence: null leaves the value at its default and the flag false,
    /// and any value, even 0, sets the flag.
    /// </summary>
    public UnitReward(UnitInfo _unit, UnitInfoRandom _unitRandom, int? _queueMaxDuration, global::Sh.Settings.UnitStat? _renderStat) {
      unit_ = _unit;
      unitRandom_ = _unitRandom;
      if (_queueMaxDuration != null) {
        queueMaxDuration_ = _queueMaxDuration.Value;
        hasQueueMaxDuration = true;
      }
      if (_renderStat != null) {
        renderStat_ = _renderStat.Value;
        hasRenderStat = true;
      }
    }
    public UnitReward(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
       uint tag;
       while (input.ReadTag(out tag)) {
         switch(tag) {
           case 0:
             throw pb::InvalidProtocolBufferException.InvalidTag();
           default: {
             if (pb::WireFormat.IsEndGroupTag(tag)) {
               input.CheckLastTagZero();
               return;
             }
             ParseUnknownField(input, extensionRegistry, tag);
             break;
           }
           case 10: {
             unit_ = input.ReadMessage<UnitInfo>(UnitInfo.DefaultInstance, extensionRegistry);
             break;
           }
           case 18: {
             unitRandom_ = input.ReadMessage<UnitInfoRandom>(UnitInfoRandom.DefaultInstance, extensionRegistry);
             break;
           }
           case 24: {
             // The flag takes ReadInt32's result directly, so each occurrence of field 3
             // overwrites both the value and the flag.
             hasQueueMaxDuration = input.ReadInt32(out queueMaxDuration_);
             break;
           }
           case 32: {
             // Unlike field 3, the flag is only ever set to true here, and only when ReadEnum
             // returns true; a false result leaves the flag as it was.
             if (input.ReadEnum(ref renderStat_)) {
               hasRenderStat = true;
             }
             break;
           }
         }
       }
       input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UnitReward(input, extensionRegistry);
    }
    
    public static UnitReward DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override UnitReward DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Extensions
    static UnitReward() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Reward.Descriptor, null);
    }
    #endregion
    
    /// <summary>
    /// No Has property exists for unit; a null return means field 1 was absent.
    /// </summary>
    public UnitInfo Unit {
      get { return unit_; }
    }
    
    public bool HasUnitRandom {
      get { return unitRandom_ != null; }
    }
    public UnitInfoRandom UnitRandom {
      get { return unitRandom_; }
    }
    
    public bool HasQueueMaxDuration {
      get { return hasQueueMaxDuration; }
    }
    public int QueueMaxDuration {
      get { return queueMaxDuration_; }
    }
    
    public bool HasRenderStat {
      get { return hasRenderStat; }
    }
    public global::Sh.Settings.UnitStat RenderStat {
      get { return renderStat_; }
    }
    
    /// <summary>
    /// Optional scalars are written only when their flag is set, so a duration explicitly set to 0
    /// is still sent and an unset one is not.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (unit_ != null) {
        output.WriteMessage(1, unit_);
      }
      if (unitRandom_ != null) {
        output.WriteMessage(2, unitRandom_);
      }
      if (hasQueueMaxDuration) {
        output.WriteInt32(3, queueMaxDuration_);
      }
      if (hasRenderStat) {
        output.WriteEnum(4, (int) renderStat_, renderStat_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Mirrors WriteTo condition by condition; for example, with only queueMaxDuration 60 set, the
    /// size is 1 tag byte + 1 varint byte = 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (unit_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, unit_);
      }
      if (unitRandom_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, unitRandom_);
      }
      if (hasQueueMaxDuration) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, queueMaxDuration_);
      }
      if (hasRenderStat) {
        size += pb::CodedOutputStream.ComputeEnumSize(4, (int) RenderStat);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      UnitReward other = obj as UnitReward;
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (unit_ == null && other.unit_ != null || unit_ != null && !unit_.Equals(other.unit_))
        return false;
      if (unitRandom_ == null && other.unitRandom_ != null || unitRandom_ != null && !unitRandom_.Equals(other.unitRandom_))
        return false;
      // Presence must match first, and values are compared only when both sides have the field. A
      // value behind a false flag, such as a leftover parsed number, therefore does not affect
      // equality.
      if (hasQueueMaxDuration != other.hasQueueMaxDuration
          || hasQueueMaxDuration && !queueMaxDuration_.Equals(other.queueMaxDuration_))
        return false;
      if (hasRenderStat != other.hasRenderStat
          || hasRenderStat && !renderStat_.Equals(other.renderStat_))
        return false;
      return true;
    }
    
    /// <summary>
    /// unit is printed with presence forced to true, while the other three follow their null check
    /// or flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unit", true, unit_, writer);
      PrintField("unitRandom", unitRandom_ != null, unitRandom_, writer);
      PrintField("queueMaxDuration", hasQueueMaxDuration, queueMaxDuration_, writer);
      PrintField("renderStat", hasRenderStat, renderStat_, writer);
    }
  }
  
  /// <summary>
  /// Happiness change made of a fixed delta that is always present and an optional IntRange.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class HappinessReward : pb::GeneratedMessageLite<HappinessReward> {
    
    public const int ExtFieldNumber = 103;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.Reward, HappinessReward> Ext;
    
    /// <summary>
    /// Default is a zero delta and no range, so HasDeltaHappinessRandom is false.
    /// </summary>
    private static readonly HappinessReward defaultInstance = new HappinessReward(0, null);
    private readonly int deltaHappiness_;
    private readonly global::Sh.Settings.IntRange deltaHappinessRandom_;
    
    private HappinessReward() { }
    
    public HappinessReward(int _deltaHappiness, global::Sh.Settings.IntRange _deltaHappinessRandom) {
      deltaHappiness_ = _deltaHappiness;
      deltaHappinessRandom_ = _deltaHappinessRandom;
    }
    public HappinessReward(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
       uint tag;
       while (input.ReadTag(out tag)) {
         switch(tag) {
           case 0:
             throw pb::InvalidProtocolBufferException.InvalidTag();
           default: {
             if (pb::WireFormat.IsEndGroupTag(tag)) {
               input.CheckLastTagZero();
               return;
             }
             ParseUnknownField(input, extensionRegistry, tag);
             break;
           }
           case 8: {
             // Field 1 arrives as a varint under tag 8; field 2 is a length-delimited IntRange
             // under tag 18.
             input.ReadInt32(out deltaHappiness_);
             break;
           }
           case 18: {
             deltaHappinessRandom_ = input.ReadMessage<global::Sh.Settings.IntRange>(global::Sh.Settings.IntRange.DefaultInstance, extensionRegistry);
             break;
           }
         }
       }
       input.CheckLastTagZero();
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new HappinessReward(input, extensionRegistry);
    }
    
    public static HappinessReward DefaultInstance {
      get {
        return defaultInstance;
      }
    }
    
    public override HappinessReward DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    #region Extensions
    static HappinessReward() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.Reward.Descriptor, null);
    }
    #endregion
    
    public int DeltaHappiness {
      get { return deltaHappiness_; }
    }
    
    public bool HasDeltaHappinessRandom {
      get { return deltaHappinessRandom_ != null; }
    }
    public global::Sh.Settings.IntRange DeltaHappinessRandom {
      get { return deltaHappinessRandom_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // deltaHappiness is written even when 0. A negative int32 is sign-extended to a 10-byte
      // varint, so -1 costs 11 bytes with its tag, while +1 costs 2.
      output.WriteInt32(1, deltaHappiness_);
      if (deltaHappinessRandom_ != null) {
        output.WriteMessage(2, deltaHappinessRandom_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Sums the same two terms WriteTo emits; for example, delta 1 with no range gives 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, deltaHappiness_);
      if (deltaHappinessRandom_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, deltaHappinessRandom_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      HappinessReward other = obj as HappinessReward;
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The scalar is compared directly, and the range uses the same null-aware rule as the nested
      // messages in EquipmentReward.
      if (deltaHappiness_ != other.deltaHappiness_) return false;
      if (deltaHappinessRandom_ == null && other.deltaHappinessRandom_ != null || deltaHappinessRandom_ != null && !deltaHappinessRandom_.Equals(other.deltaHappinessRandom_))
        return false;
      return true;
    }
    
    /// <summary>
    /// deltaHappiness always prints, and the range prints only when present.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("deltaHappiness", true, deltaHappiness_, writer);
      PrintField("deltaHappinessRandom", deltaHappinessRandom_ != null, deltaHappinessRandom_, writer);
    }
  }
}
