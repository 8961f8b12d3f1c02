/*
 * Holds an immutable pair of a DamageType and a float multiplier and converts it to and from the
 * protocol buffer wire format as fields 1 and 2. Instances come either from the value constructor
 * or from the stream constructor, which reads field 1 as a varint enum and field 2 as a 32-bit
 * float. There is no presence tracking, so WriteTo and SerializedSize emit and measure both fields
 * every time, and a parsed message that lacked field 2 still writes a multiplier of 1. Equality
 * compares both fields, and GetHashCode returns a constant.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace Sh.Settings {
  
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DamageMultiplierModifier : pb::GeneratedMessageLite<DamageMultiplierModifier> {
    private DamageMultiplierModifier() { }
    /// <summary>
    /// Shared default instance with a multiplier of 1; its damage type is passed explicitly.
    /// </summary>
    private static readonly DamageMultiplierModifier defaultInstance = new DamageMultiplierModifier(global::Sh.Settings.DamageType.UNKNOWN_DAMAGE, 1F);
    public const int ExtFieldNumber = 102;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier,global::Sh.Settings.DamageMultiplierModifier> Ext;

    static DamageMultiplierModifier() {
      // Reading BattleModifiers.Descriptor forces that class's static initialization to run before
      // this type is used; the comparison result itself is discarded.
      object.ReferenceEquals(global::Sh.Settings.BattleModifiers.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new DamageMultiplierModifier(input, extensionRegistry); }
    public static DamageMultiplierModifier DefaultInstance { get { return defaultInstance; } }
    public override DamageMultiplierModifier DefaultInstanceForType { get { return DefaultInstance; } }

    private readonly global::Sh.Settings.DamageType damageType_;
    /// <summary>
    /// Starts at 1, so a stream without field 2 leaves the multiplier at 1 rather than 0.
    /// </summary>
    private readonly float value_ = 1F;

    public DamageMultiplierModifier(global::Sh.Settings.DamageType _damageType, float _value) {
      damageType_ = _damageType;
      value_ = _value;
    }
    public DamageMultiplierModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Loops until ReadTag reports end of input. Tag 0 is rejected, an end-group tag ends this
      // message early, and any other unrecognized tag is skipped through ParseUnknownField.
      while (input.ReadTag(out tag)) { 
        if (tag == 0) {
          throw pb::InvalidProtocolBufferException.InvalidTag();
        }
        switch(tag) {
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          // Tag 8 is field 1 with varint wire type (1 << 3 | 0).
          case 8: {
            input.ReadEnum(ref damageType_);
            break;
          }
          // Tag 21 is field 2 with 32-bit wire type (2 << 3 | 5). A repeated occurrence overwrites
          // the earlier value.
          case 21: {
            input.ReadFloat(out value_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    public global::Sh.Settings.DamageType DamageType {
      get { return damageType_; }
    }

    public float Value {
      get { return value_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) damageType_, damageType_);
      output.WriteFloat(2, value_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // Both fields are always counted; the float alone costs one tag byte plus four data bytes, 5
      // in total.
      size += pb::CodedOutputStream.ComputeEnumSize(1,(int) DamageType);
      size += pb::CodedOutputStream.ComputeFloatSize(2, value_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      DamageMultiplierModifier other = obj as DamageMultiplierModifier;
      if (other == null) return false;
      if (damageType_ != other.damageType_) return false;
      if (value_ != other.value_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("damageType", true, damageType_, writer);
      PrintField("value", true, value_, writer);
    }
  }  
  #endregion
  
}

#endregion Designer generated code
