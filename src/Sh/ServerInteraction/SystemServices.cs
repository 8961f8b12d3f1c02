/*
 * Defines immutable protocol-buffer lite messages for eight client requests, each with a command
 * number from 114 to 121 and an extension slot typed on BaseRequest. An instance is built either
 * from values through its public constructor or from an ICodedInputStream. The stream constructor
 * loops over tags, stores the field numbers it knows and hands every other tag to
 * ParseUnknownField. Serialization goes through WriteTo and SerializedSize, which both cover the
 * same field numbers with the same presence checks. Each class keeps a shared DefaultInstance made
 * in its static constructor, and Equals compares field values while GetHashCode returns 0 for
 * every instance.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  #region Messages

  /// <summary>
  /// Carries two fields with no presence flags, a 64-bit msgId as field 1 and a 32-bit authorGameId
  /// as field 2, so zero values are still written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ComplainChatMsgRequest : pb::GeneratedMessageLite<ComplainChatMsgRequest> {
    /// <summary>
    /// Shared instance built once in the static constructor with both fields zero; DefaultInstance
    /// and DefaultInstanceForType both return it.
    /// </summary>
    private static readonly ComplainChatMsgRequest defaultInstance;
    public const int CmdFieldNumber = 114;
    /// <summary>
    /// Extension slot typed to let a BaseRequest carry a ComplainChatMsgRequest; CmdFieldNumber 114
    /// is the matching command number.
    /// </summary>
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.ComplainChatMsgRequest> Cmd;
    #region Constructors and initializers

    /// <summary>
    /// Target of the stream constructor's this() chain; fields the stream never sets stay at 0.
    /// </summary>
    private ComplainChatMsgRequest() { }

    public ComplainChatMsgRequest(long _msgId, int _authorGameId) {

      msgId_ = _msgId;
      authorGameId_ = _authorGameId;
    }

    /// <summary>
    /// A tag is field number * 8 + wire type, so 8 is field 1 as a varint and 16 is field 2 as a
    /// varint. A field that appears twice keeps the last value read. The loop ends at end of input
    /// or at an end-group tag.
    /// </summary>
    public ComplainChatMsgRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
      uint tag;

      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Tag 0 cannot encode any field number, so it is reported as invalid instead of being
          // skipped.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag closes this message inside an enclosing group, so parsing stops
            // here and control returns to the caller.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              
              return;
            }
            // Any other tag goes to ParseUnknownField with the registry, including a known field
            // number that arrives with an unexpected wire type, because its tag value differs.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
            case 8: {
              input.ReadInt64(out msgId_);
              break;
            }
            case 16: {
              input.ReadInt32(out authorGameId_);
              break;
            }
        }
      }

      // Reached on normal end of input; the end-group path runs the same check before its early
      // return.
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Runs once before the first use of the type, so DefaultInstance is set before any caller can
    /// read it.
    /// </summary>
    static ComplainChatMsgRequest() {
      defaultInstance = new ComplainChatMsgRequest(0L, 0);
      // Reads SystemRequests.Descriptor and discards the comparison; the only effect is the
      // property read, which brings in the SystemRequests type's static initialization before this
      // type is used.
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    /// <summary>
    /// Factory used through the base class: it parses a fresh instance from the stream rather than
    /// filling this one, since every field is readonly.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ComplainChatMsgRequest(input, extensionRegistry);
    }

    public static ComplainChatMsgRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ComplainChatMsgRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    private readonly long msgId_;
    
    public long MsgId {
      get { return msgId_; }
    }
    
    private readonly int authorGameId_;
    
    public int AuthorGameId {
      get { return authorGameId_; }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Writes field 1 and then field 2 without presence checks. For msgId 5 and authorGameId 7 this
    /// emits tag 8, value 5, tag 16, value 7, four bytes in all.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteInt64(1, msgId_);
      output.WriteInt32(2, authorGameId_);

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Sums the tag byte plus the varint length of each field. With both fields 0 the result is 4,
    /// because each tag and each zero value takes one byte.
    /// </summary>
    private int CalcSerializedSize() {
      int calSize = 0;
      calSize += pb::CodedOutputStream.ComputeInt64Size(1, msgId_);
      calSize += pb::CodedOutputStream.ComputeInt32Size(2, authorGameId_);

      return calSize;
    }

    /// <summary>
    /// Every instance hashes to 0, so hash-based collections can hold these messages but must
    /// compare each candidate through Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Gives true only when the other object is the same class and both fields match; a null or
    /// another message type gives false.
    /// </summary>
    public override bool Equals(object obj) {
      ComplainChatMsgRequest otherObj = obj as ComplainChatMsgRequest;
      if (otherObj == null)
          return false;
      
      if (msgId_ != otherObj.msgId_)
          return false;
      if (authorGameId_ != otherObj.authorGameId_)
          return false;
      return true;
    }
    
    /// <summary>
    /// Both fields are printed with the presence flag true, since neither has a flag of its own.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("msgId", true, msgId_, writer);
      PrintField("authorGameId", true, authorGameId_, writer);
    }
    #endregion

  }
  /// <summary>
  /// Carries a PlatformType as field 1 and a version string as field 2; WriteTo writes both on
  /// every call.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GetClientVersionInfoRequest : pb::GeneratedMessageLite<GetClientVersionInfoRequest> {
    private static readonly GetClientVersionInfoRequest defaultInstance;
    public const int CmdFieldNumber = 115;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.GetClientVersionInfoRequest> Cmd;
    #region Constructors and initializers

    private GetClientVersionInfoRequest() { }

    /// <summary>
    /// A null version is stored as given; the default instance is built that way.
    /// </summary>
    public GetClientVersionInfoRequest(global::Sh.ServerInteraction.PlatformType _platform, string _version) {
      platform_ = _platform;
      version_ = _version;
    }

    /// <summary>
    /// Tag 8 reads field 1 as an enum varint and tag 18 reads field 2 as a length-delimited string
    /// (2 * 8 + 2). Because of the this() chain, the platform_ initializer runs first, so a stream
    /// without tag 8 leaves Platform at WINDOWS_PLATFORM.
    /// </summary>
    public GetClientVersionInfoRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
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
              input.ReadEnum(ref platform_);
              break;
            }
            case 18: {
              input.ReadString(out version_);
              break;
            }
        }
      }

      input.CheckLastTagZero();
    }

    static GetClientVersionInfoRequest() {
      // Default instance is the Windows platform with a null version.
      defaultInstance = new GetClientVersionInfoRequest(global::Sh.ServerInteraction.PlatformType.WINDOWS_PLATFORM, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new GetClientVersionInfoRequest(input, extensionRegistry);
    }

    public static GetClientVersionInfoRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override GetClientVersionInfoRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    /// <summary>
    /// The initializer supplies the platform when parsed input has no field 1, because the stream
    /// constructor chains through this().
    /// </summary>
    private readonly global::Sh.ServerInteraction.PlatformType platform_ = PlatformType.WINDOWS_PLATFORM;
    
    public global::Sh.ServerInteraction.PlatformType Platform {
      get { return platform_; }
    }
    
    private readonly string version_;
    
    public string Version {
      get { return version_; }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Writes the enum's integer value as field 1 and the version as field 2, neither behind a
    /// presence check.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      {
        output.WriteEnum(1, (int)platform_, platform_);
      }
      output.WriteString(2, version_);

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int calSize = 0;
      // Sizes field 1 from the Platform property, which returns platform_, so it covers the same
      // value WriteTo emits.
      calSize += pb::CodedOutputStream.ComputeEnumSize(1, (int)Platform);
      calSize += pb::CodedOutputStream.ComputeStringSize(2, version_);

      return calSize;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      GetClientVersionInfoRequest otherObj = obj as GetClientVersionInfoRequest;
      if (otherObj == null)
          return false;
      // Platform is compared by enum value; the version uses string ==, which tests contents, so
      // two null versions count as equal.
      if (platform_ != otherObj.platform_)
          return false;
      if (version_ != otherObj.version_)
          return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("platform", true, platform_, writer);
      PrintField("version", true, version_, writer);
    }
    #endregion

  }
  /// <summary>
  /// Carries a string androidSku as field 1 and an optional 32-bit delay as field 2, whose presence
  /// hasDelay tracks.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TestPurchaseRequest : pb::GeneratedMessageLite<TestPurchaseRequest> {
    private static readonly TestPurchaseRequest defaultInstance;
    public const int CmdFieldNumber = 116;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.TestPurchaseRequest> Cmd;
    #region Constructors and initializers

    private TestPurchaseRequest() { }

    /// <summary>
    /// A null _delay leaves hasDelay false and delay_ at 0, while any value, 0 included, sets
    /// hasDelay true. So new TestPurchaseRequest("x", 0) has HasDelay true and Delay 0, and passing
    /// null gives HasDelay false with the same Delay.
    /// </summary>
    public TestPurchaseRequest(string _androidSku, int? _delay) {
      androidSku_ = _androidSku;
      if (_delay != null) {
        delay_ = _delay.Value;
        hasDelay = true;
      }
    }

    public TestPurchaseRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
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
            // Tag 10 is field 1 as a length-delimited string (1 * 8 + 2); tag 16 is field 2 as a
            // varint.
            case 10: {
              input.ReadString(out androidSku_);
              break;
            }
            case 16: {
              // hasDelay takes the return value of ReadInt32, so presence follows what that read
              // reports instead of being set to true outright.
              hasDelay = input.ReadInt32(out delay_);
              break;
            }
        }
      }

      input.CheckLastTagZero();
    }

    static TestPurchaseRequest() {
      // The literal 0 converts to a non-null int?, so the default instance has HasDelay true and
      // Delay 0, and its serialized form includes field 2.
      defaultInstance = new TestPurchaseRequest(null, 0);
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TestPurchaseRequest(input, extensionRegistry);
    }

    public static TestPurchaseRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TestPurchaseRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    private readonly string androidSku_;
    
    public string AndroidSku {
      get { return androidSku_; }
    }
    
    /// <summary>
    /// Tells a missing delay apart from a delay of 0, which delay_ alone cannot show.
    /// </summary>
    private readonly bool hasDelay;
    private readonly int delay_;
    
    public bool HasDelay {
      get { return hasDelay; }
    }
    public int Delay {
      get { return delay_; }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Field 1 is always written; field 2 is written only when hasDelay is set, so a missing delay
    /// adds no bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteString(1, androidSku_);
      if (hasDelay) {
        output.WriteInt32(2, delay_);
      }

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int calSize = 0;
      calSize += pb::CodedOutputStream.ComputeStringSize(1, androidSku_);
      // Uses the same presence check as WriteTo, so the size counts field 2 only when it is
      // written.
      if (hasDelay) {
        calSize += pb::CodedOutputStream.ComputeInt32Size(2, delay_);
      }

      return calSize;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      TestPurchaseRequest otherObj = obj as TestPurchaseRequest;
      if (otherObj == null)
          return false;
      
      if (androidSku_ != otherObj.androidSku_)
          return false;
      // Delays are compared only when both sides have one. A differing flag makes the messages
      // unequal even when both delay_ values are 0.
      if (hasDelay != otherObj.hasDelay || (hasDelay && !delay_.Equals(otherObj.delay_)))
          return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("androidSku", true, androidSku_, writer);
      // Passes hasDelay as the presence flag where the other fields pass true.
      PrintField("delay", hasDelay, delay_, writer);
    }
    #endregion

  }
  /// <summary>
  /// Carries a repeated int field disabledTypes as field 1 and an optional bool
  /// iosPermissionGranted as field 2. Unlike the other classes it has no parameterless constructor,
  /// and both constructors leave disabledTypes_ non-null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UpdatePushNotificationSettingsRequest : pb::GeneratedMessageLite<UpdatePushNotificationSettingsRequest> {
    private static readonly UpdatePushNotificationSettingsRequest defaultInstance;
    public const int CmdFieldNumber = 117;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.UpdatePushNotificationSettingsRequest> Cmd;
    #region Constructors and initializers

    /// <summary>
    /// Wraps the given list in a ReadOnlyCollection instead of copying it, so later changes to the
    /// caller's list show through this message. A null list becomes the shared empty collection
    /// from ReadOnlyCollectionsCache.
    /// </summary>
    public UpdatePushNotificationSettingsRequest(scg::IList<int> _disabledTypes, bool? _iosPermissionGranted) {
      disabledTypes_ = _disabledTypes != null ? new sco::ReadOnlyCollection<int>(_disabledTypes) : pb::ReadOnlyCollectionsCache.Get<int>();
      // As in TestPurchaseRequest, a null argument leaves the flag false, while false itself
      // counts as present.
      if (_iosPermissionGranted != null) {
        iosPermissionGranted_ = _iosPermissionGranted.Value;
        hasIosPermissionGranted = true;
      }
    }

    /// <summary>
    /// Chains to no other constructor, so fields start at their type defaults: disabledTypes_ null
    /// and both bools false.
    /// </summary>
    public UpdatePushNotificationSettingsRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // Field 1 arrives either one varint per element (tag 8) or as one length-delimited
            // packed block (tag 10), and ReadInt32Array receives the tag for both. Each occurrence
            // assigns the returned collection to disabledTypes_, which then holds whatever the
            // last read returned.
            case 8:
            case 10: {
              disabledTypes_ = input.ReadInt32Array(tag);
              break;
            }
            case 16: {
              hasIosPermissionGranted = input.ReadBool(out iosPermissionGranted_);
              break;
            }
        }
      }

      // Restores the non-null rule when the stream had no field 1. DisabledTypesNullOrEmpty,
      // CalcSerializedSize and Equals read Count with no null check.
      if (disabledTypes_ == null) {
        disabledTypes_ = pb::ReadOnlyCollectionsCache.Get<int>();
      }
      input.CheckLastTagZero();
    }

    static UpdatePushNotificationSettingsRequest() {
      // Passing false rather than null gives the default instance HasIosPermissionGranted true
      // with the value false, and an empty disabledTypes list.
      defaultInstance = new UpdatePushNotificationSettingsRequest(null, false);
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UpdatePushNotificationSettingsRequest(input, extensionRegistry);
    }

    public static UpdatePushNotificationSettingsRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override UpdatePushNotificationSettingsRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    private readonly sco::ReadOnlyCollection<int> disabledTypes_;
    
    /// <summary>
    /// Tests only Count, since both constructors keep disabledTypes_ non-null, so it is true for
    /// the empty list that replaces a null.
    /// </summary>
    public bool DisabledTypesNullOrEmpty {
      get { return disabledTypes_.Count == 0; }
    }
    public sco::ReadOnlyCollection<int> DisabledTypesList {
      get { return disabledTypes_; }
    }
    
    private readonly bool hasIosPermissionGranted;
    private readonly bool iosPermissionGranted_;
    
    public bool HasIosPermissionGranted {
      get { return hasIosPermissionGranted; }
    }
    public bool IosPermissionGranted {
      get { return iosPermissionGranted_; }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Writes nothing for field 1 when the list is empty, and writes field 2 only when its flag is
    /// set.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      if(disabledTypes_ != null && disabledTypes_.Count > 0){
        output.WriteInt32Array(1, disabledTypes_);
      }
      if (hasIosPermissionGranted) {
        output.WriteBool(2, iosPermissionGranted_);
      }

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// Adds the varint size of each element plus one byte per element for its tag. For the list [1,
    /// 300] that is 1 + 2 value bytes and 2 tag bytes, 5 in all. An empty list adds 0, and WriteTo
    /// writes nothing for it.
    /// </summary>
    private int CalcSerializedSize() {
      int calSize = 0;
      {
        int dataSize = 0;
        foreach (int element in DisabledTypesList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        calSize += dataSize;
        calSize += disabledTypes_.Count;
      }
      if (hasIosPermissionGranted) {
        calSize += pb::CodedOutputStream.ComputeBoolSize(2, iosPermissionGranted_);
      }

      return calSize;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      UpdatePushNotificationSettingsRequest otherObj = obj as UpdatePushNotificationSettingsRequest;
      if (otherObj == null)
          return false;
      // Lists that are the same reference skip the element loop; otherwise they must have equal
      // counts and equal elements in the same order.
      if (disabledTypes_ != otherObj.disabledTypes_) {
        if(disabledTypes_.Count != otherObj.disabledTypes_.Count)
          return false;
        for(int __i = 0; __i < disabledTypes_.Count;++__i)
          if(!disabledTypes_[__i].Equals(otherObj.disabledTypes_[__i]))
            return false;
      }
      // Flag and value compare as in TestPurchaseRequest: a missing value never equals a present
      // false.
      if (hasIosPermissionGranted != otherObj.hasIosPermissionGranted || (hasIosPermissionGranted && !iosPermissionGranted_.Equals(otherObj.iosPermissionGranted_)))
          return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // The list is printed through a PrintField overload that takes no presence flag.
      PrintField("disabledTypes", disabledTypes_, writer);
      PrintField("iosPermissionGranted", hasIosPermissionGranted, iosPermissionGranted_, writer);
    }
    #endregion

  }
  /// <summary>
  /// Carries a single string token as field 1, which WriteTo always writes; a null token is stored
  /// as given.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetPushNotificationTokenRequest : pb::GeneratedMessageLite<SetPushNotificationTokenRequest> {
    private static readonly SetPushNotificationTokenRequest defaultInstance;
    public const int CmdFieldNumber = 118;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.SetPushNotificationTokenRequest> Cmd;
    #region Constructors and initializers

    private SetPushNotificationTokenRequest() { }

    public SetPushNotificationTokenRequest(string _token) {
      token_ = _token;
    }

    /// <summary>
    /// Only tag 10, field 1 as a length-delimited string, is stored; any other nonzero tag that is
    /// not an end-group tag goes to ParseUnknownField.
    /// </summary>
    public SetPushNotificationTokenRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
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
              input.ReadString(out token_);
              break;
            }
        }
      }

      input.CheckLastTagZero();
    }

    static SetPushNotificationTokenRequest() {
      // Default instance has a null token.
      defaultInstance = new SetPushNotificationTokenRequest(null);
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SetPushNotificationTokenRequest(input, extensionRegistry);
    }

    public static SetPushNotificationTokenRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SetPushNotificationTokenRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    private readonly string token_;
    
    public string Token {
      get { return token_; }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Writes the token as field 1 without a presence check.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteString(1, token_);

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// The size is the tag byte plus the string's length prefix and its UTF-8 bytes, as the
    /// protocol-buffer string encoding defines.
    /// </summary>
    private int CalcSerializedSize() {
      int calSize = 0;
      calSize += pb::CodedOutputStream.ComputeStringSize(1, token_);

      return calSize;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      SetPushNotificationTokenRequest otherObj = obj as SetPushNotificationTokenRequest;
      if (otherObj == null)
          return false;
      // Uses string ==, so equal contents match and two null tokens match.
      if (token_ != otherObj.token_)
          return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("token", true, token_, writer);
    }
    #endregion

  }
  /// <summary>
  /// Carries a single string steamId as field 1 under command 119, laid out the same as
  /// SetPushNotificationTokenRequest.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BindSteamAccountRequest : pb::GeneratedMessageLite<BindSteamAccountRequest> {
    private static readonly BindSteamAccountRequest defaultInstance;
    public const int CmdFieldNumber = 119;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.BindSteamAccountRequest> Cmd;
    #region Constructors and initializers

    private BindSteamAccountRequest() { }

    public BindSteamAccountRequest(string _steamId) {
      steamId_ = _steamId;
    }

    /// <summary>
    /// Tag 10 (1 * 8 + 2) is field 1 as a length-delimited string; if it appears again, the later
    /// value overwrites the earlier one.
    /// </summary>
    public BindSteamAccountRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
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
              input.ReadString(out steamId_);
              break;
            }
        }
      }

      input.CheckLastTagZero();
    }

    static BindSteamAccountRequest() {
      // Default instance has a null steamId.
      defaultInstance = new BindSteamAccountRequest(null);
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BindSteamAccountRequest(input, extensionRegistry);
    }

    public static BindSteamAccountRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override BindSteamAccountRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    private readonly string steamId_;
    
    public string SteamId {
      get { return steamId_; }
    }
    
    #endregion

    #region Methods

    /// <summary>
    /// Writes steamId as field 1 without a presence check, so an empty string still costs a tag and
    /// a zero length byte.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteString(1, steamId_);

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int calSize = 0;
      calSize += pb::CodedOutputStream.ComputeStringSize(1, steamId_);

      return calSize;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      BindSteamAccountRequest otherObj = obj as BindSteamAccountRequest;
      if (otherObj == null)
          return false;
      // Uses string ==, comparing contents rather than references.
      if (steamId_ != otherObj.steamId_)
          return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("steamId", true, steamId_, writer);
    }
    #endregion

  }
  /// <summary>
  /// Carries an int shopGoodId as field 1 and a string shopGoodSku as field 2; WriteTo writes both
  /// on every call.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ReserveRealPurchaseGoodRequest : pb::GeneratedMessageLite<ReserveRealPurchaseGoodRequest> {
    private static readonly ReserveRealPurchaseGoodRequest defaultInstance;
    public const int CmdFieldNumber = 120;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.ReserveRealPurchaseGoodRequest> Cmd;
    #region Constructors and initializers

    private ReserveRealPurchaseGoodRequest() { }

    public ReserveRealPurchaseGoodRequest(int _shopGoodId, string _shopGoodSku) {
      shopGoodId_ = _shopGoodId;
      shopGoodSku_ = _shopGoodSku;
    }

    /// <summary>
    /// Tag 8 is field 1 as a varint and tag 18 is field 2 as a length-delimited string. Fields
    /// absent from the stream stay 0 and null, the same values as the default instance.
    /// </summary>
    public ReserveRealPurchaseGoodRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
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
              input.ReadInt32(out shopGoodId_);
              break;
            }
            case 18: {
              input.ReadString(out shopGoodSku_);
              break;
            }
        }
      }

      input.CheckLastTagZero();
    }

    static ReserveRealPurchaseGoodRequest() {
      // Default instance has shopGoodId 0 and a null shopGoodSku.
      defaultInstance = new ReserveRealPurchaseGoodRequest(0, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ReserveRealPurchaseGoodRequest(input, extensionRegistry);
    }

    public static ReserveRealPurchaseGoodRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ReserveRealPurchaseGoodRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    private readonly int shopGoodId_;
    
    public int ShopGoodId {
      get { return shopGoodId_; }
    }
    
    private readonly string shopGoodSku_;
    
    public string ShopGoodSku {
      get { return shopGoodSku_; }
    }
    
    #endregion

    #region Methods

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      output.WriteInt32(1, shopGoodId_);
      output.WriteString(2, shopGoodSku_);

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int calSize = 0;
      // Int32 fields are sized as varints, so a shopGoodId of 150 takes one tag byte plus two
      // value bytes, since values above 127 need a second byte.
      calSize += pb::CodedOutputStream.ComputeInt32Size(1, shopGoodId_);
      calSize += pb::CodedOutputStream.ComputeStringSize(2, shopGoodSku_);

      return calSize;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      ReserveRealPurchaseGoodRequest otherObj = obj as ReserveRealPurchaseGoodRequest;
      if (otherObj == null)
          return false;
      
      // Both the id and the SKU must match; the SKU uses string ==, which compares contents.
      if (shopGoodId_ != otherObj.shopGoodId_)
          return false;
      if (shopGoodSku_ != otherObj.shopGoodSku_)
          return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("shopGoodId", true, shopGoodId_, writer);
      PrintField("shopGoodSku", true, shopGoodSku_, writer);
    }
    #endregion

  }
  /// <summary>
  /// Carries a single int offerId as field 1 under command 121, always written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CompleteOfferRequest : pb::GeneratedMessageLite<CompleteOfferRequest> {
    private static readonly CompleteOfferRequest defaultInstance;
    public const int CmdFieldNumber = 121;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, 
                                               global::Sh.ServerInteraction.CompleteOfferRequest> Cmd;
    #region Constructors and initializers

    private CompleteOfferRequest() { }

    public CompleteOfferRequest(int _offerId) {
      offerId_ = _offerId;
    }

    /// <summary>
    /// Only tag 8 is stored; a stream without it leaves offerId at 0, the same value as the default
    /// instance.
    /// </summary>
    public CompleteOfferRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) : this() {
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
              input.ReadInt32(out offerId_);
              break;
            }
        }
      }

      input.CheckLastTagZero();
    }

    static CompleteOfferRequest() {
      defaultInstance = new CompleteOfferRequest(0);
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new CompleteOfferRequest(input, extensionRegistry);
    }

    public static CompleteOfferRequest DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override CompleteOfferRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #endregion

    #region Fields
    
    private readonly int offerId_;
    
    public int OfferId {
      get { return offerId_; }
    }
    
    #endregion

    #region Methods

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();

      // An offerId of 0 is still written, as tag 8 followed by a zero byte, because there is no
      // presence check.
      output.WriteInt32(1, offerId_);

    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int calSize = 0;
      // A negative offerId is sign-extended to 64 bits on the wire, so it takes ten value bytes
      // plus the tag byte, eleven in all.
      calSize += pb::CodedOutputStream.ComputeInt32Size(1, offerId_);

      return calSize;
    }

    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      CompleteOfferRequest otherObj = obj as CompleteOfferRequest;
      if (otherObj == null)
          return false;
      
      // Messages are equal exactly when their offer ids are equal.
      if (offerId_ != otherObj.offerId_)
          return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("offerId", true, offerId_, writer);
    }
    #endregion

  }
  #endregion
  
}

#endregion Designer generated code
