/*
 * Defines an immutable lite protocol-buffer response carrying one optional nested super event
 * message in field 1, attached to BaseResponse through the static Cmd handle. It is built from a
 * value or parsed from a coded stream. Null stands for an absent event in writing, sizing and
 * equality.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {

  #region Messages

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SuperEventResponse : pb::GeneratedMessageLite<SuperEventResponse> {
    /// <summary>
    /// The default instance holds no event, so it writes nothing and sizes to 0.
    /// </summary>
    private static readonly SuperEventResponse defaultInstance = new SuperEventResponse((global::Sh.ServerInteraction.SuperEvent) null);

    public const int CmdFieldNumber = 123;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.SuperEventResponse> Cmd;
    private readonly global::Sh.ServerInteraction.SuperEvent superEvent_;
    private SuperEventResponse() { }
    
    public SuperEventResponse(global::Sh.ServerInteraction.SuperEvent _superEvent) {
      superEvent_ = _superEvent;
    }

    /// <summary>
    /// Tag 10 is field 1, length-delimited. A repeated occurrence replaces the earlier event rather
    /// than merging with it.
    /// </summary>
    public SuperEventResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is invalid in the wire format and aborts parsing.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          case 10: {
            superEvent_ = input.ReadMessage<global::Sh.ServerInteraction.SuperEvent>(global::Sh.ServerInteraction.SuperEvent.DefaultInstance, extensionRegistry);
            break;
          }
          default: {
            // An end-group tag ends this message early; other unknown tags go to
            // ParseUnknownField.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Reading SystemResponses.Descriptor runs that type's static initializer before this type is
    /// used.
    /// </summary>
    static SuperEventResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new SuperEventResponse(input, extensionRegistry);
    }
    
    public static SuperEventResponse DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override SuperEventResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public global::Sh.ServerInteraction.SuperEvent SuperEvent {
      get { return superEvent_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = CalcSerializedSize();
      if (superEvent_ != null) {
        output.WriteMessage(1, superEvent_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    /// <summary>
    /// A present event adds its tag byte, length prefix and nested size, and an absent one adds 0.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (superEvent_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, superEvent_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Null matches only null; otherwise the event's own Equals decides.
    /// </summary>
    public override bool Equals(object obj) {
      SuperEventResponse other_ = obj as SuperEventResponse;
      if (other_ == null) {
        return false;
      }
      
      if (superEvent_ == null) {
        if (other_.superEvent_ != null) return false;
      } else if (!superEvent_.Equals(other_.superEvent_)) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("superEvent", true, superEvent_, writer);
    }
    
  }
  #endregion
  
}
