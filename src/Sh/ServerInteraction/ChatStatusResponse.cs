/*
 * Holds a server response whose single repeated field 1 lists ChatStatus messages, and converts it
 * to and from the protocol buffer wire format. It is tied to BaseResponse as extension field 116
 * through Cmd. The stream constructor gathers field 1 through ReadMessageArray and routes any
 * other tag to ParseUnknownField. An empty list falls back to the shared cached collection and
 * writes zero bytes.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ChatStatusResponse : global::Google.ProtocolBuffers.GeneratedMessageLite<ChatStatusResponse> {
    private static readonly ChatStatusResponse defaultInstance = new ChatStatusResponse((global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ChatStatus>) null);
    public const int CmdFieldNumber = 116;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.ChatStatusResponse> Cmd;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ChatStatus> statuses_;

    public ChatStatusResponse(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ChatStatus> _statuses) {
      // The caller's list is wrapped rather than copied; a null list becomes the cached empty
      // collection.
      statuses_ = _statuses != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ChatStatus>(_statuses) : global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ChatStatus>();
    }

    public ChatStatusResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // Field number 0 cannot occur in a valid stream, so tag 0 aborts parsing.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message inside an enclosing group, so parsing returns
            // there.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }

            if (ParseUnknownField(input, extensionRegistry, tag)) {
              break;
            }
            break;
          }
          // Tag 10 encodes field 1 with wire type 2, which is length-delimited.
          case 10: {
            statuses_ = input.ReadMessageArray<global::Sh.ServerInteraction.ChatStatus>(tag, global::Sh.ServerInteraction.ChatStatus.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // The fallback leaves statuses_ non-null, so StatusesNullOrEmpty and Equals can read Count
      // without a null check.
      if (statuses_ == null) {
        statuses_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ChatStatus>();
      }
      input.CheckLastTagZero();
    }

    static ChatStatusResponse() {
      // Only the evaluation of SystemResponses.Descriptor matters here, because it forces that
      // type's initialization first.
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ChatStatusResponse(input, extensionRegistry);
    }

    public static ChatStatusResponse DefaultInstance {
      get { return defaultInstance; }
    }

    public override ChatStatusResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #region Lists
    public bool StatusesNullOrEmpty {
      get { return statuses_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ChatStatus> StatusesList {
      get { return statuses_; }
    }
    #endregion

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (statuses_ != null && statuses_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ChatStatus>(1, statuses_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      if (statuses_ != null) {
        foreach (global::Sh.ServerInteraction.ChatStatus element in statuses_) {
          // Each status costs one tag byte, a varint length and its own size. For example, a
          // status of 200 bytes needs a 2-byte length, so 1 + 2 + 200 = 203 bytes.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }

      return size;
    }

    public override int GetHashCode() {
      // Always 0, so any two equal instances share a hash.
      int hash = 0;

      return hash;
    }

    public override bool Equals(object obj) {
      ChatStatusResponse other = obj as ChatStatusResponse;
      if (other == null) { return false; }

      // Collections that are the same object match without a scan; otherwise the sizes must agree
      // and the statuses must be equal position by position.
      if (statuses_ != other.statuses_) {
        if (statuses_.Count != other.statuses_.Count) { return false; }
        for (int i = 0; i < statuses_.Count; i++)
          if (!statuses_[i].Equals(other.statuses_[i])) return false;
      }

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("statuses", statuses_, writer);
    }
  }
}
