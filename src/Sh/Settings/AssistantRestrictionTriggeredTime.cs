/*
 * Carries the details for a triggered-time restriction: a comparison type in field 1 and a number
 * of seconds in field 2. It attaches to AssistantRestriction as extension 101 through the static
 * Ext. Parsing, size calculation and writing use the same two fields in the same order, and both
 * are written on every call with no has flags. A parsed message that lacked a field therefore
 * looks the same as one that set it to its default. Ext is assigned by TutorialAssistant's static
 * constructor, which this class's own static constructor triggers.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AssistantRestrictionTriggeredTime : pb::GeneratedMessageLite<AssistantRestrictionTriggeredTime> {
    private static readonly AssistantRestrictionTriggeredTime defaultInstance;
    /// <summary>
    /// Must match the number 101 given when TutorialAssistant builds Ext.
    /// </summary>
    public const int ExtFieldNumber = 101;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.AssistantRestriction, global::Sh.Settings.AssistantRestrictionTriggeredTime> Ext;
    private AssistantRestrictionTriggeredTime() {}
    public AssistantRestrictionTriggeredTime(global::Sh.Settings.AssistantCompareType _compareType, int _seconds) {
      compareType_ = _compareType;
      seconds_ = _seconds;
    }
    /// <summary>
    /// A parsed message reports COMPARE_MORE when field 1 is absent.
    /// </summary>
    private readonly global::Sh.Settings.AssistantCompareType compareType_ = global::Sh.Settings.AssistantCompareType.COMPARE_MORE;
    private readonly int seconds_;
    public AssistantRestrictionTriggeredTime(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        // Tag 8 is field 1 as a varint and 16 is field 2 as a varint; other tags go to
        // ParseUnknownField.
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
            input.ReadEnum(ref compareType_);
            break;
          }
          case 16: {
            input.ReadInt32(out seconds_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static AssistantRestrictionTriggeredTime() { 
      defaultInstance = new AssistantRestrictionTriggeredTime(global::Sh.Settings.AssistantCompareType.COMPARE_MORE, 0);
      // Touching TutorialAssistant.Descriptor runs that class's static constructor, which is where
      // Ext gets assigned.
      object.ReferenceEquals(global::Sh.Settings.Proto.TutorialAssistant.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new AssistantRestrictionTriggeredTime(input, extensionRegistry); }
    public static AssistantRestrictionTriggeredTime DefaultInstance { get { return defaultInstance; } }
    public override AssistantRestrictionTriggeredTime DefaultInstanceForType { get { return DefaultInstance; } }
    public global::Sh.Settings.AssistantCompareType CompareType {
      get { return compareType_; }
    }
    public int Seconds {
      get { return seconds_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) compareType_, compareType_);
      output.WriteInt32(2, seconds_);
    }
    public override int SerializedSize { get { return CalcSerializedSize(); } }
    /// <summary>
    /// Example: an enum value under 128 takes 1 tag byte plus 1 value byte, and 300 seconds takes 1
    /// plus 2 varint bytes, for 5 bytes in all. A negative seconds value is encoded as a 10-byte
    /// varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) CompareType);
      size += pb::CodedOutputStream.ComputeInt32Size(2, seconds_);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      AssistantRestrictionTriggeredTime other = obj as AssistantRestrictionTriggeredTime;
      if (other == null) return false;
      if (compareType_ != other.compareType_) return false;
      if (seconds_ != other.seconds_) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("compareType", true, compareType_, writer);
      PrintField("seconds", true, seconds_, writer);
    }
  }
  
}
