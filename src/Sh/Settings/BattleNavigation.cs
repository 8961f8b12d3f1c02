/*
 * Pairs a zone id in field 1 with an optional nested TutorialGoToAvailableBattle in field 2,
 * converted to and from protocol buffer wire format. A null navigation means the field is absent.
 * The parser leaves it null when field 2 never appears, and WriteTo, the size calculation and
 * Equals each check for null before using it. The zone id has no has flag and is always written,
 * even when 0.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleNavigation : pb::GeneratedMessageLite<BattleNavigation> {
    private static readonly BattleNavigation defaultInstance;
    private BattleNavigation() {}
    /// <summary>
    /// Null is accepted for the navigation and means the field is left out when written.
    /// </summary>
    public BattleNavigation(int _zoneId, global::Sh.Settings.TutorialGoToAvailableBattle _navigation) {
      zoneId_ = _zoneId;
      navigation_ = _navigation;
    }
    private readonly int zoneId_;
    private readonly global::Sh.Settings.TutorialGoToAvailableBattle navigation_;
    public BattleNavigation(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is field 1 as a varint; tag 18 is field 2 as a length-delimited nested message.
          case 8: {
            input.ReadInt32(out zoneId_);
            break;
          }
          case 18: {
            // If field 2 appears more than once, only the last message read is kept.
            navigation_ = input.ReadMessage<global::Sh.Settings.TutorialGoToAvailableBattle>(global::Sh.Settings.TutorialGoToAvailableBattle.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static BattleNavigation() { 
      // The default instance has zone 0 and no navigation.
      defaultInstance = new BattleNavigation(0, null);
      // Reading Proto.Tutorial.Descriptor forces that class's static initializer to run before
      // this type is used.
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new BattleNavigation(input, extensionRegistry); }
    public static BattleNavigation DefaultInstance { get { return defaultInstance; } }
    public override BattleNavigation DefaultInstanceForType { get { return DefaultInstance; } }
    public int ZoneId {
      get { return zoneId_; }
    }
    public global::Sh.Settings.TutorialGoToAvailableBattle Navigation {
      get { return navigation_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, zoneId_);
      if (navigation_ != null) {
        output.WriteMessage(2, navigation_);
      }
    }
    public override int SerializedSize { get { return CalcSerializedSize(); } }
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, zoneId_);
      if (navigation_ != null) {
        // Adds the tag, a length prefix and the nested message's own size.
        size += pb::CodedOutputStream.ComputeMessageSize(2, navigation_);
      }
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      BattleNavigation other = obj as BattleNavigation;
      if (other == null) return false;
      if (zoneId_ != other.zoneId_) return false;
      // Two null navigations are equal; a null one against a set one is not.
      if (navigation_ == null && other.navigation_ != null || navigation_ != null && !navigation_.Equals(other.navigation_)) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("zoneId", true, zoneId_, writer);
      PrintField("navigation", true, navigation_, writer);
    }
  }
  
}
