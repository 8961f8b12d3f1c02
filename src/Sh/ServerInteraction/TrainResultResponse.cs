/*
 * Immutable lite protocol-buffer message carrying three int32 values: a unit id, a start time and
 * a duration, in fields 1, 2 and 3. It is built from values or parsed from a coded stream, where
 * any other tag goes to ParseUnknownField. WriteTo always writes all three fields,
 * CalcSerializedSize sizes them the same way, and Equals compares them one by one.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;
namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TrainResultResponse : pb::GeneratedMessageLite<TrainResultResponse> {
    private static readonly TrainResultResponse defaultInstance;
    
    public const int CmdFieldNumber = 203;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.TrainResultResponse> Cmd;
    
    private readonly int unitId_;
    
    private readonly int startTime_;
    
    private readonly int duration_;
    
    /// <summary>
    /// Leaves all three values at 0.
    /// </summary>
    private TrainResultResponse() { }
    
    public TrainResultResponse(int _unitId, int _startTime, int _duration) {
      this.unitId_ = _unitId;
      this.startTime_ = _startTime;
      this.duration_ = _duration;
    }
    
    /// <summary>
    /// Tags 8, 16 and 24 are fields 1, 2 and 3 with varint wire type (n&lt;&lt;3 | 0). A zero tag
    /// throws an exception, and an end-group tag returns before the final check.
    /// </summary>
    public TrainResultResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // A field that is absent from the stream keeps its default of 0, so absence cannot be
          // told apart from an explicit 0.
          case 8: {
            input.ReadInt32(out unitId_);
            break;
          }
          case 16: {
            input.ReadInt32(out startTime_);
            break;
          }
          case 24: {
            input.ReadInt32(out duration_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// The default instance holds three zeros; reading LocationResponses.Descriptor only forces
    /// that class's static initialisation.
    /// </summary>
    static TrainResultResponse() {
      defaultInstance = new TrainResultResponse(0, 0, 0);
      object.ReferenceEquals(global::Sh.ServerInteraction.LocationResponses.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TrainResultResponse(input, extensionRegistry);
    }
    
    public static TrainResultResponse DefaultInstance {
      get {return defaultInstance;}
    }
    
    public override TrainResultResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int UnitId {
      get { return unitId_; }
    }
    
    public int StartTime {
      get { return startTime_; }
    }
    
    public int Duration {
      get { return duration_; }
    }
    
    /// <summary>
    /// All three fields are written even when 0, so the smallest encoding is 6 bytes.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
      output.WriteInt32(2, startTime_);
      output.WriteInt32(3, duration_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    /// <summary>
    /// For example, unitId 1, startTime 100000 and duration 60 give (1+1) + (1+3) + (1+1) = 8
    /// bytes, since 100000 needs a three-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      size += pb::CodedOutputStream.ComputeInt32Size(2, startTime_);
      size += pb::CodedOutputStream.ComputeInt32Size(3, duration_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Equal only when all three values match exactly.
    /// </summary>
    public override bool Equals(object obj) {
      TrainResultResponse other = obj as TrainResultResponse;
      if (other == null) return false;
      if (unitId_ != other.unitId_) return false;
      if (startTime_ != other.startTime_) return false;
      if (duration_ != other.duration_) return false;
      return true;
    }
    
    /// <summary>
    /// All three values are passed with a presence flag of true.
    /// </summary>
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
      PrintField("startTime", true, startTime_, writer);
      PrintField("duration", true, duration_, writer);
    }
  }
  
}
