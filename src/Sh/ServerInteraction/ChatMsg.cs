/*
 * Holds one chat message as an immutable protocol buffer lite message: a 64-bit id, a 32-bit send
 * time, and nested body and author messages that may be null. Values come either from the
 * field-by-field constructor or from the stream constructor, which reads tags until the input
 * ends. WriteTo and CalcSerializedSize walk the same fields in the same order, and Equals and
 * PrintTo compare and print them.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChatMsg : pb::GeneratedMessageLite<ChatMsg> {
    private ChatMsg() { }
    
    public ChatMsg(
        long _msgId,
        int _sendTime,
        global::Sh.ServerInteraction.ChatMsgBody _body,
        global::Sh.ServerInteraction.ChatMsgAuthor _author) {
      msgId_ = _msgId;
      sendTime_ = _sendTime;
      body_ = _body;
      author_ = _author;
    }

    /// <summary>
    /// Matches full tags, computed as field number times 8 plus wire type. 8 and 16 are the varint
    /// fields 1 and 2; 26 = 3 * 8 + 2 and 34 are the length-delimited fields 3 and 4. A tag seen
    /// twice overwrites the earlier value, so nested messages are replaced rather than merged.
    /// </summary>
    public ChatMsg(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Zero is never a legal tag, so the parse stops with an exception.
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        // An end-group tag ends reading early; fields not yet seen keep their defaults.
        if (pb::WireFormat.IsEndGroupTag(tag)) {
          input.CheckLastTagZero();
          return;
        }
        switch (tag) {
          default: {
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadInt64(out msgId_);
            break;
          }
          case 16: {
            input.ReadInt32(out sendTime_);
            break;
          }
          case 26: {
            body_ = input.ReadMessage(global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance, extensionRegistry);
            break;
          }
          case 34: {
            author_ = input.ReadMessage(global::Sh.ServerInteraction.ChatMsgAuthor.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Id and time are zero and body and author are null. It serializes to 4 bytes: fields 1 and 2
    /// take one tag byte and one value byte each.
    /// </summary>
    private static readonly ChatMsg defaultInstance = new ChatMsg((long) 0, (int) 0, (global::Sh.ServerInteraction.ChatMsgBody) null, (global::Sh.ServerInteraction.ChatMsgAuthor) null);
    static ChatMsg() {
      // The result is discarded; reading Chat.Descriptor forces Chat's static constructor, which
      // builds the chat extensions, to run first.
      object.ReferenceEquals(global::Sh.ServerInteraction.Chat.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ChatMsg(input, extensionRegistry);
    }
    
    public static ChatMsg DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override ChatMsg DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly long msgId_;
    public long MsgId {
      get { return msgId_; }
    }
    
    private readonly int sendTime_;
    public int SendTime {
      get { return sendTime_; }
    }
    
    private readonly global::Sh.ServerInteraction.ChatMsgBody body_;
    public global::Sh.ServerInteraction.ChatMsgBody Body {
      get { return body_; }
    }
    
    private readonly global::Sh.ServerInteraction.ChatMsgAuthor author_;
    public global::Sh.ServerInteraction.ChatMsgAuthor Author {
      get { return author_; }
    }
    
    /// <summary>
    /// Fields 1 and 2 are written even when zero. Body and author are left out when null, and the
    /// stream constructor then leaves them null again.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt64(1, msgId_);
      output.WriteInt32(2, sendTime_);
      if (body_ != null) {
        output.WriteMessage(3, body_);
      }
      if (author_ != null) {
        output.WriteMessage(4, author_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      {
        size += pb::CodedOutputStream.ComputeInt64Size(1, msgId_);
      }
      {
        size += pb::CodedOutputStream.ComputeInt32Size(2, sendTime_);
      }
      if (body_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, body_);
      }
      if (author_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(4, author_);
      }
      return size;
    }
    
    /// <summary>
    /// A constant value, so any two messages that are Equal also share a hash code.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      ChatMsg other = obj as ChatMsg;
      if (other == null) return false;
      if (msgId_ != other.msgId_) return false;
      if (sendTime_ != other.sendTime_) return false;
      // Null matches only null; otherwise the nested message's own Equals decides.
      if (!(body_ == null ? other.body_ == null : body_.Equals(other.body_))) return false;
      if (!(author_ == null ? other.author_ == null : author_.Equals(other.author_))) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("msgId", true, msgId_, writer);
      PrintField("sendTime", true, sendTime_, writer);
      PrintField("body", true, body_, writer);
      PrintField("author", true, author_, writer);
    }
  }
}
