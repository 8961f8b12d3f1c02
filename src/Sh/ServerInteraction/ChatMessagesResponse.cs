/*
 * Holds a server response whose single repeated field 1 carries ChatMsg messages, and converts it
 * to and from the protocol buffer wire format. It is tied to BaseResponse as extension field 115
 * through Cmd. The stream constructor collects field 1 with ReadMessageArray and passes other tags
 * to ParseUnknownField. When nothing arrives, it substitutes the shared empty collection, and
 * writing then emits nothing.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ChatMessagesResponse : global::Google.ProtocolBuffers.GeneratedMessageLite<ChatMessagesResponse> {
    private static readonly ChatMessagesResponse defaultInstance = new ChatMessagesResponse((global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ChatMsg>) null);
    public const int CmdFieldNumber = 115;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.ChatMessagesResponse> Cmd;
    private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ChatMsg> messages_;

    public ChatMessagesResponse(global::System.Collections.Generic.IList<global::Sh.ServerInteraction.ChatMsg> _messages) {
      // Wraps the caller's list without copying it; null becomes the shared empty collection,
      // which is also what the default instance holds.
      messages_ = _messages != null ? new global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ChatMsg>(_messages) : global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ChatMsg>();
    }

    public ChatMessagesResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          // A tag of 0 means field number 0, which the wire format rejects.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag returns at once, before the empty-collection fallback below.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }

            if (ParseUnknownField(input, extensionRegistry, tag)) {
              break;
            }
            break;
          }
          // Tag 10 is (1 << 3) | 2, meaning field 1 with length-delimited wire type.
          case 10: {
            messages_ = input.ReadMessageArray<global::Sh.ServerInteraction.ChatMsg>(tag, global::Sh.ServerInteraction.ChatMsg.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }

      // Keeps messages_ non-null after the loop, so MessagesNullOrEmpty and Equals can read Count.
      if (messages_ == null) {
        messages_ = global::Google.ProtocolBuffers.ReadOnlyCollectionsCache.Get<global::Sh.ServerInteraction.ChatMsg>();
      }
      input.CheckLastTagZero();
    }

    static ChatMessagesResponse() {
      // The result is discarded; reading SystemResponses.Descriptor makes that type initialize
      // before this one's statics are used.
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ChatMessagesResponse(input, extensionRegistry);
    }

    public static ChatMessagesResponse DefaultInstance {
      get { return defaultInstance; }
    }

    public override ChatMessagesResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    #region Lists
    public bool MessagesNullOrEmpty {
      get { return messages_.Count == 0; }
    }
    public global::System.Collections.ObjectModel.ReadOnlyCollection<global::Sh.ServerInteraction.ChatMsg> MessagesList {
      get { return messages_; }
    }
    #endregion

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (messages_ != null && messages_.Count > 0) {
        output.WriteMessageArray<global::Sh.ServerInteraction.ChatMsg>(1, messages_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      if (messages_ != null) {
        foreach (global::Sh.ServerInteraction.ChatMsg element in messages_) {
          // Each message costs one tag byte, a varint length and its body. For example, three
          // 20-byte messages take 3 × (1 + 1 + 20) = 66 bytes.
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
      }

      return size;
    }

    public override int GetHashCode() {
      // A constant 0 for every instance, which stays consistent with Equals.
      int hash = 0;

      return hash;
    }

    public override bool Equals(object obj) {
      ChatMessagesResponse other = obj as ChatMessagesResponse;
      if (other == null) { return false; }

      // A shared reference, such as the cached empty collection, counts as equal at once.
      // Otherwise the counts and each message in order must match.
      if (messages_ != other.messages_) {
        if (messages_.Count != other.messages_.Count) { return false; }
        for (int i = 0; i < messages_.Count; i++)
          if (!messages_[i].Equals(other.messages_[i])) return false;
      }

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
          PrintField("messages", messages_, writer);
    }
  }
}
