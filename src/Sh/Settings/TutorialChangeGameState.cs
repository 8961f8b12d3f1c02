/*
 * Holds one game-state id and serves as extension 124 on TutorialAction, read and written in
 * protocol buffer wire format. The single enum is field 1, tag 8, and is always written, so an
 * absent field and a field equal to the default look the same after a round trip. The static Ext
 * is declared here but never assigned in this class. The static constructor reads
 * Proto.Tutorial.Descriptor so that class's initializer runs first.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.Settings {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialChangeGameState : pb::GeneratedMessageLite<TutorialChangeGameState> {
    private static readonly TutorialChangeGameState defaultInstance;
    /// <summary>
    /// The extension number on TutorialAction; it has to agree with the number used to build Ext.
    /// </summary>
    public const int ExtFieldNumber = 124;
    public static pb::GeneratedExtensionLite<global::Sh.Settings.TutorialAction, global::Sh.Settings.TutorialChangeGameState> Ext;
    private TutorialChangeGameState() {}
    public TutorialChangeGameState(global::Sh.Settings.TutorialGameStateId _gameStateId) {
      gameStateId_ = _gameStateId;
    }
    /// <summary>
    /// Holds the enum's zero value when parsing finds no field 1.
    /// </summary>
    private readonly global::Sh.Settings.TutorialGameStateId gameStateId_;
    public TutorialChangeGameState(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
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
          // Tag 8 is field 1 encoded as a varint.
          case 8: {
            input.ReadEnum(ref gameStateId_);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }
    static TutorialChangeGameState() { 
      // The default instance is built with TUTORIAL_GAME_STATE_DEFAULT rather than from a parsed
      // stream.
      defaultInstance = new TutorialChangeGameState(global::Sh.Settings.TutorialGameStateId.TUTORIAL_GAME_STATE_DEFAULT);
      object.ReferenceEquals(global::Sh.Settings.Proto.Tutorial.Descriptor, null);
    }
    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new TutorialChangeGameState(input, extensionRegistry); }
    public static TutorialChangeGameState DefaultInstance { get { return defaultInstance; } }
    public override TutorialChangeGameState DefaultInstanceForType { get { return DefaultInstance; } }
    public global::Sh.Settings.TutorialGameStateId GameStateId {
      get { return gameStateId_; }
    }
    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteEnum(1, (int) gameStateId_, gameStateId_);
    }
    public override int SerializedSize { get { return CalcSerializedSize(); } }
    private int CalcSerializedSize() {
      int size = 0;
      // An enum value below 128 costs 2 bytes: one tag byte and one varint byte.
      size += pb::CodedOutputStream.ComputeEnumSize(1, (int) GameStateId);
      return size;
    }
    public override int GetHashCode() {
      return 0;
    }
    public override bool Equals(object obj) {
      TutorialChangeGameState other = obj as TutorialChangeGameState;
      if (other == null) return false;
      if (gameStateId_ != other.gameStateId_) return false;
      return true;
    }
    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("gameStateId", true, gameStateId_, writer);
    }
  }
  
}
