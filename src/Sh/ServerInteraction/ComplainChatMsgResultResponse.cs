/*
 * Holds a server response with one enum result for a chat message complaint, and converts it to
 * and from the protocol buffer wire format. It is tied to BaseResponse as extension field 118
 * through Cmd. The result has no has-flag: it starts at COMPLAIN_OK, the stream constructor
 * changes it only when field 1 arrives, and WriteTo always writes it, so every instance serializes
 * to a nonzero size.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ComplainChatMsgResultResponse : global::Google.ProtocolBuffers.GeneratedMessageLite<ComplainChatMsgResultResponse> {
    private static readonly ComplainChatMsgResultResponse defaultInstance = new ComplainChatMsgResultResponse(global::Sh.ServerInteraction.ComplainChatMsgResultResponse.Types.ComplainResultType.COMPLAIN_OK);
    public const int CmdFieldNumber = 118;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.ComplainChatMsgResultResponse> Cmd;
    /// <summary>
    /// The initializer runs before any constructor body, so both the private constructor and a
    /// stream without field 1 yield COMPLAIN_OK. The enum has no member with value 0, so
    /// default(ComplainResultType) would name none of them.
    /// </summary>
    private readonly global::Sh.ServerInteraction.ComplainChatMsgResultResponse.Types.ComplainResultType resultType_ = global::Sh.ServerInteraction.ComplainChatMsgResultResponse.Types.ComplainResultType.COMPLAIN_OK;
    private ComplainChatMsgResultResponse() { }

    public ComplainChatMsgResultResponse(global::Sh.ServerInteraction.ComplainChatMsgResultResponse.Types.ComplainResultType _resultType) {
      resultType_ = _resultType;
    }

    public ComplainChatMsgResultResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Tag 0 maps to the invalid field number 0 and is rejected.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }

            if (ParseUnknownField(input, extensionRegistry, tag)) {
              break;
            }
            break;
          }
          // Tag 8 is field 1 with varint wire type 0. The field is passed by ref, so the value
          // already held is the one the read replaces.
          case 8: {
            input.ReadEnum(ref resultType_);
            break;
          }
        }
      }

      input.CheckLastTagZero();
    }

    static ComplainChatMsgResultResponse() {
      // Discards the comparison; evaluating SystemResponses.Descriptor makes that type initialize
      // before this one's statics are used.
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ComplainChatMsgResultResponse(input, extensionRegistry);
    }

    public static ComplainChatMsgResultResponse DefaultInstance {
      get { return defaultInstance; }
    }

    public override ComplainChatMsgResultResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public global::Sh.ServerInteraction.ComplainChatMsgResultResponse.Types.ComplainResultType ResultType {
      get { return resultType_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Written without any presence check, so even the default COMPLAIN_OK goes on the wire.
      output.WriteEnum(1, (int) resultType_, resultType_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      // The defined values 1 to 3 each fit in a one-byte varint, so together with the one-byte tag
      // a message holding any of them costs 2 bytes.
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) ResultType);

      return size;
    }

    public override int GetHashCode() {
      int hash = 0;

      return hash;
    }

    public override bool Equals(object obj) {
      ComplainChatMsgResultResponse other = obj as ComplainChatMsgResultResponse;
      if (other == null) { return false; }

      // Equality depends on the enum value alone, since there is no has-flag to compare.
      if (resultType_ != other.resultType_) return false;

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("resultType", true, resultType_, writer);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Values start at 1, which is why resultType_ needs its explicit initializer.
      /// </summary>
      public enum ComplainResultType {
        COMPLAIN_OK = 1,
        COMPLAIN_LIMIT_ACHIEVED = 2,
        COMPLAIN_DUPLICATE = 3,
      }
      
    }
  }
}
