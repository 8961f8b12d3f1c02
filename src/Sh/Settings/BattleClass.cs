/*
 * Holds an immutable record of a battle class type, a description string and an icon string, and
 * converts it to and from the protocol buffer wire format. An instance comes either from the
 * public constructor or from the stream constructor, which reads tags until the input ends.
 * WriteTo and CalcSerializedSize then emit and measure fields 1 to 3 in that order, and Equals
 * compares all three fields by value.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleClass : pb::GeneratedMessageLite<BattleClass> {
    /// <summary>
    /// One shared instance with UNKNOWN_BATTLE_CLASS_TYPE and both strings null, and both
    /// DefaultInstance and DefaultInstanceForType return it.
    /// </summary>
    private static readonly BattleClass defaultInstance = new BattleClass(global::Sh.Settings.BattleClassType.UNKNOWN_BATTLE_CLASS_TYPE, null, null);

    private readonly global::Sh.Settings.BattleClassType type_;
    private readonly string description_;
    private readonly string icon_;

    private BattleClass() { }
    public BattleClass(global::Sh.Settings.BattleClassType _type, string _description, string _icon) {
      type_ = _type;
      description_ = _description;
      icon_ = _icon;
    }

    public BattleClass(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
      : this() {
      uint tag;
      // Each tag is the field number shifted left three bits plus the wire type, so 8 is field 1
      // as a varint and 18 and 26 are fields 2 and 3 as length-delimited strings. A field seen
      // twice keeps the last value read, tag 0 throws, and an end-group tag returns before the
      // loop ends.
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
          input.ReadEnum(ref type_);
          break;
        }
        case 18: {
          input.ReadString(out description_);
          break;
        }
        case 26: {
          input.ReadString(out icon_);
          break;
        }
      }
      }
      input.CheckLastTagZero();
    }

    static BattleClass() {
      // Reading Proto.BattleSettings.Descriptor makes that class's static constructor run before
      // this type is used, and the comparison result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new BattleClass(input, extensionRegistry); }
    public static BattleClass DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleClass DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public global::Sh.Settings.BattleClassType Type {
      get { return type_; }
    }

    public string Description {
      get { return description_; }
    }

    public string Icon {
      get { return icon_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) type_, type_);
      output.WriteString(2, description_);
      output.WriteString(3, icon_);
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      size += pb::CodedOutputStream.ComputeStringSize(2, description_);
      size += pb::CodedOutputStream.ComputeStringSize(3, icon_);
      return size;
    }
    /// <summary>
    /// Every instance gives the same value, which stays consistent with the field-wise Equals
    /// below.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      BattleClass other = obj as BattleClass;
      if (other == null) {
        return false;
      }
      if (type_ != other.type_) return false;
      // The string != operator compares contents ordinally, so two null descriptions count as
      // equal.
      if (description_ != other.description_) return false;
      if (icon_ != other.icon_) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("description", true, description_, writer);
      PrintField("icon", true, icon_, writer);
    }
  }

  #endregion
  
}
