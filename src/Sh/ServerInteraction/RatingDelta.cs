/*
 * Holds two int32 values, WinDelta and LoseDelta, as an immutable protocol buffer lite message.
 * The stream constructor fills them from tags 8 and 16. WriteTo and CalcSerializedSize always emit
 * both fields, and Equals compares both values. Its static constructor reads Battle.Descriptor so
 * that class is initialised first.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RatingDelta : pb::GeneratedMessageLite<RatingDelta> {
    private RatingDelta() { }
    
    public RatingDelta(
        int _winDelta,
        int _loseDelta) {
      winDelta_ = _winDelta;
      loseDelta_ = _loseDelta;
    }

    /// <summary>
    /// Tag 8 is field 1 and tag 16 is field 2, both varints. Unknown tags go to ParseUnknownField,
    /// a repeated tag keeps the last value, and a zero tag throws.
    /// </summary>
    public RatingDelta(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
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
            input.ReadInt32(out winDelta_);
            break;
          }
          case 16: {
            input.ReadInt32(out loseDelta_);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
    }

    /// <summary>
    /// Both values are zero, so this serializes to 4 bytes.
    /// </summary>
    private static readonly RatingDelta defaultInstance = new RatingDelta((int) 0, (int) 0);
    static RatingDelta() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Battle.Descriptor, null);
    }
    
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new RatingDelta(input, extensionRegistry);
    }
    
    public static RatingDelta DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override RatingDelta DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int winDelta_;
    public int WinDelta {
      get { return winDelta_; }
    }
    
    private readonly int loseDelta_;
    public int LoseDelta {
      get { return loseDelta_; }
    }
    
    /// <summary>
    /// Both fields are written even at zero, so the output never omits them.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, winDelta_);
      output.WriteInt32(2, loseDelta_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    /// <summary>
    /// Worked example: winDelta 15 and loseDelta -10 give 2 bytes for field 1 and 11 for field 2. A
    /// negative int32 is sign-extended to a 10-byte varint, so the total is 13.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      {
        size += pb::CodedOutputStream.ComputeInt32Size(1, winDelta_);
      }
      {
        size += pb::CodedOutputStream.ComputeInt32Size(2, loseDelta_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    /// <summary>
    /// Compares both ints directly, since neither field has a presence flag.
    /// </summary>
    public override bool Equals(object obj) {
      RatingDelta other = obj as RatingDelta;
      if (other == null) return false;
      if (winDelta_ != other.winDelta_) return false;
      if (loseDelta_ != other.loseDelta_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("winDelta", true, winDelta_, writer);
      PrintField("loseDelta", true, loseDelta_, writer);
    }
  }
}
