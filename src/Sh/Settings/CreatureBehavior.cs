/*
 * Describes a creature by a behavior Type plus an optional start X, an optional start Y and an
 * optional CanMove flag, and converts them to and from the protocol buffer wire format as fields 1
 * to 4. The Type is always stored and always written. The three optional fields each carry a
 * presence flag that the constructors set and that WriteTo, the size calculation, Equals and
 * PrintTo all consult. Parsing keeps the last value seen for each field and skips unknown tags.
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
  public sealed class CreatureBehavior : pb::GeneratedMessageLite<CreatureBehavior> {
    private CreatureBehavior() { }
    
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// These numeric values are what goes on the wire in field 1, so renumbering them changes how
      /// stored data parses.
      /// </summary>
      public enum Type {
        SIMPLE = 0,
        BOSS = 1,
        SNAIL = 2,
      }
      
    }
    #endregion

    /// <summary>
    /// The nullable parameters receive 0, 0 and false rather than null. The default instance
    /// therefore reports all three optional fields as present and serializes to 8 bytes, 2 per
    /// field.
    /// </summary>
    private static readonly CreatureBehavior defaultInstance = new CreatureBehavior(Types.Type.SIMPLE, 0, 0, false);

    static CreatureBehavior() {
      // Forces BattleSettings's static constructor to run before this type is used; the comparison
      // result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new CreatureBehavior(input, extensionRegistry); }
    public static CreatureBehavior DefaultInstance { get { return defaultInstance; } }
    public override CreatureBehavior DefaultInstanceForType { get { return DefaultInstance; } }

    private readonly Types.Type type_;
    private readonly bool hasStartPosX;
    private readonly int startPosX_;
    private readonly bool hasStartPosY;
    private readonly int startPosY_;
    private readonly bool hasCanMove;
    private readonly bool canMove_;

    /// <summary>
    /// Each null argument leaves its value at the type default and its flag false; _type has no
    /// flag and is always stored.
    /// </summary>
    public CreatureBehavior(Types.Type _type, int? _startPosX, int? _startPosY, bool? _canMove) {
      type_ = _type;
      if (_startPosX != null) {
        startPosX_ = _startPosX.Value;
        hasStartPosX = true;
      }
      if (_startPosY != null) {
        startPosY_ = _startPosY.Value;
        hasStartPosY = true;
      }
      if (_canMove != null) {
        canMove_ = _canMove.Value;
        hasCanMove = true;
      }
    }
    public CreatureBehavior(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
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
          // Tags 8, 16, 24 and 32 are fields 1 to 4, each with varint wire type (field << 3 | 0).
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
          case 16: {
            // The flag takes ReadInt32's return value, and a field seen twice keeps the later
            // value.
            hasStartPosX = input.ReadInt32(out startPosX_);
            break;
          }
          case 24: {
            hasStartPosY = input.ReadInt32(out startPosY_);
            break;
          }
          case 32: {
            hasCanMove = input.ReadBool(out canMove_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    public Types.Type Type {
      get { return type_; }
    }

    public bool HasStartPosX {
      get { return hasStartPosX; }
    }
    public int StartPosX {
      get { return startPosX_; }
    }

    public bool HasStartPosY {
      get { return hasStartPosY; }
    }
    public int StartPosY {
      get { return startPosY_; }
    }

    public bool HasCanMove {
      get { return hasCanMove; }
    }
    public bool CanMove {
      get { return canMove_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      // Field 1 is written even when it holds SIMPLE (0).
      output.WriteEnum(1, (int) type_, type_);
      if (hasStartPosX) {
        output.WriteInt32(2, startPosX_);
      }
      if (hasStartPosY) {
        output.WriteInt32(3, startPosY_);
      }
      if (hasCanMove) {
        output.WriteBool(4, canMove_);
      }
    }
    
    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }
    private int CalcSerializedSize() {
      int size = 0;
      // For example, type BOSS with only StartPosX = 300 set costs 2 bytes for field 1 plus 3 for
      // field 2 (one tag byte and two varint bytes), 5 in total.
      size += pb::CodedOutputStream.ComputeEnumSize(1,(int) Type);
      if (hasStartPosX) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, startPosX_);
      }
      if (hasStartPosY) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, startPosY_);
      }
      if (hasCanMove) {
        size += pb::CodedOutputStream.ComputeBoolSize(4, canMove_);
      }
      return size;
    }
    
    public override int GetHashCode() {
      return 0;
    }

    public override bool Equals(object obj) {
      CreatureBehavior other = obj as CreatureBehavior;
      if (other == null) return false;
      if (type_ != other.type_) return false;
      // An optional field matches when both sides lack it, or when both have it with equal values;
      // stored values behind a false flag are ignored.
      if (hasStartPosX != other.hasStartPosX || (hasStartPosX && !startPosX_.Equals(other.startPosX_))) return false;
      if (hasStartPosY != other.hasStartPosY || (hasStartPosY && !startPosY_.Equals(other.startPosY_))) return false;
      if (hasCanMove != other.hasCanMove || (hasCanMove && !canMove_.Equals(other.canMove_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
      PrintField("startPosX", hasStartPosX, startPosX_, writer);
      PrintField("startPosY", hasStartPosY, startPosY_, writer);
      PrintField("canMove", hasCanMove, canMove_, writer);
    }
  }
  
  #endregion
  
}

#endregion Designer generated code
