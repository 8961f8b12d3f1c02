/*
 * Holds a tutorial step that shows an arrow on a named location object, made of a name string, an
 * ArrowOrientation and an optional Vector3Float offset. These travel as protobuf-lite fields 1 to
 * 3, and the step is attached to TutorialAction as extension 119. Name and orientation have no
 * presence tracking and are always written, sized and printed. The offset counts as present only
 * when non-null, as HasOffset reports, and WriteTo, CalcSerializedSize and PrintTo all respect
 * that. The stream constructor starts from DOWN, a null name and a null offset, and overwrites
 * each only when its tag is read.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialShowArrowOnLocationObject : pb::GeneratedMessageLite<TutorialShowArrowOnLocationObject> {
    private TutorialShowArrowOnLocationObject() { }
    private static readonly TutorialShowArrowOnLocationObject defaultInstance = new TutorialShowArrowOnLocationObject(null, global::Sh.Settings.ArrowOrientation.DOWN, null);
    static TutorialShowArrowOnLocationObject() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    
    /// <summary>
    /// Stores all three values as given; passing a null offset leaves it absent.
    /// </summary>
    public TutorialShowArrowOnLocationObject(string _nameUI, global::Sh.Settings.ArrowOrientation _orientation, global::Sh.Settings.Vector3Float _offset) {
      this.nameUI_ = _nameUI;
      this.orientation_ = _orientation;
      this.offset_ = _offset;
    }
    
    /// <summary>
    /// Tags 10 and 26 are length-delimited fields 1 and 3, and tag 16 is varint field 2. A repeated
    /// offset replaces the earlier one instead of merging into it.
    /// </summary>
    public TutorialShowArrowOnLocationObject(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadString(out nameUI_);
            break;
          }
          case 16: {
            input.ReadEnum(ref orientation_);
            break;
          }
          case 26: {
            offset_ = input.ReadMessage<global::Sh.Settings.Vector3Float>(global::Sh.Settings.Vector3Float.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
  public static TutorialShowArrowOnLocationObject DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TutorialShowArrowOnLocationObject DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int ExtFieldNumber = 119;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialShowArrowOnLocationObject> Ext;
    
    private readonly string nameUI_;
    public string NameUI {
      get { return nameUI_; }
    }
    
    /// <summary>
    /// DOWN is what a parsed message without tag 16 keeps, matching the default instance.
    /// </summary>
    private readonly global::Sh.Settings.ArrowOrientation orientation_ = global::Sh.Settings.ArrowOrientation.DOWN;
    public global::Sh.Settings.ArrowOrientation Orientation {
      get { return orientation_; }
    }
    
    private readonly global::Sh.Settings.Vector3Float offset_;
    public bool HasOffset {
      get { return offset_ != null; }
    }
    public global::Sh.Settings.Vector3Float Offset {
      get { return offset_; }
    }
    
    public override bool Equals(object obj) {
      TutorialShowArrowOnLocationObject other = obj as TutorialShowArrowOnLocationObject;
      if (other == null) return false;
      if(nameUI_ != other.nameUI_) return false;
      if(orientation_ != other.orientation_) return false;
      // A null offset equals only a null offset; otherwise the offset's own Equals decides.
      if(offset_ == null && other.offset_ != null || offset_ != null && !offset_.Equals(other.offset_)) return false;
      return true;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("nameUI", true, nameUI_, writer);
      PrintField("orientation", true, orientation_, writer);
      // Unlike name and orientation, the offset prints only when it is present.
      PrintField("offset", offset_ != null, offset_, writer);
    }
    #region Lite runtime methods
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      output.WriteString(1, NameUI);
      // The orientation is sent as its integer value even when it is DOWN.
      output.WriteEnum(2, (int) Orientation, Orientation);
      if(offset_ != null) {
        output.WriteMessage(3, Offset);
      }
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Name and orientation always add to the size; the offset adds its tag, length prefix and body
    /// only when it is set.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeStringSize(1, NameUI);
      size += pb::CodedOutputStream.ComputeEnumSize(2, (int) Orientation);
      if(offset_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, Offset);
      }
      return size;
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialShowArrowOnLocationObject(input, extensionRegistry);
    }
    #endregion
    
  }
  #endregion
  
}
