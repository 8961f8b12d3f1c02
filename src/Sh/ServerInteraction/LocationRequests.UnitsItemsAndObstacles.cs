/*
 * Defines immutable protocol-buffer request messages on the library's lite runtime. Each holds a
 * few int, string or EquipmentType fields and is tied to BaseRequest by an extension number from
 * 207 to 215. A message is built from values, where a nullable argument decides whether an
 * optional field is present, or parsed from an ICodedInputStream by a tag loop that fills its
 * readonly fields. WriteTo and CalcSerializedSize walk the same fields in the same order with the
 * same presence checks, so the reported size matches the bytes written. Each static constructor
 * reads LocationRequests.Descriptor, so that class is initialized before a message type is first
 * used.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;

namespace Sh.ServerInteraction {
  #region Messages

  /// <summary>
  /// Two required fields, motherId as field 1 and childName as field 2. Neither has a presence
  /// flag, so both are written on every call to WriteTo, even when motherId is 0.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ExtractChildRequest : pb::GeneratedMessageLite<ExtractChildRequest> {
    /// <summary>
    /// Shared read-only instance behind DefaultInstance. It is built with motherId 0 and a null
    /// childName, so ChildName on it returns null rather than an empty string.
    /// </summary>
    private static readonly ExtractChildRequest defaultInstance = new ExtractChildRequest(0, null).MakeReadOnly();

    private ExtractChildRequest() {}
    
    /// <summary>
    /// Builds a message straight from values with no checks, so whatever name is passed, null
    /// included, is stored as is.
    /// </summary>
    public ExtractChildRequest(int _motherId, string _childName) {
      motherId_ = _motherId;
      childName_ = _childName;
    }
    
    /// <summary>
    /// Loops until ReadTag finds no more data. A tag is the field number shifted left three bits
    /// plus the wire type, so 8 is field 1 as a varint and 18 is field 2 as a length-delimited
    /// string. A field that appears twice keeps the last value read, because each read overwrites
    /// the field.
    /// </summary>
    public ExtractChildRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // Tag 0 can never be a valid field key, so it aborts parsing with an exception instead
          // of being skipped.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // Although listed first, the default arm runs only when no numbered case matches, since
          // C# case order does not affect matching. An end-group tag ends this message early, and
          // any other unrecognised tag is handed to ParseUnknownField.
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt32(out motherId_);
            break;
          }
          case 18: {
            input.ReadString(out childName_);
            break;
          }
        }
      }
      
      // Reached when the stream is exhausted; the end-group path above makes the same check before
      // it returns.
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Reading the static LocationRequests.Descriptor runs that class's type initializer, if it has
    /// not run yet, before this type is first used. The comparison result is discarded because only
    /// the access matters.
    /// </summary>
    static ExtractChildRequest() { 
      object.ReferenceEquals(LocationRequests.Descriptor, null); 
    }
    
    /// <summary>
    /// Factory called through the base type to parse a new instance from a stream. The fields are
    /// readonly, so parsing always produces a fresh object and never fills an existing one.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ExtractChildRequest(input, extensionRegistry);
    }

    public static ExtractChildRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override ExtractChildRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Extension number under which this message hangs off BaseRequest. The generic arguments of
    /// Cmd pair BaseRequest with this type.
    /// </summary>
    public const int CmdFieldNumber = 207;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ExtractChildRequest> Cmd;
    
    private readonly int motherId_;
    public int MotherId {
      get { return motherId_; }
    }
    
    private readonly string childName_;
    public string ChildName {
      get { return childName_; }
    }
    
    /// <summary>
    /// Writes field 1 and then field 2 with the numbers that the parser's tags 8 and 18 expect.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, motherId_);
      output.WriteString(2, childName_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Sums tag bytes plus payload bytes. For motherId 5 and childName "abc" that is 1 + 1 for
    /// field 1 and 1 + 1 + 3 for field 2, 7 bytes in all. A negative motherId takes 10 payload
    /// bytes, because int32 varints are sign-extended to 64 bits.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, motherId_);
      size += pb::CodedOutputStream.ComputeStringSize(2, childName_);
      return size;
    }
    
    /// <summary>
    /// Returns the same value for every instance. This stays consistent with Equals, since equal
    /// messages share a hash, but hashed collections must call Equals on every lookup.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// The string test uses C# value equality, so two null names compare equal and a null name
    /// differs from an empty one.
    /// </summary>
    public override bool Equals(object obj) {
      ExtractChildRequest other = obj as ExtractChildRequest;
      if (other == null) {
        return false;
      }
      
      if (motherId_ != other.motherId_) { return false; }
      if (childName_ != other.childName_) { return false; }
      
      return true;
    }
    
    /// <summary>
    /// The second argument to PrintField is the presence flag; both fields are required, so each
    /// passes true.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("motherId", true, motherId_, writer);
      PrintField("childName", true, childName_, writer);
    }
  }

  /// <summary>
  /// A single required field, unitId as field 1 under tag 8. A message with unitId 0 still writes
  /// it, taking 2 bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GetUnitTrainResult : pb::GeneratedMessageLite<GetUnitTrainResult> {
    private static readonly GetUnitTrainResult defaultInstance = new GetUnitTrainResult(0).MakeReadOnly();

    private GetUnitTrainResult() {}
    
    public GetUnitTrainResult(int _unitId) {
      unitId_ = _unitId;
    }
    
    /// <summary>
    /// Only tag 8 is recognised. Field 1 sent under another wire type, for example length-delimited
    /// as tag 10, does not match and goes to ParseUnknownField.
    /// </summary>
    public GetUnitTrainResult(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out unitId_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Forces LocationRequests initialization, as in the other message types here.
    /// </summary>
    static GetUnitTrainResult() { 
      object.ReferenceEquals(LocationRequests.Descriptor, null); 
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new GetUnitTrainResult(input, extensionRegistry);
    }

    public static GetUnitTrainResult DefaultInstance {
      get { return defaultInstance; }
    }

    public override GetUnitTrainResult DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Extension number 208 on BaseRequest, matched by the type arguments of Cmd.
    /// </summary>
    public const int CmdFieldNumber = 208;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.GetUnitTrainResult> Cmd;
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For unitId 300 the varint needs 2 bytes, because 300 is above 127, so the total is 1 tag
    /// byte plus 2, which is 3.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Equal only when unitId matches, since that is the sole field.
    /// </summary>
    public override bool Equals(object obj) {
      GetUnitTrainResult other = obj as GetUnitTrainResult;
      if (other == null) {
        return false;
      }
      
      if (unitId_ != other.unitId_) { return false; }
      
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
    }
  }

  /// <summary>
  /// Four required fields plus an optional count as field 5. Count is written only when HasCount is
  /// set; otherwise Count reads as 1 from the field initializer.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class MoveEquipmentRequest : pb::GeneratedMessageLite<MoveEquipmentRequest> {
    /// <summary>
    /// The default instance passes 1 for count, so it reports HasCount as true, unlike a request
    /// built with a null count.
    /// </summary>
    private static readonly MoveEquipmentRequest defaultInstance = new MoveEquipmentRequest(0, global::Sh.Settings.EquipmentType.UNKNOWN_EQUIPMENT, 0, 0, 1).MakeReadOnly();

    private MoveEquipmentRequest() {}
    
    /// <summary>
    /// A null _count leaves hasCount false and count_ at its initializer value of 1. Any non-null
    /// value, 1 or 0 included, marks the field present.
    /// </summary>
    public MoveEquipmentRequest(int _unitId, global::Sh.Settings.EquipmentType _equipmentType, int _unitSlotIndex, int _storageIndex, int? _count) {
      unitId_ = _unitId;
      equipmentType_ = _equipmentType;
      unitSlotIndex_ = _unitSlotIndex;
      storageIndex_ = _storageIndex;
      if (_count != null) {
        count_ = _count.Value;
        hasCount = true;
      }
    }
    
    /// <summary>
    /// Recognises tags 8, 16, 24, 32 and 40 for fields 1 to 5, all as varints. The count_
    /// initializer runs before this body, so a stream without tag 40 leaves Count at 1 and HasCount
    /// false.
    /// </summary>
    public MoveEquipmentRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out unitId_);
            break;
          }
          case 16: {
            // Passed by ref, so if the reader does not assign it, equipmentType_ keeps the enum's
            // zero value from field defaults.
            input.ReadEnum<global::Sh.Settings.EquipmentType>(ref equipmentType_);
            break;
          }
          case 24: {
            input.ReadInt32(out unitSlotIndex_);
            break;
          }
          case 32: {
            input.ReadInt32(out storageIndex_);
            break;
          }
          case 40: {
            // Presence comes from the read, not from the value, so an explicit count of 1 on the
            // wire still sets HasCount.
            hasCount = input.ReadInt32(out count_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    static MoveEquipmentRequest() { 
      object.ReferenceEquals(LocationRequests.Descriptor, null); 
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new MoveEquipmentRequest(input, extensionRegistry);
    }

    public static MoveEquipmentRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override MoveEquipmentRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int CmdFieldNumber = 209;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.MoveEquipmentRequest> Cmd;
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    private readonly global::Sh.Settings.EquipmentType equipmentType_;
    public global::Sh.Settings.EquipmentType EquipmentType {
      get { return equipmentType_; }
    }
    
    private readonly int unitSlotIndex_;
    public int UnitSlotIndex {
      get { return unitSlotIndex_; }
    }
    
    private readonly int storageIndex_;
    public int StorageIndex {
      get { return storageIndex_; }
    }
    
    /// <summary>
    /// hasCount and count_ form one optional field. Count alone cannot tell an explicit 1 from an
    /// absent value, so callers must check HasCount.
    /// </summary>
    private readonly bool hasCount;
    /// <summary>
    /// This initializer supplies 1 whenever no count is given, in both the value constructor and
    /// the parsing constructor.
    /// </summary>
    private readonly int count_ = 1;
    public bool HasCount {
      get { return hasCount; }
    }
    public int Count {
      get { return count_; }
    }
    
    /// <summary>
    /// Fields 1 to 4 are always written, and the enum goes out as its int value. Field 5 follows
    /// only when present, so an absent count adds no bytes and a reader falls back to 1.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
      output.WriteEnum(2, (int) equipmentType_, equipmentType_);
      output.WriteInt32(3, unitSlotIndex_);
      output.WriteInt32(4, storageIndex_);
      if (hasCount) {
        output.WriteInt32(5, count_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Mirrors WriteTo's presence check. For unitId 7, an equipment type whose numeric value is 2,
    /// slot 0, storage 3 and no count, each field costs 1 tag byte plus 1 value byte, 8 bytes; a
    /// present count of 5 adds 2 more, making 10.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) EquipmentType);
      size += pb::CodedOutputStream.ComputeInt32Size(3, unitSlotIndex_);
      size += pb::CodedOutputStream.ComputeInt32Size(4, storageIndex_);
      if (hasCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, count_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// The optional count matches only when both messages agree on presence and, if it is present,
    /// on value. A request with HasCount true and Count 1 differs from one without a count, even
    /// though Count returns 1 for both.
    /// </summary>
    public override bool Equals(object obj) {
      MoveEquipmentRequest other = obj as MoveEquipmentRequest;
      if (other == null) {
        return false;
      }
      
      if (unitId_ != other.unitId_) { return false; }
      if (equipmentType_ != other.equipmentType_) { return false; }
      if (unitSlotIndex_ != other.unitSlotIndex_) { return false; }
      if (storageIndex_ != other.storageIndex_) { return false; }
      if (hasCount != other.hasCount || (hasCount && !count_.Equals(other.count_))) { return false; }
      
      return true;
    }
    
    /// <summary>
    /// count passes hasCount as its presence flag, while the required fields pass true.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
      PrintField("equipmentType", true, equipmentType_, writer);
      PrintField("unitSlotIndex", true, unitSlotIndex_, writer);
      PrintField("storageIndex", true, storageIndex_, writer);
      PrintField("count", hasCount, count_, writer);
    }
  }

  /// <summary>
  /// Required storageIndex as field 1 and optional unitId as field 2. An absent unitId reads as 0,
  /// the int default, since there is no initializer.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UseEquipmentRequest : pb::GeneratedMessageLite<UseEquipmentRequest> {
    /// <summary>
    /// The default instance passes 0 as unitId, so on it HasUnitId is true and UnitId is 0.
    /// </summary>
    private static readonly UseEquipmentRequest defaultInstance = new UseEquipmentRequest(0, 0).MakeReadOnly();

    private UseEquipmentRequest() {}
    
    /// <summary>
    /// A null _unitId leaves the field absent with UnitId 0. A non-null value, zero included, makes
    /// it present and causes it to be written.
    /// </summary>
    public UseEquipmentRequest(int _storageIndex, int? _unitId) {
      storageIndex_ = _storageIndex;
      if (_unitId != null) {
        unitId_ = _unitId.Value;
        hasUnitId = true;
      }
    }
    
    /// <summary>
    /// Recognises tag 8 for storageIndex and tag 16 for unitId, both varints. Without tag 16,
    /// HasUnitId stays false.
    /// </summary>
    public UseEquipmentRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out storageIndex_);
            break;
          }
          case 16: {
            hasUnitId = input.ReadInt32(out unitId_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    static UseEquipmentRequest() { 
      object.ReferenceEquals(LocationRequests.Descriptor, null); 
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UseEquipmentRequest(input, extensionRegistry);
    }

    public static UseEquipmentRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override UseEquipmentRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int CmdFieldNumber = 210;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.UseEquipmentRequest> Cmd;
    
    private readonly int storageIndex_;
    public int StorageIndex {
      get { return storageIndex_; }
    }
    
    /// <summary>
    /// unitId_ defaults to 0, so UnitId cannot show whether a unit was given; HasUnitId is the only
    /// signal.
    /// </summary>
    private readonly bool hasUnitId;
    private readonly int unitId_;
    public bool HasUnitId {
      get { return hasUnitId; }
    }
    public int UnitId {
      get { return unitId_; }
    }
    
    /// <summary>
    /// storageIndex is always written. unitId follows only when present, so a request without a
    /// unit is 2 bytes for a small index.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, storageIndex_);
      if (hasUnitId) {
        output.WriteInt32(2, unitId_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, storageIndex_);
      if (hasUnitId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, unitId_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Two requests with the same storage index but only one carrying unitId 0 compare unequal,
    /// because presence is compared before value.
    /// </summary>
    public override bool Equals(object obj) {
      UseEquipmentRequest other = obj as UseEquipmentRequest;
      if (other == null) {
        return false;
      }
      
      if (storageIndex_ != other.storageIndex_) { return false; }
      if (hasUnitId != other.hasUnitId || (hasUnitId && !unitId_.Equals(other.unitId_))) { return false; }
      
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("storageIndex", true, storageIndex_, writer);
      PrintField("unitId", hasUnitId, unitId_, writer);
    }
  }

  /// <summary>
  /// Required storageIndex as field 1 and optional count as field 2. As in MoveEquipmentRequest, an
  /// absent count reads as 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SellStorageItemRequest : pb::GeneratedMessageLite<SellStorageItemRequest> {
    /// <summary>
    /// The default instance passes 1 as count, so its HasCount is true.
    /// </summary>
    private static readonly SellStorageItemRequest defaultInstance = new SellStorageItemRequest(0, 1).MakeReadOnly();

    private SellStorageItemRequest() {}
    
    /// <summary>
    /// A null _count keeps count_ at 1 with hasCount false; any other argument sets both.
    /// </summary>
    public SellStorageItemRequest(int _storageIndex, int? _count) {
      storageIndex_ = _storageIndex;
      if (_count != null) {
        count_ = _count.Value;
        hasCount = true;
      }
    }
    
    /// <summary>
    /// Tag 8 carries storageIndex and tag 16 carries count. Only count sets a presence flag.
    /// </summary>
    public SellStorageItemRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out storageIndex_);
            break;
          }
          case 16: {
            hasCount = input.ReadInt32(out count_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    static SellStorageItemRequest() { 
      object.ReferenceEquals(LocationRequests.Descriptor, null); 
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SellStorageItemRequest(input, extensionRegistry);
    }

    public static SellStorageItemRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override SellStorageItemRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int CmdFieldNumber = 211;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.SellStorageItemRequest> Cmd;
    
    private readonly int storageIndex_;
    public int StorageIndex {
      get { return storageIndex_; }
    }
    
    private readonly bool hasCount;
    /// <summary>
    /// Field initializer so that an absent count reads as 1 after either constructor.
    /// </summary>
    private readonly int count_ = 1;
    public bool HasCount {
      get { return hasCount; }
    }
    public int Count {
      get { return count_; }
    }
    
    /// <summary>
    /// Count goes out under field 2 only when present; the reader then restores 1 for an absent
    /// one.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, storageIndex_);
      if (hasCount) {
        output.WriteInt32(2, count_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For storageIndex 130 the varint needs 2 bytes, giving 3 with the tag; a present count of 1
    /// adds 2, for 5 bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, storageIndex_);
      if (hasCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, count_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Presence and value of count must both agree. Values of absent counts are not compared,
    /// though both would be 1.
    /// </summary>
    public override bool Equals(object obj) {
      SellStorageItemRequest other = obj as SellStorageItemRequest;
      if (other == null) {
        return false;
      }
      
      if (storageIndex_ != other.storageIndex_) { return false; }
      if (hasCount != other.hasCount || (hasCount && !count_.Equals(other.count_))) { return false; }
      
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("storageIndex", true, storageIndex_, writer);
      PrintField("count", hasCount, count_, writer);
    }
  }

  /// <summary>
  /// Required unitId and equipmentType as fields 1 and 2, plus optional slotIndex as field 3,
  /// reading 0 when absent, and optional count as field 4, reading 1 when absent. Field numbers are
  /// per message, so field 4 here is count while in MoveEquipmentRequest it is storageIndex.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SellUnitEquipmentRequest : pb::GeneratedMessageLite<SellUnitEquipmentRequest> {
    /// <summary>
    /// The default instance passes 0 for slotIndex and 1 for count, so both HasSlotIndex and
    /// HasCount are true on it.
    /// </summary>
    private static readonly SellUnitEquipmentRequest defaultInstance = new SellUnitEquipmentRequest(0, global::Sh.Settings.EquipmentType.UNKNOWN_EQUIPMENT, 0, 1).MakeReadOnly();

    private SellUnitEquipmentRequest() {}
    
    /// <summary>
    /// Each nullable argument is handled separately, so a request may carry a slot without a count
    /// or a count without a slot.
    /// </summary>
    public SellUnitEquipmentRequest(int _unitId, global::Sh.Settings.EquipmentType _equipmentType, int? _slotIndex, int? _count) {
      unitId_ = _unitId;
      equipmentType_ = _equipmentType;
      if (_slotIndex != null) {
        slotIndex_ = _slotIndex.Value;
        hasSlotIndex = true;
      }
      if (_count != null) {
        count_ = _count.Value;
        hasCount = true;
      }
    }
    
    /// <summary>
    /// Recognises tags 8, 16, 24 and 32 for fields 1 to 4, all as varints. Only slotIndex and count
    /// set presence flags when read.
    /// </summary>
    public SellUnitEquipmentRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out unitId_);
            break;
          }
          case 16: {
            input.ReadEnum<global::Sh.Settings.EquipmentType>(ref equipmentType_);
            break;
          }
          case 24: {
            hasSlotIndex = input.ReadInt32(out slotIndex_);
            break;
          }
          case 32: {
            hasCount = input.ReadInt32(out count_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    static SellUnitEquipmentRequest() { 
      object.ReferenceEquals(LocationRequests.Descriptor, null); 
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SellUnitEquipmentRequest(input, extensionRegistry);
    }

    public static SellUnitEquipmentRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override SellUnitEquipmentRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int CmdFieldNumber = 212;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.SellUnitEquipmentRequest> Cmd;
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    private readonly global::Sh.Settings.EquipmentType equipmentType_;
    public global::Sh.Settings.EquipmentType EquipmentType {
      get { return equipmentType_; }
    }
    
    /// <summary>
    /// slotIndex_ has no initializer, so an absent slot reads as 0, the same as an explicit slot 0;
    /// HasSlotIndex tells them apart.
    /// </summary>
    private readonly bool hasSlotIndex;
    private readonly int slotIndex_;
    public bool HasSlotIndex {
      get { return hasSlotIndex; }
    }
    public int SlotIndex {
      get { return slotIndex_; }
    }
    
    private readonly bool hasCount;
    private readonly int count_ = 1;
    public bool HasCount {
      get { return hasCount; }
    }
    public int Count {
      get { return count_; }
    }
    
    /// <summary>
    /// The required fields are always written; slot and count follow only when their flags are set,
    /// in field-number order.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
      output.WriteEnum(2, (int) equipmentType_, equipmentType_);
      if (hasSlotIndex) {
        output.WriteInt32(3, slotIndex_);
      }
      if (hasCount) {
        output.WriteInt32(4, count_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// Mirrors WriteTo. For unitId 4, an equipment type whose numeric value is 1, no slot and count
    /// 3, the total is 2 + 2 + 2, 6 bytes; adding slot 0 makes it 8.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) EquipmentType);
      if (hasSlotIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, slotIndex_);
      }
      if (hasCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, count_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Each optional field compares presence first and value only when present. So two requests
    /// that differ only in an absent slot's stored value are equal, but slot 0 present versus
    /// absent is not.
    /// </summary>
    public override bool Equals(object obj) {
      SellUnitEquipmentRequest other = obj as SellUnitEquipmentRequest;
      if (other == null) {
        return false;
      }
      
      if (unitId_ != other.unitId_) { return false; }
      if (equipmentType_ != other.equipmentType_) { return false; }
      if (hasSlotIndex != other.hasSlotIndex || (hasSlotIndex && !slotIndex_.Equals(other.slotIndex_))) { return false; }
      if (hasCount != other.hasCount || (hasCount && !count_.Equals(other.count_))) { return false; }
      
      return true;
    }
    
    /// <summary>
    /// slotIndex and count pass their own presence flags to PrintField.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
      PrintField("equipmentType", true, equipmentType_, writer);
      PrintField("slotIndex", hasSlotIndex, slotIndex_, writer);
      PrintField("count", hasCount, count_, writer);
    }
  }

  /// <summary>
  /// One required field, obstacleId as field 1, attached to BaseRequest under extension number 215.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ProcessObstacleRequest : pb::GeneratedMessageLite<ProcessObstacleRequest> {
    private static readonly ProcessObstacleRequest defaultInstance = new ProcessObstacleRequest(0).MakeReadOnly();

    private ProcessObstacleRequest() {}
    
    public ProcessObstacleRequest(int _obstacleId) {
      obstacleId_ = _obstacleId;
    }
    
    /// <summary>
    /// Only tag 8 is recognised; every other non-zero, non-end-group tag goes to ParseUnknownField.
    /// </summary>
    public ProcessObstacleRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out obstacleId_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    static ProcessObstacleRequest() { 
      object.ReferenceEquals(LocationRequests.Descriptor, null); 
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ProcessObstacleRequest(input, extensionRegistry);
    }

    public static ProcessObstacleRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override ProcessObstacleRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int CmdFieldNumber = 215;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ProcessObstacleRequest> Cmd;
    
    private readonly int obstacleId_;
    public int ObstacleId {
      get { return obstacleId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, obstacleId_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For obstacleId 1 the total is 2 bytes. For obstacleId -1 it is 11, because negative int32
    /// values are encoded as 10-byte varints.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, obstacleId_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Equal only when obstacleId matches, since that is the sole field.
    /// </summary>
    public override bool Equals(object obj) {
      ProcessObstacleRequest other = obj as ProcessObstacleRequest;
      if (other == null) {
        return false;
      }
      
      if (obstacleId_ != other.obstacleId_) { return false; }
      
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("obstacleId", true, obstacleId_, writer);
    }
  }

  #endregion
  
}
