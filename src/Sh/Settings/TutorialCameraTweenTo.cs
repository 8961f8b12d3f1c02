/*
 * Holds an immutable camera-tween tutorial step with five optional fields (room id, unit id, a
 * Pair coordinate, a float scale and an alwaysShow flag) that travel as protobuf-lite fields 1 to
 * 5. Instances come from either of two constructors. The nullable-argument constructor leaves a
 * field unset when its argument is null. The stream constructor sets a field only when its tag is
 * read. Presence is kept in the has flags for the scalars and by a non-null reference for the
 * coordinate, and Equals, PrintTo, WriteTo and CalcSerializedSize all check that same presence, so
 * an unset field is skipped everywhere.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialCameraTweenTo : pb::GeneratedMessageLite<TutorialCameraTweenTo> {
    /// <summary>
    /// The default instance has no field set, because every argument passed to it is null.
    /// Passing 0 and false instead would still
    /// set hasRoomId, hasUnitId, hasScale and hasAlwaysShow.
    /// </summary>
    private static readonly TutorialCameraTweenTo defaultInstance = new TutorialCameraTweenTo(null, null, null, null, null);
    /// <summary>
    /// Reads the Tutorial descriptor so that its class is initialized before this message is used;
    /// the result of the comparison is discarded.
    /// </summary>
    static TutorialCameraTweenTo() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    
    /// <summary>
    /// Each non-null scalar argument sets both its value and its has flag; a null leaves the value
    /// at its zero default and the flag false. The coordinate needs no flag because a null
    /// reference already means absent.
    /// </summary>
    public TutorialCameraTweenTo(global::System.Nullable<int> _roomId, global::System.Nullable<int> _unitId, global::Sh.Settings.Pair _coordinate, global::System.Nullable<float> _scale, global::System.Nullable<bool> _alwaysShow) {
      if (_roomId != null) { roomId_ = _roomId.Value; hasRoomId = true;}
      if (_unitId != null) { unitId_ = _unitId.Value; hasUnitId = true;}
      this.coordinate_ = _coordinate;
      if (_scale != null) { scale_ = _scale.Value; hasScale = true;}
      if (_alwaysShow != null) { alwaysShow_ = _alwaysShow.Value; hasAlwaysShow = true;}
    }
    
    /// <summary>
    /// Reads tags until the stream ends. A tag packs field number and wire type as number*8+type,
    /// so 8, 16 and 40 are varint fields 1, 2 and 5, 26 is length-delimited field 3, and 37 is
    /// fixed 32-bit field 4 (4*8+5). A field that appears twice keeps the later value, coordinate
    /// included.
    /// </summary>
    public TutorialCameraTweenTo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
      switch(tag) {
          // A zero tag is never valid on the wire and aborts parsing.
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default: {
            // An end-group tag ends this message early when it is embedded as a group; any other
            // unrecognized tag is skipped by ParseUnknownField, not stored.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            // The has flag takes the result of the read, so it becomes true only when a value was
            // actually read.
            hasRoomId = input.ReadInt32(out roomId_);
            break;
          }
          case 16: {
            hasUnitId = input.ReadInt32(out unitId_);
            break;
          }
          case 26: {
            coordinate_ = input.ReadMessage<global::Sh.Settings.Pair>(global::Sh.Settings.Pair.DefaultInstance, extensionRegistry);
            break;
          }
          case 37: {
            hasScale = input.ReadFloat(out scale_);
            break;
          }
          case 40: {
            hasAlwaysShow = input.ReadBool(out alwaysShow_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
  public static TutorialCameraTweenTo DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TutorialCameraTweenTo DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// Field number under which this message extends TutorialAction; Ext is the typed handle for
    /// that extension.
    /// </summary>
    public const int ExtFieldNumber = 117;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialCameraTweenTo> Ext;
    
    private readonly bool hasRoomId;
    private readonly int roomId_;
    public bool HasRoomId {
      get { return hasRoomId; }
    }
    public int RoomId {
      get { return roomId_; }
    }
    
    private readonly bool hasUnitId;
    private readonly int unitId_;
    public bool HasUnitId {
      get { return hasUnitId; }
    }
    public int UnitId {
      get { return unitId_; }
    }
    
    private readonly global::Sh.Settings.Pair coordinate_;
    public bool HasCoordinate {
      get { return coordinate_ != null; }
    }
    public global::Sh.Settings.Pair Coordinate {
      get { return coordinate_; }
    }
    
    private readonly bool hasScale;
    private readonly float scale_;
    public bool HasScale {
      get { return hasScale; }
    }
    public float Scale {
      get { return scale_; }
    }
    
    private readonly bool hasAlwaysShow;
    private readonly bool alwaysShow_;
    public bool HasAlwaysShow {
      get { return hasAlwaysShow; }
    }
    public bool AlwaysShow {
      get { return alwaysShow_; }
    }
    
    public override bool Equals(object obj) {
      TutorialCameraTweenTo other = obj as TutorialCameraTweenTo;
      if (other == null) return false;
      // Values of unset fields are ignored, so two instances that both lack roomId are equal
      // whatever roomId_ holds.
      if(hasRoomId != other.hasRoomId || (hasRoomId && !roomId_.Equals(other.roomId_))) return false;
      if(hasUnitId != other.hasUnitId || (hasUnitId && !unitId_.Equals(other.unitId_))) return false;
      if(coordinate_ == null && other.coordinate_ != null || coordinate_ != null && !coordinate_.Equals(other.coordinate_)) return false;
      // float.Equals, unlike ==, treats NaN as equal to NaN, so two NaN scales compare equal.
      if(hasScale != other.hasScale || (hasScale && !scale_.Equals(other.scale_))) return false;
      if(hasAlwaysShow != other.hasAlwaysShow || (hasAlwaysShow && !alwaysShow_.Equals(other.alwaysShow_))) return false;
      return true;
    }
    
    /// <summary>
    /// Returns one constant for every instance, which stays consistent with Equals however the
    /// fields differ.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("roomId", hasRoomId, roomId_, writer);
      PrintField("unitId", hasUnitId, unitId_, writer);
      PrintField("coordinate", coordinate_ != null, coordinate_, writer);
      PrintField("scale", hasScale, scale_, writer);
      PrintField("alwaysShow", hasAlwaysShow, alwaysShow_, writer);
    }
    #region Lite runtime methods
    /// <summary>
    /// Writes the set fields in ascending field-number order, the same order in which
    /// CalcSerializedSize counts them.
    /// </summary>
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if (hasRoomId) {
        output.WriteInt32(1, RoomId);
      }
      if (hasUnitId) {
        output.WriteInt32(2, UnitId);
      }
      if(coordinate_ != null) {
        output.WriteMessage(3, Coordinate);
      }
      if (hasScale) {
        output.WriteFloat(4, Scale);
      }
      if (hasAlwaysShow) {
        output.WriteBool(5, AlwaysShow);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Adds one tag byte plus the encoded value for each set field. Example: with only roomId = 5
    /// set, the total is 2 bytes (tag 8, varint 5). A negative roomId needs a 10-byte varint, so
    /// 11. Scale adds 5 (tag plus 4 fixed bytes) and alwaysShow adds 2. The total is recomputed on
    /// every read of SerializedSize.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if (hasRoomId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RoomId);
      }
      if (hasUnitId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, UnitId);
      }
      if(coordinate_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, Coordinate);
      }
      if (hasScale) {
        size += pb::CodedOutputStream.ComputeFloatSize(4, Scale);
      }
      if (hasAlwaysShow) {
        size += pb::CodedOutputStream.ComputeBoolSize(5, AlwaysShow);
      }
      return size;
    }
    /// <summary>
    /// Lets an existing instance, such as DefaultInstance, produce a parsed message of this type
    /// from a stream.
    /// </summary>
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialCameraTweenTo(input, extensionRegistry);
    }
    #endregion
    
  }
  #endregion
  
}
