/*
 * A protocol-buffers lite message carried as extension 401 of BaseRequest, holding a single
 * readonly ClientBattleResult. It is built either from a result or by parsing a coded stream. It
 * writes the result back as field 1 only when it is present, and its size, equality and printing
 * all follow whether that field is set.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {

  /// <summary>
  /// The BATTLE_RESULT request: the result of a battle computed on the client (field 1).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class BattleResultRequest : pb::GeneratedMessageLite<BattleResultRequest> {
    private static readonly BattleResultRequest defaultInstance;
    public const int CmdFieldNumber = 401;
    public static pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.BattleResultRequest> Cmd;

    private readonly global::Sh.ServerInteraction.ClientBattleResult result_;

    private BattleResultRequest() { }

    public BattleResultRequest(global::Sh.ServerInteraction.ClientBattleResult _result) {
      result_ = _result;
    }

    /// <summary>
    /// Reads tags until the stream ends or an end-group tag is met, and passes unknown fields to
    /// ParseUnknownField. If field 1 appears more than once, the last message read replaces the
    /// earlier ones.
    /// </summary>
    public BattleResultRequest(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Tag 0 is never a valid field key, so parsing fails with an exception.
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
          // Tag 10 is field 1 with the length-delimited wire type (1 << 3 | 2), that is, the
          // embedded ClientBattleResult.
          case 10:
          {
            result_ = input.ReadMessage(global::Sh.ServerInteraction.ClientBattleResult.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      input.CheckLastTagZero();
    }

    static BattleResultRequest() {
      // The default instance has no result, so HasResult is false for it and it serializes to zero
      // bytes.
      defaultInstance = new BattleResultRequest((global::Sh.ServerInteraction.ClientBattleResult) null);
      // The comparison's value is unused; reading BattleRequests.Descriptor makes that class's
      // static initialization run.
      object.ReferenceEquals(global::Sh.ServerInteraction.BattleRequests.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new BattleResultRequest(input, extensionRegistry);
    }

    public static BattleResultRequest DefaultInstance {
      get { return defaultInstance; }
    }

    public override BattleResultRequest DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public bool HasResult {
      get { return result_ != null; }
    }
    public global::Sh.ServerInteraction.ClientBattleResult Result {
      get { return result_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (result_ != null) {
        output.WriteMessage(1, result_);
      }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      if (result_ != null) {
        size += pb::CodedOutputStream.ComputeMessageSize(1, result_);
      }
      return size;
    }

    public override int GetHashCode() {
      return 0;
    }

    /// <summary>
    /// Equality compares only the result through object.Equals, so two instances without a result
    /// are equal.
    /// </summary>
    public override bool Equals(object obj) {
      BattleResultRequest other = obj as BattleResultRequest;
      if (other == null) return false;
      if (!object.Equals(result_, other.result_)) return false;
      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
      PrintField("result", result_ != null, result_, writer);
    }
  }
}

#endregion Designer generated code
