/*
 * Holds a tutorial step built from a TutorialSelectCustomRoom sub-message and an info text id
 * string, carried as protobuf-lite fields 1 and 3 and attached to TutorialAction as extension 118.
 * The room is optional: it counts as present only when non-null, and WriteTo and
 * CalcSerializedSize skip it when it is null. The string has no presence check and is written on
 * every call. Field number 2 is not used, so a tag for it is handled as unknown and skipped.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialDragQueuedUnit : pb::GeneratedMessageLite<TutorialDragQueuedUnit> {
    private TutorialDragQueuedUnit() { }
    /// <summary>
    /// The cast selects the room-and-string constructor; two bare nulls would also match the stream
    /// constructor and not compile.
    /// </summary>
    private static readonly TutorialDragQueuedUnit defaultInstance = new TutorialDragQueuedUnit((global::Sh.Settings.TutorialSelectCustomRoom) null, null);
    static TutorialDragQueuedUnit() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    
    public TutorialDragQueuedUnit(global::Sh.Settings.TutorialSelectCustomRoom _room, string _infoTextId) {
      this.room_ = _room;
      this.infoTextId_ = _infoTextId;
    }
    
    /// <summary>
    /// Tag 10 is field 1 and tag 26 is field 3, both length-delimited. A repeated room replaces the
    /// earlier one instead of merging into it, and a repeated string keeps the last value.
    /// </summary>
    public TutorialDragQueuedUnit(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
      switch(tag) {
          case 0:
            throw pb::InvalidProtocolBufferException.InvalidTag();
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 10: {
            room_ = input.ReadMessage<global::Sh.Settings.TutorialSelectCustomRoom>(global::Sh.Settings.TutorialSelectCustomRoom.DefaultInstance, extensionRegistry);
            break;
          }
          case 26: {
            input.ReadString(out infoTextId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
  public static TutorialDragQueuedUnit DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TutorialDragQueuedUnit DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int ExtFieldNumber = 118;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialDragQueuedUnit> Ext;
    
    private readonly global::Sh.Settings.TutorialSelectCustomRoom room_;
    public global::Sh.Settings.TutorialSelectCustomRoom Room {
      get { return room_; }
    }
    
    private readonly string infoTextId_;
    public string InfoTextId {
      get { return infoTextId_; }
    }
    
    public override bool Equals(object obj) {
      TutorialDragQueuedUnit other = obj as TutorialDragQueuedUnit;
      if (other == null) return false;
      // A null room equals only a null room; a non-null room defers to its own Equals.
      if(room_ == null && other.room_ != null || room_ != null && !room_.Equals(other.room_)) return false;
      // The string operator compares by value, and null equals only null.
      if(infoTextId_ != other.infoTextId_) return false;
      return true;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      // Both fields print with presence true, so a null room or text id still appears in the
      // output.
      PrintField("room", true, room_, writer);
      PrintField("infoTextId", true, infoTextId_, writer);
    }
    #region Lite runtime methods
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      if(room_ != null) {
        output.WriteMessage(1, Room);
      }
      // Written with no null check, in contrast to Room above.
      output.WriteString(3, InfoTextId);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Example: a null room and a 4-character ASCII id give 6 bytes, made up of tag 26, length 4
    /// and the 4 text bytes.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      if(room_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, Room);
      }
      size += pb::CodedOutputStream.ComputeStringSize(3, InfoTextId);
      return size;
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialDragQueuedUnit(input, extensionRegistry);
    }
    #endregion
    
  }
  #endregion
  
}
