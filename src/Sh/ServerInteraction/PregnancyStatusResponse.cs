/*
 * Immutable lite protocol-buffer message reporting a mother's id (field 1, int32) together with a
 * nested PregnancyState message (field 2). It is built from values or parsed from a coded stream,
 * where unmatched tags go to ParseUnknownField. WriteTo always emits the id and emits the state
 * only when present, and CalcSerializedSize counts bytes by the same rule. The static constructor
 * builds the default instance with id 0 and no state.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class PregnancyStatusResponse : pb::GeneratedMessageLite<PregnancyStatusResponse> {
    private static readonly PregnancyStatusResponse defaultInstance;
    
    public const int CmdFieldNumber = 202;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.PregnancyStatusResponse> Cmd;
    
    private readonly int motherId_;
    
    private readonly UnitEntry.Types.PregnancyState pregnancy_;
    
    /// <summary>
    /// Leaves motherId at 0 and pregnancy at null.
    /// </summary>
    private PregnancyStatusResponse() { }
    
    public PregnancyStatusResponse(int _motherId, UnitEntry.Types.PregnancyState _pregnancy) {
      this.motherId_ = _motherId;
      this.pregnancy_ = _pregnancy;
    }
    
    /// <summary>
    /// Tag 8 carries field 1 as a varint (1&lt;&lt;3 | 0) and tag 18 carries the nested state,
    /// length-delimited (2&lt;&lt;3 | 2). A zero tag throws an exception, and an end-group tag ends
    /// the parse early.
    /// </summary>
    public PregnancyStatusResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            // The nested state is parsed starting from PregnancyState's default instance, with the
            // same extension registry passed through.
            pregnancy_ = input.ReadMessage<global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState>(global::Sh.ServerInteraction.UnitEntry.Types.PregnancyState.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading LocationResponses.Descriptor has no other effect than running that class's static
    /// initialisation before this type is used.
    /// </summary>
    static PregnancyStatusResponse() {
      defaultInstance = new PregnancyStatusResponse(0, null);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new PregnancyStatusResponse(input, extensionRegistry);
    }
    
    public static PregnancyStatusResponse DefaultInstance {
      get {return defaultInstance;}
    }
    
    public override PregnancyStatusResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int MotherId {
      get { return motherId_; }
    }
    
    public UnitEntry.Types.PregnancyState Pregnancy {
      get { return pregnancy_; }
    }
    
    /// <summary>
    /// The id is written unconditionally, so a 0 id still costs two bytes; a null state is skipped.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, motherId_);
      if (pregnancy_ != null) {
        output.WriteMessage(2, pregnancy_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For example, motherId 200 with no state gives 3 bytes: one tag byte and a two-byte varint,
    /// since 200 exceeds 127.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, motherId_);
      if (pregnancy_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, pregnancy_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Equal when the ids match and both states are null or pass PregnancyState's Equals.
    /// </summary>
    public override bool Equals(object obj) {
      PregnancyStatusResponse other = obj as PregnancyStatusResponse;
      if (other == null) return false;
      if (motherId_ != other.motherId_) return false;
      if (pregnancy_ == null) {
        if (other.pregnancy_ != null) return false;
      } else  if (!pregnancy_.Equals(other.pregnancy_)) return false;
      
      return true;
    }
    
    /// <summary>
    /// Both fields are passed with a presence flag of true, so a null state is still handed to
    /// PrintField.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("motherId", true, motherId_, writer);
      PrintField("pregnancy", true, pregnancy_, writer);
    }
  }
  
}
