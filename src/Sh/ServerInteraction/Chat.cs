/*
 * Builds the protocol buffer extension objects for the chat messages and puts them into a caller's
 * registry. The static constructor of Chat creates one GeneratedExtensionLite per extension and
 * stores each in a static field on the message class it belongs to. Message classes such as
 * ChatMsg read Chat.Descriptor in their own static constructors, which forces this constructor to
 * run before they are used. RegisterAllExtensions then adds the same sixteen objects to an
 * ExtensionRegistry. Parse calls hand that registry down to nested ChatMsgBody and ChatMsgAuthor
 * reads.
 */
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace Sh.ServerInteraction {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Chat {
    /// <summary>
    /// The static constructor only ever assigns null here. ChatMsg's static constructor reads this
    /// field only to force Chat's static constructor to run, so the value itself carries nothing.
    /// </summary>
    internal static readonly object Descriptor;
    /// <summary>
    /// Runs once, before the first access to any static member of Chat, so every extension field
    /// below is set before RegisterAllExtensions reads it. An extension is keyed by the type it
    /// extends plus a field number. Reusing 101 and 102 for ChatMsgAuthor and ChatStatus therefore
    /// does not clash with the ChatMsgBody extensions.
    /// </summary>
    static Chat() {
      Descriptor = null;
      // Extends BaseRequest under the number in SendChatMsgRequest.CmdFieldNumber.
      // SendChatMsgRequest's default instance serves as the payload prototype, and
      // FieldType.Message is the field kind.
      global::Sh.ServerInteraction.SendChatMsgRequest.Cmd = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.BaseRequest, global::Sh.ServerInteraction.SendChatMsgRequest>("Sh.ServerInteraction.SendChatMsgRequest.cmd", global::Sh.ServerInteraction.BaseRequest.DefaultInstance, null, global::Sh.ServerInteraction.SendChatMsgRequest.DefaultInstance, null, global::Sh.ServerInteraction.SendChatMsgRequest.CmdFieldNumber, global::Google.ProtocolBuffers.Descriptors.FieldType.Message);
      // Numbers 101 through 111 on ChatMsgBody go one to each body message type. Each is a
      // distinct field number, so one ChatMsgBody can hold several of them at once; nothing here
      // limits it to one.
      SimpleMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.SimpleMsgBody>(
          "Sh.ServerInteraction.SimpleMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.SimpleMsgBody.DefaultInstance,
          null,
          101,
          pbd::FieldType.Message);
      ReplayMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.ReplayMsgBody>(
          "Sh.ServerInteraction.ReplayMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.ReplayMsgBody.DefaultInstance,
          null,
          102,
          pbd::FieldType.Message);
      SystemMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.SystemMsgBody>(
          "Sh.ServerInteraction.SystemMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.SystemMsgBody.DefaultInstance,
          null,
          103,
          pbd::FieldType.Message);
      ReplaySysInfoMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.ReplaySysInfoMsgBody>(
          "Sh.ServerInteraction.ReplaySysInfoMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.ReplaySysInfoMsgBody.DefaultInstance,
          null,
          104,
          pbd::FieldType.Message);
      EquipmentMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.EquipmentMsgBody>(
          "Sh.ServerInteraction.EquipmentMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.EquipmentMsgBody.DefaultInstance,
          null,
          105,
          pbd::FieldType.Message);
      TourneyWinMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.TourneyWinMsgBody>(
          "Sh.ServerInteraction.TourneyWinMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.TourneyWinMsgBody.DefaultInstance,
          null,
          106,
          pbd::FieldType.Message);
      EquipmentViewMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.EquipmentViewMsgBody>(
          "Sh.ServerInteraction.EquipmentViewMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.EquipmentViewMsgBody.DefaultInstance,
          null,
          107,
          pbd::FieldType.Message);
      ResourceMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.ResourceMsgBody>(
          "Sh.ServerInteraction.ResourceMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.ResourceMsgBody.DefaultInstance,
          null,
          108,
          pbd::FieldType.Message);
      GemstoneMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.GemstoneMsgBody>(
          "Sh.ServerInteraction.GemstoneMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.GemstoneMsgBody.DefaultInstance,
          null,
          109,
          pbd::FieldType.Message);
      CraftPieceMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.CraftPieceMsgBody>(
          "Sh.ServerInteraction.CraftPieceMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.CraftPieceMsgBody.DefaultInstance,
          null,
          110,
          pbd::FieldType.Message);
      RuneMsgBody.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgBody, global::Sh.ServerInteraction.RuneMsgBody>(
          "Sh.ServerInteraction.RuneMsgBody.ext",
          global::Sh.ServerInteraction.ChatMsgBody.DefaultInstance,
          null,
          global::Sh.ServerInteraction.RuneMsgBody.DefaultInstance,
          null,
          111,
          pbd::FieldType.Message);
      // Author extensions start again at 101 because they extend ChatMsgAuthor, a different
      // containing type from SimpleMsgBody.Ext.
      PlayerChatMsgAuthor.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgAuthor, global::Sh.ServerInteraction.PlayerChatMsgAuthor>(
          "Sh.ServerInteraction.PlayerChatMsgAuthor.ext",
          global::Sh.ServerInteraction.ChatMsgAuthor.DefaultInstance,
          null,
          global::Sh.ServerInteraction.PlayerChatMsgAuthor.DefaultInstance,
          null,
          101,
          pbd::FieldType.Message);
      SystemChatMsgAuthor.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatMsgAuthor, global::Sh.ServerInteraction.SystemChatMsgAuthor>(
          "Sh.ServerInteraction.SystemChatMsgAuthor.ext",
          global::Sh.ServerInteraction.ChatMsgAuthor.DefaultInstance,
          null,
          global::Sh.ServerInteraction.SystemChatMsgAuthor.DefaultInstance,
          null,
          102,
          pbd::FieldType.Message);
      // Status extensions likewise reuse 101 and 102, this time on ChatStatus.
      BannedChatStatus.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatStatus, global::Sh.ServerInteraction.BannedChatStatus>(
          "Sh.ServerInteraction.BannedChatStatus.ext",
          global::Sh.ServerInteraction.ChatStatus.DefaultInstance,
          null,
          global::Sh.ServerInteraction.BannedChatStatus.DefaultInstance,
          null,
          101,
          pbd::FieldType.Message);
      MsgCooldownStatus.Ext = new pb::GeneratedExtensionLite<global::Sh.ServerInteraction.ChatStatus, global::Sh.ServerInteraction.MsgCooldownStatus>(
          "Sh.ServerInteraction.MsgCooldownStatus.ext",
          global::Sh.ServerInteraction.ChatStatus.DefaultInstance,
          null,
          global::Sh.ServerInteraction.MsgCooldownStatus.DefaultInstance,
          null,
          102,
          pbd::FieldType.Message);
    }
    /// <summary>
    /// Calling this triggers Chat's static constructor first, so none of the sixteen values added
    /// is null. ChatMsg's input constructor passes its registry on to ReadMessage and
    /// ParseUnknownField. The registry has to be filled before such a parse for these numbers to be
    /// matched.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      // Cmd extends BaseRequest rather than ChatMsgBody but goes into the same registry; one
      // registry holds extensions for any number of containing types.
      registry.Add(global::Sh.ServerInteraction.SendChatMsgRequest.Cmd);
      registry.Add(global::Sh.ServerInteraction.SimpleMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.ReplayMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.SystemMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.ReplaySysInfoMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.EquipmentMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.TourneyWinMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.EquipmentViewMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.ResourceMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.GemstoneMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.CraftPieceMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.RuneMsgBody.Ext);
      registry.Add(global::Sh.ServerInteraction.PlayerChatMsgAuthor.Ext);
      registry.Add(global::Sh.ServerInteraction.SystemChatMsgAuthor.Ext);
      registry.Add(global::Sh.ServerInteraction.BannedChatStatus.Ext);
      registry.Add(global::Sh.ServerInteraction.MsgCooldownStatus.Ext);
    }
  }
}
