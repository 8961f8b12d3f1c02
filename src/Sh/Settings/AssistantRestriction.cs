/*
 * Holds an immutable restriction record in protocol buffer wire format. It has an enum kind in
 * field 1, which is always written, an optional int assistant id in field 3, and extension fields
 * that carry kind-specific details. The stream constructor fills the readonly fields tag by tag,
 * and WriteTo and CalcSerializedSize walk the same fields in the same order. Equals and PrintTo
 * respect the has flag, so an unset id differs from an id of zero. Extension data such as number
 * 101 reaches ParseUnknownField together with the ExtensionRegistry given to the parser.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AssistantRestriction : pb::ExtendableMessageLite<AssistantRestriction> {
    private static readonly AssistantRestriction defaultInstance;
    private AssistantRestriction() {}
    /// <summary>
    /// Passing null for the id leaves HasAssistantId false; any value, including 0, sets it.
    /// </summary>
    public AssistantRestriction(global::Sh.Settings.AssistantRestriction.Types.Type _restrictionType, int? _assistantId) {
      restrictionType_ = _restrictionType;
      if (_assistantId != null) { assistantId_ = _assistantId.Value; hasAssistantId = true; }
    }
    private readonly bool hasAssistantId;
    private readonly int assistantId_;
    /// <summary>
    /// Reads until ReadTag reports no more input or an end-group tag is met. A tag is the field
    /// number shifted left three bits plus the wire type, so 8 is field 1 as a varint and 24 is
    /// field 3 as a varint.
    /// </summary>
    public AssistantRestriction(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch(tag) {
          // A zero tag is never valid on the wire, so parsing stops with an exception.
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }
            // Every other tag, including extension numbers such as 101, goes to ParseUnknownField
            // with the registry.
            ParseUnknownField(input, extensionRegistry, tag);
            break;
          }
          case 8: {
            input.ReadEnum(ref restrictionType_);
            break;
          }
          case 24: {
            // The read's return value becomes the has flag.
            hasAssistantId = input.ReadInt32(out assistantId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static AssistantRestriction() { 
      // The default instance passes 0 through the nullable id, so it reports HasAssistantId as
      // true.
      defaultInstance = new AssistantRestriction(global::Sh.Settings.AssistantRestriction.Types.Type.ASSISTANT_TRIGGERED_TIME, 0);
      // Reading the static Descriptor forces TutorialAssistant's static constructor to run, which
      // assigns the Ext fields for this message's extensions.
      object.ReferenceEquals(global::Sh.Settings.Proto.TutorialAssistant.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new AssistantRestriction(input, extensionRegistry); }
    public static AssistantRestriction DefaultInstance { get { return defaultInstance; } }
    public override AssistantRestriction DefaultInstanceForType { get { return DefaultInstance; } }
    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      public enum Type {
        ASSISTANT_TRIGGERED_TIME = 1,
        ASSISTANT_SHOWN_TIME = 2,
        ASSISTANT_SHOWN_COUNT = 3,
      }
      
    }
    #endregion
    
    /// <summary>
    /// A parsed message keeps this value when the stream has no field 1.
    /// </summary>
    private readonly global::Sh.Settings.AssistantRestriction.Types.Type restrictionType_ = global::Sh.Settings.AssistantRestriction.Types.Type.ASSISTANT_TRIGGERED_TIME;
    public global::Sh.Settings.AssistantRestriction.Types.Type RestrictionType {
      get { return restrictionType_; }
    }
    public bool HasAssistantId {
      get { return hasAssistantId; }
    }
    public int AssistantId {
      get { return assistantId_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      pb::ExtendableMessageLite<global::Sh.Settings.AssistantRestriction>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
      output.WriteEnum(1, (int) restrictionType_, restrictionType_);
      if (hasAssistantId) {
        output.WriteInt32(3, assistantId_);
      }
      // 536870912 is one above the largest allowed field number, so every extension is written,
      // after the regular fields.
      extensionWriter.WriteUntil(536870912, output);
    }
    public override int SerializedSize { get { return CalcSerializedSize(); } }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) RestrictionType);
      if (hasAssistantId) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, assistantId_);
      }
      size += ExtensionsSerializedSize;
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      AssistantRestriction other = obj as AssistantRestriction;
      if (other == null) return false;
      if (restrictionType_ != other.restrictionType_) return false;
      // An unset id equals only another unset id; the values are compared only when both are set.
      if (hasAssistantId != other.hasAssistantId || hasAssistantId && !assistantId_.Equals(other.assistantId_)) return false;
      // The base comparison covers extension values.
      if (!base.Equals(other)) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("restrictionType", true, restrictionType_, writer);
      PrintField("assistantId", hasAssistantId, assistantId_, writer);
      base.PrintTo(writer);
    }
  }
  
}
