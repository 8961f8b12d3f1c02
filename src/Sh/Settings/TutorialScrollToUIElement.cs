/*
 * Holds a tutorial step that names a game object to scroll to, as a single string in protobuf-lite
 * field 1, attached to TutorialAction as extension 122. The string starts null and is set by the
 * stream constructor only when tag 10 appears. It is written, sized and printed on every call with
 * no presence check.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialScrollToUiElement : pb::GeneratedMessageLite<TutorialScrollToUiElement> {
    private TutorialScrollToUiElement() { }
    /// <summary>
    /// The cast makes explicit that the null goes to the string constructor.
    /// </summary>
    private static readonly TutorialScrollToUiElement defaultInstance = new TutorialScrollToUiElement((string) null);
    static TutorialScrollToUiElement() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    
    public TutorialScrollToUiElement(string _gameObjectName) {
      this.gameObjectName_ = _gameObjectName;
    }
    
    /// <summary>
    /// Tag 10 is field 1 with the length-delimited wire type. Other nonzero tags are skipped, and a
    /// repeated tag keeps the last string.
    /// </summary>
    public TutorialScrollToUiElement(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadString(out gameObjectName_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
  public static TutorialScrollToUiElement DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TutorialScrollToUiElement DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int ExtFieldNumber = 122;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialScrollToUiElement> Ext;
    
    private readonly string gameObjectName_;
    public string GameObjectName {
      get { return gameObjectName_; }
    }
    
    public override bool Equals(object obj) {
      TutorialScrollToUiElement other = obj as TutorialScrollToUiElement;
      if (other == null) return false;
      // The string operator compares by value; null equals only null.
      if(gameObjectName_ != other.gameObjectName_) return false;
      return true;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("gameObjectName", true, gameObjectName_, writer);
    }
    #region Lite runtime methods
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Written on every call with no null check.
      output.WriteString(1, GameObjectName);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Example: a 4-character ASCII name counts 6 bytes, made up of tag 10, length 4 and the 4 text
    /// bytes. Non-ASCII characters count by their UTF-8 length.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeStringSize(1, GameObjectName);
      return size;
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialScrollToUiElement(input, extensionRegistry);
    }
    #endregion
    
  }
  #endregion
  
}
