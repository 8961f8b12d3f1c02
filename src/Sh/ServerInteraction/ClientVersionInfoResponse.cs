/*
 * Holds a server response with an optional ClientVersionInfo message in field 1 and an optional
 * reload flag in field 2, and converts it to and from the protocol buffer wire format. It is tied
 * to BaseResponse as extension field 117 through Cmd. The reload flag has its own has-flag, so an
 * absent value differs from a stored false, while the info message counts as absent when it is
 * null. Parsing, sizing and writing follow the same tag-by-tag pattern.
 */
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class ClientVersionInfoResponse : global::Google.ProtocolBuffers.GeneratedMessageLite<ClientVersionInfoResponse> {
    /// <summary>
    /// Passing null, not false, leaves ReloadImmediately absent in the default.
    /// </summary>
    private static readonly ClientVersionInfoResponse defaultInstance = new ClientVersionInfoResponse((global::Sh.ServerInteraction.ClientVersionInfo) null, (global::System.Nullable<bool>) null);
    public const int CmdFieldNumber = 117;
    public static global::Google.ProtocolBuffers.GeneratedExtensionLite<global::Sh.ServerInteraction.BaseResponse, global::Sh.ServerInteraction.ClientVersionInfoResponse> Cmd;
    private readonly global::Sh.ServerInteraction.ClientVersionInfo info_;
    private readonly bool hasReloadImmediately;
    private readonly bool reloadImmediately_;
    /// <summary>
    /// Leaves info_ null and both reload fields false.
    /// </summary>
    private ClientVersionInfoResponse() { }

    public ClientVersionInfoResponse(global::Sh.ServerInteraction.ClientVersionInfo _info, global::System.Nullable<bool> _reloadImmediately) {
      info_ = _info;
      // Only a non-null argument marks the flag present, so passing false still writes field 2.
      if (_reloadImmediately != null) {this.reloadImmediately_ = _reloadImmediately.Value; this.hasReloadImmediately = true;}
    }

    public ClientVersionInfoResponse(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      uint tag;
      while (input.ReadTag(out tag)) {
        switch (tag) {
          case 0: {
            // Tag 0 stands for the invalid field number 0, so parsing stops with an exception.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              input.CheckLastTagZero();
              return;
            }

            if (ParseUnknownField(input, extensionRegistry, tag)) {
              break;
            }
            break;
          }
          // Tag 10 is field 1, length-delimited; tag 16 below is field 2 as a varint.
          case 10: {
            info_ = input.ReadMessage<global::Sh.ServerInteraction.ClientVersionInfo>(global::Sh.ServerInteraction.ClientVersionInfo.DefaultInstance, extensionRegistry);
            break;
          }
          case 16: {
            // The value arrives through the out parameter, and ReadBool's return value becomes the
            // has-flag.
            hasReloadImmediately = input.ReadBool(out reloadImmediately_);
            break;
          }
        }
      }

      // No fallback follows the loop, so info_ stays null when field 1 never arrived.
      input.CheckLastTagZero();
    }

    static ClientVersionInfoResponse() {
      object.ReferenceEquals(global::Sh.ServerInteraction.SystemResponses.Descriptor, null);
    }

    public override pb::IMessageLite Create(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return new ClientVersionInfoResponse(input, extensionRegistry);
    }

    public static ClientVersionInfoResponse DefaultInstance {
      get { return defaultInstance; }
    }

    public override ClientVersionInfoResponse DefaultInstanceForType {
      get { return DefaultInstance; }
    }

    public global::Sh.ServerInteraction.ClientVersionInfo Info {
      get { return info_; }
    }

    public bool HasReloadImmediately {
      get { return hasReloadImmediately; }
    }
    /// <summary>
    /// Reads false when absent, so check HasReloadImmediately to tell an absent flag from a stored
    /// false.
    /// </summary>
    public bool ReloadImmediately {
      get { return reloadImmediately_; }
    }

    public override void WriteTo(pb::ICodedOutputStream output) {
      CalcSerializedSize();
      if (info_ != null) { output.WriteMessage(1, info_); }
      if (hasReloadImmediately) { output.WriteBool(2, reloadImmediately_); }
    }

    public override int SerializedSize {
      get { return CalcSerializedSize(); }
    }

    private int CalcSerializedSize() {
      int size = 0;
      // An info message of 10 bytes costs 1 tag byte + 1 length byte + 10 = 12, and the flag adds
      // 2 more, giving 14 in all.
      if (info_ != null) { size += pb::CodedOutputStream.ComputeMessageSize(1, info_); }
      if (hasReloadImmediately) { size += pb::CodedOutputStream.ComputeBoolSize(2, reloadImmediately_); }

      return size;
    }

    public override int GetHashCode() {
      int hash = 0;

      return hash;
    }

    public override bool Equals(object obj) {
      ClientVersionInfoResponse other = obj as ClientVersionInfoResponse;
      if (other == null) { return false; }

      // Two nulls match by reference. A null here against a non-null other fails, and otherwise
      // ClientVersionInfo.Equals decides.
      if (info_ != other.info_ && (info_ == null || !info_.Equals(other.info_))) return false;
      // The has-flags must agree, and the values matter only when both are present.
      if (hasReloadImmediately != other.hasReloadImmediately || (hasReloadImmediately && !reloadImmediately_.Equals(other.reloadImmediately_))) return false;

      return true;
    }

    public override void PrintTo(global::System.Text.StringBuilder writer) {
          // info is always printed as present, even when info_ is null.
          PrintField("info", true, info_, writer);
          PrintField("reloadImmediately", hasReloadImmediately, reloadImmediately_, writer);
    }
  }
}
