/*
 * Immutable lite protocol-buffer message pairing a mother's id (field 1, int32) with the child's
 * UnitEntry (field 2, nested message). It is built from values or parsed from a coded stream, and
 * WriteTo writes it back in field order. CalcSerializedSize applies the same rules to count the
 * bytes, and the shared default instance has id 0 and no child.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class NewBornResponse : pb::GeneratedMessageLite<NewBornResponse> {
    private static readonly NewBornResponse defaultInstance;
    
    public const int CmdFieldNumber = 201;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.NewBornResponse> Cmd;
    
    private readonly int motherId_;
    
    private readonly UnitEntry child_;
    
    /// <summary>
    /// Leaves motherId at 0 and child at null.
    /// </summary>
    private NewBornResponse() { }
    
    public NewBornResponse(int _motherId, UnitEntry _child) {
      this.motherId_ = _motherId;
      this.child_ = _child;
    }
    
    /// <summary>
    /// Tag 8 is field 1 as a varint (1&lt;&lt;3 | 0) and tag 18 is field 2 length-delimited
    /// (2&lt;&lt;3 | 2). A zero tag throws, an end-group tag returns early, and any other tag goes
    /// to ParseUnknownField.
    /// </summary>
    public NewBornResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out motherId_);
            break;
          }
          case 18: {
            child_ = input.ReadMessage<global::Sh.ServerInteraction.UnitEntry>(global::Sh.ServerInteraction.UnitEntry.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// The default instance has id 0 and a null child; reading LocationResponses.Descriptor only
    /// triggers that class's static initialisation.
    /// </summary>
    static NewBornResponse() {
      defaultInstance = new NewBornResponse(0, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new NewBornResponse(input, extensionRegistry);
    }
    
    public static NewBornResponse DefaultInstance {
      get {return defaultInstance;}
    }
    
    public override NewBornResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int MotherId {
      get { return motherId_; }
    }
    
    public UnitEntry Child {
      get { return child_; }
    }
    
    /// <summary>
    /// motherId is written even when 0, while the child is written only when non-null.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, motherId_);
      if (child_ != null) {
        output.WriteMessage(2, child_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For example, motherId 7 with no child gives 2 bytes: one tag byte and a one-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, motherId_);
      if (child_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, child_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Equal when the ids match and the children are both null or pass UnitEntry's Equals.
    /// </summary>
    public override bool Equals(object obj) {
      NewBornResponse other = obj as NewBornResponse;
      if (other == null) return false;
      if (motherId_ != other.motherId_) return false;
      if (child_ == null) {
        if (other.child_ != null) return false;
      } else  if (!child_.Equals(other.child_)) return false;
      
      return true;
    }
    
    /// <summary>
    /// Both fields are passed with a presence flag of true, so a null child is still handed to
    /// PrintField.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("motherId", true, motherId_, writer);
      PrintField("child", true, child_, writer);
    }
  }
  
}
