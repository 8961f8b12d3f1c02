/*
 * Defines an immutable protocol-buffer lite message that carries one 32-bit unit id as field 1. An
 * instance is built either directly from an id or by parsing a coded input stream. The size
 * calculation and the writer both encode that same single field, and equality compares only the
 * id. A static default instance holds id 0, and extension number 103 is declared alongside.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class UpgradeSettlerPotentialOfferState : pb::GeneratedMessageLite<UpgradeSettlerPotentialOfferState> {
    private UpgradeSettlerPotentialOfferState() { }
    
    public UpgradeSettlerPotentialOfferState(int _unitId) {
      unitId_ = _unitId;
    }
    public UpgradeSettlerPotentialOfferState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Reads tags until the stream ends; a zero tag is rejected because field number 0 is never
      // valid.
      while (input.ReadTag(out tag)) {
        if(tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        switch (tag) {
          default:
          // An end-group tag means this message was read as a group, so parsing stops here instead
          // of consuming the enclosing data.
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            input.CheckLastTagZero();
            return;
          }
          // Any field other than field 1 is handed to ParseUnknownField instead of failing the
          // parse.
          ParseUnknownField(input, extensionRegistry, tag);
          break;
          // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0 = 8.
          case 8: {
            input.ReadInt32(out unitId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    /// <summary>
    /// Reading OfferState's static Descriptor field runs that class's static initialization before
    /// this type is used.
    /// </summary>
    static UpgradeSettlerPotentialOfferState() {
      object.ReferenceEquals(global::Sh.ServerInteraction.Proto.OfferState.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new UpgradeSettlerPotentialOfferState(input, extensionRegistry);
    }
    
    /// <summary>
    /// Id 0 matches what parsing an empty stream yields, since unitId_ stays 0 when field 1 is
    /// absent.
    /// </summary>
    private static readonly UpgradeSettlerPotentialOfferState defaultInstance = new UpgradeSettlerPotentialOfferState(0);
    
    public static UpgradeSettlerPotentialOfferState DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override UpgradeSettlerPotentialOfferState DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, unitId_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      // One tag byte plus a varint: unitId 5 gives 1 + 1 = 2 bytes, while a negative id is
      // sign-extended to a 10-byte varint, giving 11.
      size += pb::CodedOutputStream.ComputeInt32Size(1, unitId_);
      return size;
    }
    public const int ExtFieldNumber = 103;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.OfferState, global::Sh.ServerInteraction.UpgradeSettlerPotentialOfferState> Ext;
    public override int GetHashCode() {
      return 0;
    }
    
    public override bool Equals(object obj) {
      UpgradeSettlerPotentialOfferState other = obj as UpgradeSettlerPotentialOfferState;
      if (other == null) return false;
      if (unitId_ != other.unitId_) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
    }
  }
  
}
