/*
 * Holds one gemstone slot as an immutable protocol-buffer lite message: an int slot id (field 1)
 * and an optional GemstoneEntry message (field 2); EquipmentEntry carries a list of these under
 * its field 7. An instance is built from values or by the tag-dispatch stream constructor.
 * WriteTo, CalcSerializedSize and Equals all treat a null gemstone as absent.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using sco = global::System.Collections.ObjectModel;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class EquipmentGemstoneSlot : pb::GeneratedMessageLite<EquipmentGemstoneSlot> {

    /// <summary>
    /// Default instance with slot id 0 and no gemstone; its serialized size is 2 bytes, tag 8 plus
    /// a one-byte 0.
    /// </summary>
    private static readonly EquipmentGemstoneSlot defaultInstance = new EquipmentGemstoneSlot(0, null);

    #region Constructors

    private EquipmentGemstoneSlot() { }

    public EquipmentGemstoneSlot(
      int _slotId,
      global::Sh.Settings.GemstoneEntry _gemstone
    ) {
      this.slotId_ = _slotId;
      this.gemstone_ = _gemstone;    }

    /// <summary>
    /// Tag 8 reads the slot id and tag 18 (field 2, length-delimited) reads the nested gemstone;
    /// without a tag 18, gemstone_ stays null.
    /// </summary>
    public EquipmentGemstoneSlot(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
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
            input.ReadInt32(out slotId_);
            break;
          }
          case 18: {
            gemstone_ = input.ReadMessage<global::Sh.Settings.GemstoneEntry>(global::Sh.Settings.GemstoneEntry.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      input.CheckLastTagZero();
      }
    static EquipmentGemstoneSlot() {
      object.ReferenceEquals(global::Sh.Settings.Item.Descriptor, null);
    }

    #endregion
    
    #region Fields
    private readonly int slotId_;
    private readonly global::Sh.Settings.GemstoneEntry gemstone_;
    #endregion
    
    #region Properties
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new global::Sh.Settings.EquipmentGemstoneSlot(input, extensionRegistry);
    }
    
    public static EquipmentGemstoneSlot DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override EquipmentGemstoneSlot DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public int SlotId {
      get { return slotId_; }
    }
    
    public global::Sh.Settings.GemstoneEntry Gemstone {
      get { return gemstone_; }
    }
    
    #endregion
    
    #region Methods

    /// <summary>
    /// Writes slotId even when 0, and the gemstone only when it is present.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, slotId_);
      if (gemstone_ != null) {
        output.WriteMessage(2, gemstone_);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }

    private int CalcSerializedSize() {
      int size = 0;
      
      size += pb::CodedOutputStream.ComputeInt32Size(1, slotId_);
      if (gemstone_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, gemstone_);
      }
      return size;
    }
    
    /// <summary>
    /// Constant hash for every slot, consistent with Equals because equal slots share it.
    /// </summary>
    public override int GetHashCode() {
        return 0;
    }

    public override bool Equals(object obj) {
      EquipmentGemstoneSlot other = obj as EquipmentGemstoneSlot;
      if (other == null) return false;
      if (slotId_ != other.slotId_) return false;
      // A null gemstone matches only a null one; a non-null gemstone defers to
      // GemstoneEntry.Equals with the other side's value, which may be null.
      if (gemstone_ == null && other.gemstone_ != null || gemstone_ != null && !gemstone_.Equals(other.gemstone_)) return false;
      return true;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("slotId", true, slotId_, writer);
      // gemstone is passed with a constant true flag, whether or not it is null.
      PrintField("gemstone", true, gemstone_, writer);
    }
    #endregion
    
  }
  
  #endregion
  
}

#endregion Designer generated code
