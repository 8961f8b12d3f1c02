/*
 * Holds a tutorial step that waits for a dialog of kind PORTAL or TOURNEY to finish, carried as
 * protobuf-lite enum field 1 and attached to TutorialAction as extension 123. The field has no
 * presence flag. It starts as PORTAL, the stream constructor overwrites it only when tag 8 is
 * read, and WriteTo, CalcSerializedSize and PrintTo always include it.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialDialogWaitToFinish : pb::GeneratedMessageLite<TutorialDialogWaitToFinish> {
    private TutorialDialogWaitToFinish() { }
    private static readonly TutorialDialogWaitToFinish defaultInstance = new TutorialDialogWaitToFinish(global::Sh.Settings.TutorialDialogWaitToFinish.Types.DialogType.PORTAL);
    /// <summary>
    /// Reads the Tutorial descriptor so its class is initialized first; the comparison result is
    /// unused.
    /// </summary>
    static TutorialDialogWaitToFinish() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    
    public TutorialDialogWaitToFinish(global::Sh.Settings.TutorialDialogWaitToFinish.Types.DialogType _type) {
      this.type_ = _type;
    }
    
    /// <summary>
    /// Tag 8 is field 1 as a varint. All other nonzero tags are skipped, and a message without tag
    /// 8 keeps the PORTAL set by the field initializer.
    /// </summary>
    public TutorialDialogWaitToFinish(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          case 8: {
            input.ReadEnum(ref type_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      public enum DialogType {
        PORTAL = 1,
        TOURNEY = 2,
      }
    }
    
  public static TutorialDialogWaitToFinish DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TutorialDialogWaitToFinish DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    /// <summary>
    /// This initializer is what supplies PORTAL when the stream has no tag 8, since
    /// default(DialogType) is 0 and names no member.
    /// </summary>
    private readonly global::Sh.Settings.TutorialDialogWaitToFinish.Types.DialogType type_ = global::Sh.Settings.TutorialDialogWaitToFinish.Types.DialogType.PORTAL;
    public global::Sh.Settings.TutorialDialogWaitToFinish.Types.DialogType Type {
      get { return type_; }
    }
    
    public override bool Equals(object obj) {
      TutorialDialogWaitToFinish other = obj as TutorialDialogWaitToFinish;
      if (other == null) return false;
      // Only the dialog type is compared; there is no presence to check.
      if(type_ != other.type_) return false;
      return true;
    }
    
    /// <summary>
    /// The same constant for every instance, consistent with Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("type", true, type_, writer);
    }
    #region Lite runtime methods
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Written even when it is PORTAL, so the default message still serializes to 2 bytes: tag 8
      // and the varint 1.
      output.WriteEnum(1, (int) Type, Type);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// Either enum value fits in one varint byte, so the size is 2 for PORTAL and TOURNEY alike.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
      return size;
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialDialogWaitToFinish(input, extensionRegistry);
    }
    #endregion
    
    #region Extensions
    public const int ExtFieldNumber = 123;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialDialogWaitToFinish> Ext;
    #endregion
    
  }
  #endregion
  
}
