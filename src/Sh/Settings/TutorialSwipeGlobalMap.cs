/*
 * Holds a single horizontal position as a float and serves as extension 125 on TutorialAction,
 * converted to and from protocol buffer wire format. The float is field 1 with the fixed 32-bit
 * wire type and is always written, so every message takes exactly 5 bytes: one tag byte plus four
 * data bytes. Parsing hands unknown tags to ParseUnknownField. The static constructor reads
 * Proto.Tutorial.Descriptor so that class's initializer runs before this type is used.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialSwipeGlobalMap : pb::GeneratedMessageLite<TutorialSwipeGlobalMap> {
    private static readonly TutorialSwipeGlobalMap defaultInstance;
    /// <summary>
    /// The extension number on TutorialAction; it is expected to match the number Ext is built
    /// with.
    /// </summary>
    public const int ExtFieldNumber = 125;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialSwipeGlobalMap> Ext;
    private TutorialSwipeGlobalMap() {}
    public TutorialSwipeGlobalMap(float _horizontalPosition) {
      horizontalPosition_ = _horizontalPosition;
    }
    private readonly float horizontalPosition_;
    public TutorialSwipeGlobalMap(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // 13 is field 1 shifted left three bits plus wire type 5, the fixed 32-bit form used for
          // floats.
          case 13: {
            input.ReadFloat(out horizontalPosition_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static TutorialSwipeGlobalMap() { 
      // The default instance sits at position 0; a stream without field 1 also yields 0.
      defaultInstance = new TutorialSwipeGlobalMap(0F);
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new TutorialSwipeGlobalMap(input, extensionRegistry); }
    public static TutorialSwipeGlobalMap DefaultInstance { get { return defaultInstance; } }
    public override TutorialSwipeGlobalMap DefaultInstanceForType { get { return DefaultInstance; } }
    public float HorizontalPosition {
      get { return horizontalPosition_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteFloat(1, horizontalPosition_);
    }
    public override int SerializedSize { get { return CalcSerializedSize(); } }
    private int CalcSerializedSize() {
      int size = 0;
      // Always 5: one tag byte and four bytes of float.
      size += pb::CodedOutputStream.ComputeFloatSize(1, horizontalPosition_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      TutorialSwipeGlobalMap other = obj as TutorialSwipeGlobalMap;
      if (other == null) return false;
      // Plain float comparison, so 0 and -0 count as equal.
      if (horizontalPosition_ != other.horizontalPosition_) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("horizontalPosition", true, horizontalPosition_, writer);
    }
  }
  
}
