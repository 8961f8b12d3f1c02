/*
 * Defines an immutable tutorial battle setting: an integer battle id plus an attacker and a
 * defender, each a nested TutorialBattleOpponent message that may be null. It is built from
 * constructor arguments or read from a protocol buffer stream tag by tag. Serialization and
 * equality both treat a null opponent as absent: it is not written, it adds no size, and two nulls
 * compare equal.
 */
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
namespace Sh.Settings {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TutorialBattle : pb::GeneratedMessageLite<TutorialBattle> {
    /// <summary>
    /// Both opponents are null here, so callers of Attacker and Defender must handle null.
    /// </summary>
    private static readonly TutorialBattle defaultInstance = new TutorialBattle(0, null, null);

    private readonly int battleId_;
    private readonly global::Sh.Settings.TutorialBattleOpponent attacker_;
    private readonly global::Sh.Settings.TutorialBattleOpponent defender_;

    private TutorialBattle() { }
    public TutorialBattle(int _battleId, global::Sh.Settings.TutorialBattleOpponent _attacker, global::Sh.Settings.TutorialBattleOpponent _defender) {
      battleId_ = _battleId;
      attacker_ = _attacker;
      defender_ = _defender;
    }

    public TutorialBattle(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry)
      : this() {
      uint tag;
      // Tag 8 is field 1 as a varint, and 18 and 26 are fields 2 and 3 as length-delimited nested
      // messages. Tag 0 throws, and an end-group tag returns early.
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
        case 8: {
          input.ReadInt32(out battleId_);
          break;
        }
        case 18: {
          // Each tag 18 reads a fresh opponent and overwrites the earlier one; the two are not
          // merged.
          attacker_ = input.ReadMessage(global::Sh.Settings.TutorialBattleOpponent.DefaultInstance, extensionRegistry);
          break;
        }
        case 26: {
          defender_ = input.ReadMessage(global::Sh.Settings.TutorialBattleOpponent.DefaultInstance, extensionRegistry);
          break;
        }
      }
      }
      input.CheckLastTagZero();
    }

    static TutorialBattle() {
      // Reading Proto.BattleSettings.Descriptor makes that class's static constructor run first,
      // and the result is discarded.
      object.ReferenceEquals(global::Sh.Settings.Proto.BattleSettings.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) { return new TutorialBattle(input, extensionRegistry); }
    public static TutorialBattle DefaultInstance {
      get { return defaultInstance; }
    }

    public override TutorialBattle DefaultInstanceForType {
      get { return DefaultInstance; }
    }
    public int BattleId {
      get { return battleId_; }
    }

    public global::Sh.Settings.TutorialBattleOpponent Attacker {
      get { return attacker_; }
    }

    public global::Sh.Settings.TutorialBattleOpponent Defender {
      get { return defender_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      output.WriteInt32(1, battleId_);
      // The battle id is always written, but an opponent is written only when it is set.
      if (attacker_ != null) {
        output.WriteMessage(2, attacker_);
      }
      if (defender_ != null) {
        output.WriteMessage(3, defender_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    /// <summary>
    /// For example, battleId_ 1 with no opponents gives 1 + 1 = 2 bytes, and each set opponent adds
    /// a tag byte, a length prefix and its body.
    /// </summary>
    private int CalcSerializedSize() {
      int size = 0;
      size += pb::CodedOutputStream.ComputeInt32Size(1, battleId_);
      if (attacker_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(2, attacker_);
      }
      if (defender_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(3, defender_);
      }
      return size;
    }
    public override int GetHashCode() {
      // Every instance gives the same value, which keeps it consistent with Equals.
      return 0;
    }

    public override bool Equals(object obj) {
      TutorialBattle other = obj as TutorialBattle;
      if (other == null) {
        return false;
      }
      if (battleId_ != other.battleId_) return false;
      // Two null attackers count as equal, and a null here against a set attacker on the other
      // side is unequal; otherwise TutorialBattleOpponent.Equals decides.
      if ((attacker_ == null && other.attacker_ != null) || (attacker_ != null && !attacker_.Equals(other.attacker_))) return false;
      if ((defender_ == null && other.defender_ != null) || (defender_ != null && !defender_.Equals(other.defender_))) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("battleId", true, battleId_, writer);
      PrintField("attacker", true, attacker_, writer);
      PrintField("defender", true, defender_, writer);
    }
  }

  #endregion
  
}

#endregion Designer generated code
