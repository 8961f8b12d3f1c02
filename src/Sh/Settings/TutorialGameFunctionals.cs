/*
 * Defines two single-field tutorial steps, one naming a quest whose reward is claimed and one
 * naming a unit whose info is opened, attached to TutorialAction as extensions 120 and 121. Each
 * keeps one int32 as protobuf-lite field 1 with no presence flag. The value starts at 0, the
 * stream constructor overwrites it only when tag 8 appears, and WriteTo, CalcSerializedSize and
 * PrintTo always include it. The two classes share the same parse, compare and size logic and
 * differ only in their names and extension numbers.
 */
using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialClaimQuestReward : pb::GeneratedMessageLite<TutorialClaimQuestReward> {
    private TutorialClaimQuestReward() { }
    /// <summary>
    /// The default instance carries quest id 0, which is also what a parsed message without tag 8
    /// holds, so the two compare equal.
    /// </summary>
    private static readonly TutorialClaimQuestReward defaultInstance = new TutorialClaimQuestReward(0);
    /// <summary>
    /// Reads the Tutorial descriptor so its class is initialized before this type is used.
    /// </summary>
    static TutorialClaimQuestReward() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    
    public TutorialClaimQuestReward(int _questId) {
      this.questId_ = _questId;
    }
    
    /// <summary>
    /// Tag 8 is field 1 as a varint; when it repeats, the last value wins.
    /// </summary>
    public TutorialClaimQuestReward(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out questId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
  public static TutorialClaimQuestReward DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TutorialClaimQuestReward DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int ExtFieldNumber = 120;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialClaimQuestReward> Ext;
    
    private readonly int questId_;
    public int QuestId {
      get { return questId_; }
    }
    
    public override bool Equals(object obj) {
      TutorialClaimQuestReward other = obj as TutorialClaimQuestReward;
      if (other == null) return false;
      // Compares the id alone; an id of 0 set explicitly cannot be told apart from one never set.
      if(questId_ != other.questId_) return false;
      return true;
    }
    
    public override int GetHashCode() {
      return 0;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("questId", true, questId_, writer);
    }
    #region Lite runtime methods
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Written even when 0, because nothing records whether the id was set.
      output.WriteInt32(1, QuestId);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    /// <summary>
    /// One tag byte plus the varint. Ids from 0 to 127 take 2 bytes in total and 300 takes 3. Any
    /// negative id takes 11, because int32 negatives are sign-extended to a 10-byte varint.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, QuestId);
      return size;
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new TutorialClaimQuestReward(input, extensionRegistry);
    }
    #endregion
    
  }
  #endregion
  
  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialOpenUnitInfo : pb::GeneratedMessageLite<TutorialOpenUnitInfo> {
    private TutorialOpenUnitInfo() { }
    /// <summary>
    /// Unit id 0 is the default, the same value a message without tag 8 parses to.
    /// </summary>
    private static readonly TutorialOpenUnitInfo defaultInstance = new TutorialOpenUnitInfo(0);
    static TutorialOpenUnitInfo() {
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    
    public TutorialOpenUnitInfo(int _unitId) {
      this.unitId_ = _unitId;
    }
    
    /// <summary>
    /// Parses exactly like TutorialClaimQuestReward: tag 8 fills the id and other nonzero tags are
    /// skipped.
    /// </summary>
    public TutorialOpenUnitInfo(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
            input.ReadInt32(out unitId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    
  public static TutorialOpenUnitInfo DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override TutorialOpenUnitInfo DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    
    public const int ExtFieldNumber = 121;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialOpenUnitInfo> Ext;
    
    private readonly int unitId_;
    public int UnitId {
      get { return unitId_; }
    }
    
    public override bool Equals(object obj) {
      TutorialOpenUnitInfo other = obj as TutorialOpenUnitInfo;
      if (other == null) return false;
      if(unitId_ != other.unitId_) return false;
      return true;
    }
    
    /// <summary>
    /// The same constant for every instance, consistent with Equals.
    /// </summary>
    public override int GetHashCode() {
      return 0;
    }
    
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("unitId", true, unitId_, writer);
    }
    #region Lite runtime methods
    public override void WriteTo(pb::ICodedOutputStream output) {
      int size = SerializedSize;
      // Always written, so even the default instance serializes to 2 bytes.
      output.WriteInt32(1, UnitId);
    }
    
    public override int SerializedSize {
      get {
        return CalcSerializedSize();
      }
    }
    
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, UnitId);
      return size;
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      // Lets an existing instance, such as DefaultInstance, produce a parsed message from a
      // stream.
      return new TutorialOpenUnitInfo(input, extensionRegistry);
    }
    #endregion
    
  }
  #endregion
  
}
