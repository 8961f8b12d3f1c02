/*
 * Defines immutable request messages that are carried as extensions of BaseRequest, each under its
 * own field number from 221 to 233. Every type can be built two ways: from plain values, or by
 * parsing a coded input stream tag by tag until the input ends. After construction every field is
 * readonly, so a message never changes. WriteTo emits fields in field-number order, and
 * SerializedSize recomputes the byte count on each call. Each static constructor builds a
 * zero-valued DefaultInstance and touches LocationRequests.Descriptor. Two of the requests embed a
 * nested Resources message, and the rest carry only int32 fields.
 */
#region Designer generated code

using pb = global::Google.ProtocolBuffers;

namespace Sh {
  namespace ServerInteraction {
    /// <summary>
    /// Carries four int32 fields. The fourth, forceCost, is optional and has its own presence flag,
    /// so a cost of 0 that was sent can be told apart from a cost that was left out.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class TrainingCompleteRequest : pb::GeneratedMessageLite<TrainingCompleteRequest> {
    /// <summary>
    /// A single zero-valued instance created once by the static constructor. Its fields are
    /// readonly, so every caller can be given the same object.
    /// </summary>
    private static readonly TrainingCompleteRequest defaultInstance;
    /// <summary>
    /// The extension field number under which this message travels inside a BaseRequest. It has to
    /// differ from the numbers used by the other requests in this namespace.
    /// </summary>
    public const int CmdFieldNumber = 221;
    /// <summary>
    /// The extension handle, typed from BaseRequest to this message. It belongs with
    /// CmdFieldNumber.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.TrainingCompleteRequest> Cmd;

    private TrainingCompleteRequest() { }
    
    /// <summary>
    /// A null _forceCost leaves hasForceCost false and forceCost_ at 0, and field 4 is then never
    /// written. Any value, even 0, sets the flag. For example, (7, 1, 10, null) serializes three
    /// fields, while (7, 1, 10, 0) serializes four, the last one holding 0.
    /// </summary>
    public TrainingCompleteRequest(int _unitId, int _statType, int _statValue, int? _forceCost) {
      unitId_ = _unitId;
      statType_ = _statType;
      statValue_ = _statValue;
      if (_forceCost != null) {
        forceCost_ = _forceCost.Value;
        hasForceCost = true;
      }
    }
    
    /// <summary>
    /// Each tag is (field number &lt;&lt; 3) | wire type, so 8, 16, 24 and 32 are fields 1 to 4
    /// sent as varints. A field missing from the input keeps its default of 0. A field that appears
    /// twice keeps the value read last, because each read overwrites the field.
    /// </summary>
    public TrainingCompleteRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A tag of 0 is never a valid field key, so parsing stops with an exception instead of
          // looping.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          // An end-group tag ends this message early, which happens when it is embedded as a
          // group. Any other tag is skipped through ParseUnknownField instead of failing. That
          // includes a known field number with an unexpected wire type, such as tag 10 for field
          // 1. Where default sits among the cases does not change how the switch matches.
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
            input.ReadInt32(out statType_);
            break;
          }
          case 24: {
            input.ReadInt32(out statValue_);
            break;
          }
          case 32: {
            // ReadInt32's boolean result becomes the presence flag, so field 4 counts as present
            // only if the value was actually read.
            hasForceCost = input.ReadInt32(out forceCost_);
            break;
          }
        }
      }
      // Runs after ReadTag reports end of input. It checks that the last tag read was zero, which
      // is what a clean end of the stream leaves behind.
      input.CheckLastTagZero();
    }

    /// <summary>
    /// The value 0 is passed for forceCost instead of null, so DefaultInstance reports HasForceCost
    /// as true and writes field 4 as 0. Reading LocationRequests.Descriptor forces that type's
    /// static initialization to run here. The result of the comparison is thrown away.
    /// </summary>
    static TrainingCompleteRequest() {
      defaultInstance = new TrainingCompleteRequest(0, 0, 0, 0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    /// <summary>
    /// Parses into a brand-new instance on every call, which fits readonly fields that cannot be
    /// filled in after construction.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new TrainingCompleteRequest(input, extensionRegistry);
    }

    public static TrainingCompleteRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TrainingCompleteRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    private readonly int statType_;
    public int StatType {
      get { return statType_; }
    }
    
    private readonly int statValue_;
    public int StatValue {
      get { return statValue_; }
    }
    
    /// <summary>
    /// Kept apart from forceCost_ because 0 is a legitimate cost. Without the flag, an absent field
    /// 4 and an explicit zero would look the same.
    /// </summary>
    private readonly bool hasForceCost;
    private readonly int forceCost_;
    public bool HasForceCost {
      get { return hasForceCost; }
    }
    public int ForceCost {
      get { return forceCost_; }
    }
    
    /// <summary>
    /// Fields 1 to 3 are written even when they are 0; only field 4 depends on presence. What this
    /// writes must match CalcSerializedSize byte for byte.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
      output.WriteInt32(2, statType_);
      output.WriteInt32(3, statValue_);
      if (hasForceCost) {
        output.WriteInt32(4, forceCost_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// Adds up one tag byte and the varint length for each field written, and caches nothing. For
    /// example, (5, 2, 300, null) gives 2 + 2 + 3 = 7, since 300 is at least 128 and needs two
    /// varint bytes. A negative int32 always takes ten varint bytes, so 11 bytes for that field.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, statType_);
      size += pb::CodedOutputStream.ComputeInt32Size(3, statValue_);
      if (hasForceCost) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, forceCost_);
      }
      return size;
    }

    /// <summary>
    /// Every instance hashes to 0. This agrees with Equals whatever the field values, and
    /// hash-based collections then tell instances apart only through Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Compares values field by field. Presence of forceCost must match on both sides, and its
    /// value is compared only when both carry it.
    /// </summary>
    public override bool Equals(object obj) {
      TrainingCompleteRequest other = obj as TrainingCompleteRequest;
      if (other == null) {
        return false;
      }
      
      if (unitId_ != other.unitId_) return false;
      if (statType_ != other.statType_) return false;
      if (statValue_ != other.statValue_) return false;
      if (hasForceCost != other.hasForceCost ||
          (hasForceCost && !forceCost_.Equals(other.forceCost_))) return false;
      
      return true;
    }

    /// <summary>
    /// The first three fields are always marked present. Whether forceCost is marked present
    /// follows its flag.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
      PrintField("statType", true, statType_, writer);
      PrintField("statValue", true, statValue_, writer);
      PrintField("forceCost", hasForceCost, forceCost_, writer);
    }
  }
  #region Messages
  /// <summary>
  /// Holds one int32, unitId, at field 1 under extension number 223. The wire layout, parsing and
  /// sizing rules are the same as in TrainingCompleteRequest, reduced to a single field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GrowUpChildRequest : pb::GeneratedMessageLite<GrowUpChildRequest> {
    private static readonly GrowUpChildRequest defaultInstance;
    public const int CmdFieldNumber = 223;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.GrowUpChildRequest> Cmd;

    private GrowUpChildRequest() { }
    
    public GrowUpChildRequest(int _unitId) {
      unitId_ = _unitId;
    }
    
    /// <summary>
    /// Only tag 8, field 1 as a varint, is recognized. An empty input reads no tags and leaves
    /// unitId at 0.
    /// </summary>
    public GrowUpChildRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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

    static GrowUpChildRequest() {
      // An empty byte stream parses to unitId 0, so the result is Equal to this DefaultInstance
      // even though it is a different object.
      defaultInstance = new GrowUpChildRequest(0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new GrowUpChildRequest(input, extensionRegistry);
    }

    public static GrowUpChildRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override GrowUpChildRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    /// <summary>
    /// Field 1 is always written, so even unitId 0 produces two bytes: one tag byte and one value
    /// byte.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// For example, unitId 200 needs two varint bytes, since it is at least 128, giving a total of
    /// 3.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      GrowUpChildRequest other = obj as GrowUpChildRequest;
      if (other == null) {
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
  /// Carries timestamp at field 1 and unitId at field 2, both int32, under extension number 224.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class WishSuccessRequest : pb::GeneratedMessageLite<WishSuccessRequest> {
    private static readonly WishSuccessRequest defaultInstance;
    public const int CmdFieldNumber = 224;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.WishSuccessRequest> Cmd;

    private WishSuccessRequest() { }
    
    /// <summary>
    /// Both parameters are int, so swapping them at a call site compiles without complaint but
    /// sends the values in the wrong fields.
    /// </summary>
    public WishSuccessRequest(int _timestamp, int _unitId) {
      timestamp_ = _timestamp;
      unitId_ = _unitId;
    }
    
    /// <summary>
    /// Tag 8 fills timestamp and tag 16 fills unitId. The order the fields arrive in does not
    /// matter, since each tag selects its own target.
    /// </summary>
    public WishSuccessRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out timestamp_);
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

    static WishSuccessRequest() {
      // Both fields start at 0, which matches what an empty input parses to.
      defaultInstance = new WishSuccessRequest(0, 0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new WishSuccessRequest(input, extensionRegistry);
    }

    public static WishSuccessRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override WishSuccessRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int timestamp_;
    public int Timestamp {
      get { return timestamp_; }
    }
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    /// <summary>
    /// Writes timestamp before unitId, and both always, so the smallest encoding is four bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, timestamp_);
      output.WriteInt32(2, unitId_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, timestamp_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, unitId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Both fields must match. There are no optional fields, so no presence check is needed.
    /// </summary>
    public override bool Equals(object obj) {
      WishSuccessRequest other = obj as WishSuccessRequest;
      if (other == null) {
        return false;
      }
      
      if (timestamp_ != other.timestamp_) return false;
      if (unitId_ != other.unitId_) return false;
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("timestamp", true, timestamp_, writer);
      PrintField("unitId", true, unitId_, writer);
    }
  }
  /// <summary>
  /// Holds one int32, roomId, at field 1 under extension number 225. The encoding is the same as in
  /// GrowUpChildRequest.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RoomConstructedRequest : pb::GeneratedMessageLite<RoomConstructedRequest> {
    private static readonly RoomConstructedRequest defaultInstance;
    public const int CmdFieldNumber = 225;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.RoomConstructedRequest> Cmd;

    private RoomConstructedRequest() { }
    
    public RoomConstructedRequest(int _roomId) {
      roomId_ = _roomId;
    }
    
    /// <summary>
    /// Tag 8 is field 1 as a varint. Every other tag is skipped, or ends the message if it closes a
    /// group.
    /// </summary>
    public RoomConstructedRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out roomId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static RoomConstructedRequest() {
      defaultInstance = new RoomConstructedRequest(0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new RoomConstructedRequest(input, extensionRegistry);
    }

    public static RoomConstructedRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override RoomConstructedRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int roomId_;
    public int RoomId {
      get { return roomId_; }
    }
    
    /// <summary>
    /// Field 1 is always written, even when roomId is 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, roomId_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, roomId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      RoomConstructedRequest other = obj as RoomConstructedRequest;
      if (other == null) {
        return false;
      }
      
      if (roomId_ != other.roomId_) return false;
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("roomId", true, roomId_, writer);
    }
  }
  /// <summary>
  /// Holds one int32, questId, at field 1 under extension number 229. Its bytes are identical to
  /// those of ResetDailyQuestRequest for the same id; only the extension number on BaseRequest
  /// tells the two apart.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClaimQuestRewardRequest : pb::GeneratedMessageLite<ClaimQuestRewardRequest> {
    private static readonly ClaimQuestRewardRequest defaultInstance;
    public const int CmdFieldNumber = 229;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ClaimQuestRewardRequest> Cmd;

    private ClaimQuestRewardRequest() { }
    
    public ClaimQuestRewardRequest(int _questId) {
      questId_ = _questId;
    }
    
    /// <summary>
    /// Only tag 8 is recognized. A repeated field 1 keeps the last value.
    /// </summary>
    public ClaimQuestRewardRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out questId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static ClaimQuestRewardRequest() {
      defaultInstance = new ClaimQuestRewardRequest(0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new ClaimQuestRewardRequest(input, extensionRegistry);
    }

    public static ClaimQuestRewardRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ClaimQuestRewardRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int questId_;
    public int QuestId {
      get { return questId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, questId_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    /// <summary>
    /// One tag byte plus the varint of questId. For example, questId 5 gives 2.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, questId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      ClaimQuestRewardRequest other = obj as ClaimQuestRewardRequest;
      if (other == null) {
        return false;
      }
      
      if (questId_ != other.questId_) return false;
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("questId", true, questId_, writer);
    }
  }
  /// <summary>
  /// Holds one int32, chapterId, at field 1 under extension number 230, with the same single-field
  /// layout as the quest requests.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ClaimChapterRewardRequest : pb::GeneratedMessageLite<ClaimChapterRewardRequest> {
    private static readonly ClaimChapterRewardRequest defaultInstance;
    public const int CmdFieldNumber = 230;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ClaimChapterRewardRequest> Cmd;

    private ClaimChapterRewardRequest() { }
    
    public ClaimChapterRewardRequest(int _chapterId) {
      chapterId_ = _chapterId;
    }
    
    /// <summary>
    /// Tag 8 fills chapterId. An empty input leaves it at 0.
    /// </summary>
    public ClaimChapterRewardRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out chapterId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static ClaimChapterRewardRequest() {
      defaultInstance = new ClaimChapterRewardRequest(0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new ClaimChapterRewardRequest(input, extensionRegistry);
    }

    public static ClaimChapterRewardRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ClaimChapterRewardRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int chapterId_;
    public int ChapterId {
      get { return chapterId_; }
    }
    
    /// <summary>
    /// Field 1 is written unconditionally.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, chapterId_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, chapterId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      ClaimChapterRewardRequest other = obj as ClaimChapterRewardRequest;
      if (other == null) {
        return false;
      }
      
      if (chapterId_ != other.chapterId_) return false;
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("chapterId", true, chapterId_, writer);
    }
  }
  /// <summary>
  /// Holds one int32, questId, at field 1 under extension number 231. Its encoding matches
  /// ClaimQuestRewardRequest exactly, so the field number it is sent under is what sets the
  /// meaning.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ResetDailyQuestRequest : pb::GeneratedMessageLite<ResetDailyQuestRequest> {
    private static readonly ResetDailyQuestRequest defaultInstance;
    public const int CmdFieldNumber = 231;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.ResetDailyQuestRequest> Cmd;

    private ResetDailyQuestRequest() { }
    
    public ResetDailyQuestRequest(int _questId) {
      questId_ = _questId;
    }
    
    /// <summary>
    /// Only tag 8 is recognized. Other fields are skipped without error.
    /// </summary>
    public ResetDailyQuestRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out questId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static ResetDailyQuestRequest() {
      defaultInstance = new ResetDailyQuestRequest(0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new ResetDailyQuestRequest(input, extensionRegistry);
    }

    public static ResetDailyQuestRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ResetDailyQuestRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int questId_;
    public int QuestId {
      get { return questId_; }
    }
    
    /// <summary>
    /// Field 1 is always written, even when questId is 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, questId_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, questId_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      ResetDailyQuestRequest other = obj as ResetDailyQuestRequest;
      if (other == null) {
        return false;
      }
      
      if (questId_ != other.questId_) return false;
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("questId", true, questId_, writer);
    }
  }
  /// <summary>
  /// Carries an int32 shopGoodId at field 1 and an optional nested Resources message at field 2.
  /// The message is present exactly when the reference is non-null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BuyChestRequest : pb::GeneratedMessageLite<BuyChestRequest> {
    private static readonly BuyChestRequest defaultInstance;
    public const int CmdFieldNumber = 232;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.BuyChestRequest> Cmd;

    private BuyChestRequest() { }
    
    /// <summary>
    /// Passing null for _resources leaves field 2 out of the output entirely.
    /// </summary>
    public BuyChestRequest(int _shopGoodId, global::Sh.Settings.Resources _resources) {
      shopGoodId_ = _shopGoodId;
      resources_ = _resources;
    }
    
    public BuyChestRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out shopGoodId_);
            break;
          }
          // Tag 18 is (2 << 3) | 2, field 2 sent length-delimited. Resources.DefaultInstance
          // serves as the prototype to read into. If field 2 appears twice, the later message
          // replaces the earlier one, because the assignment overwrites the field.
          case 18: {
            resources_ = input.ReadMessage(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static BuyChestRequest() {
      // A null resources means DefaultInstance reports HasResources as false.
      defaultInstance = new BuyChestRequest(0, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new BuyChestRequest(input, extensionRegistry);
    }

    public static BuyChestRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BuyChestRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int shopGoodId_;
    public int ShopGoodId {
      get { return shopGoodId_; }
    }
    
    /// <summary>
    /// Presence comes from the null check alone; there is no separate flag.
    /// </summary>
    public bool HasResources {
      get { return resources_ != null; }
    }
    private readonly global::Sh.Settings.Resources resources_;
    public global::Sh.Settings.Resources Resources {
      get { return resources_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, shopGoodId_);
      // Field 2 is skipped when resources_ is null, matching the same check in CalcSerializedSize.
      if (resources_ != null) {
        output.WriteMessage(2, resources_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, shopGoodId_);
      if (resources_ != null) {
        // Counts the tag byte, the length prefix and the nested message's own bytes.
        size += pb::CodedOutputStream.ComputeMessageSize(2, resources_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      BuyChestRequest other = obj as BuyChestRequest;
      if (other == null) {
        return false;
      }
      
      if (shopGoodId_ != other.shopGoodId_) return false;
      // Two null references are equal. When this side is non-null, the comparison is handed to
      // Resources.Equals with the other side's value, which may be null.
      if ((resources_ == null && other.resources_ != null) ||
          (resources_ != null && !resources_.Equals(other.resources_))) return false;
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("shopGoodId", true, shopGoodId_, writer);
      // Passes the null check as the presence flag, so an absent resources is marked as not
      // present.
      PrintField("resources", (resources_ != null), resources_, writer);
    }
  }
  /// <summary>
  /// Carries a nested Resources message at field 1 and an int32 cost at field 2 under extension
  /// number 233. The field numbers are the reverse of BuyChestRequest, where resources is field 2.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BuyResourcesRequest : pb::GeneratedMessageLite<BuyResourcesRequest> {
    private static readonly BuyResourcesRequest defaultInstance;
    public const int CmdFieldNumber = 233;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.BuyResourcesRequest> Cmd;

    private BuyResourcesRequest() { }
    
    /// <summary>
    /// A null _resources is accepted and leaves field 1 out. Cost is always sent.
    /// </summary>
    public BuyResourcesRequest(global::Sh.Settings.Resources _resources, int _cost) {
      resources_ = _resources;
      cost_ = _cost;
    }
    
    public BuyResourcesRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 10 is (1 << 3) | 2, field 1 sent length-delimited. Tag 16 is cost as a varint.
          case 10: {
            resources_ = input.ReadMessage(global::Sh.Settings.Resources.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            input.ReadInt32(out cost_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static BuyResourcesRequest() {
      // Starts with no resources and a cost of 0.
      defaultInstance = new BuyResourcesRequest(null, 0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
            return new BuyResourcesRequest(input, extensionRegistry);
    }

    public static BuyResourcesRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BuyResourcesRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// There is no HasResources property here, so callers test Resources against null themselves.
    /// </summary>
    private readonly global::Sh.Settings.Resources resources_;
    public global::Sh.Settings.Resources Resources {
      get { return resources_; }
    }
    
    private readonly int cost_;
    public int Cost {
      get { return cost_; }
    }
    
    /// <summary>
    /// Writes the nested message first and cost second, in field-number order. Cost is written even
    /// when it is 0.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (resources_ != null) {
        output.WriteMessage(1, resources_);
      }
      output.WriteInt32(2, cost_);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    private int CalcSerializedSize() {
      int size = 0;
      if (resources_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, resources_);
      }
      size += pb::CodedOutputStream.ComputeInt32Size(2, cost_);
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      BuyResourcesRequest other = obj as BuyResourcesRequest;
      if (other == null) {
        return false;
      }
      
      // Uses the same null handling as BuyChestRequest, then compares cost.
      if ((resources_ == null && other.resources_ != null) ||
          (resources_ != null && !resources_.Equals(other.resources_))) return false;
      if (cost_ != other.cost_) return false;
      
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Resources is always marked present here, even when it is null, unlike in BuyChestRequest.
      PrintField("resources", true, resources_, writer);
      PrintField("cost", true, cost_, writer);
    }
  }
  #endregion
  }
  
}

#endregion Designer generated code
