/*
 * Holds a single float multiplier and converts it to and from the protocol buffer wire format as
 * field 1. The stream constructor reads that field when present and otherwise keeps the initial
 * value of 1. WriteTo and SerializedSize always emit the field, since there is no presence flag,
 * and Equals compares only the float.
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
  public sealed class MaxHealthMultiplierModifier : pb::GeneratedMessageLite<MaxHealthMultiplierModifier> {
    private MaxHealthMultiplierModifier() { }
    /// <summary>
    /// Default instance with a multiplier of 1.
    /// </summary>
    private static readonly MaxHealthMultiplierModifier defaultInstance = new MaxHealthMultiplierModifier(1F);
    public const int ExtFieldNumber = 104;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.BattleModifier,global::Sh.Settings.MaxHealthMultiplierModifier> Ext;

    static MaxHealthMultiplierModifier() {
      // Touching BattleModifiers.Descriptor runs that class's static initializer before this
      // type's members are used.
      object.ReferenceEquals(global::Sh.Settings.BattleModifiers.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new MaxHealthMultiplierModifier(input, extensionRegistry); }
    public static MaxHealthMultiplierModifier DefaultInstance { get { return defaultInstance; } }
    public override MaxHealthMultiplierModifier DefaultInstanceForType { get { return DefaultInstance; } }

    /// <summary>
    /// The initial 1 is what a parsed message keeps when field 1 never appears.
    /// </summary>
    private readonly float value_ = 1F;

    public MaxHealthMultiplierModifier(float _value) {
      value_ = _value;
    }
    public MaxHealthMultiplierModifier(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      // Reads until end of input; tag 0 throws, an end-group tag returns early, and other tags are
      // skipped as unknown.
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
          // Tag 13 is field 1 with 32-bit wire type (1 << 3 | 5). Field 1 arriving with any other
          // wire type falls to the default branch and is skipped as unknown.
          case 13: {
            input.ReadFloat(out value_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    public float Value {
      get { return value_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, value_);
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // Always 5 bytes: one tag byte plus a fixed four-byte float.
      size += pb::CodedOutputStream.ComputeFloatSize(1, value_);
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      MaxHealthMultiplierModifier other = obj as MaxHealthMultiplierModifier;
      if (other == null) return false;
      if (value_ != other.value_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("value", true, value_, writer);
    }
  }  
  #endregion
  
}

#endregion Designer generated code
