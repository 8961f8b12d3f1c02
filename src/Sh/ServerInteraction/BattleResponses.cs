/*
 * Creates and registers the BaseResponse extensions for a group of battle-related response
 * messages. The static constructor builds one GeneratedExtensionLite per message type. Each names
 * BaseResponse as the extended type, the message's DefaultInstance as its prototype and its
 * CmdFieldNumber as the field number, and declares a Message field. The response classes reach
 * that constructor by reading Descriptor from their own static constructors. RegisterAllExtensions
 * then adds each Cmd to a caller's ExtensionRegistry, and that registry is what gets passed when
 * parsing a BaseResponse that may carry these fields.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Sh.ServerInteraction.Proto;
using pb = global::Google.ProtocolBuffers;

namespace Sh.ServerInteraction
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public static class BattleResponses {
		internal static readonly object Descriptor;
		/// <summary>
		/// Each response type's static constructor touches Descriptor, which triggers this
		/// constructor, so all the Cmd fields get assigned together. Each number here is
		/// the matching CmdFieldNumber.
		/// </summary>
		static BattleResponses()
		{
			// Descriptor is only a trigger and its value is always null. Reading it matters only
			// because the read runs this constructor.
			Descriptor = null;
			// Reading BattleResultResponse.DefaultInstance runs that class's static initialization
			// if it has not run yet. Its own read of Descriptor does not re-enter this
			// constructor, because the runtime treats a class whose initializer is already running
			// on the same thread as initialized.
			BattleResultResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, BattleResultResponse>(
				"Sh.ServerInteraction.BattleResultResponse.cmd", BaseResponse.DefaultInstance, null,
				BattleResultResponse.DefaultInstance, null, BattleResultResponse.CmdFieldNumber, FieldType.Message);
			BattleReplayResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, BattleReplayResponse>(
				"Sh.ServerInteraction.BattleReplayResponse.cmd", BaseResponse.DefaultInstance, null,
				BattleReplayResponse.DefaultInstance, null, BattleReplayResponse.CmdFieldNumber, FieldType.Message);
			AttackResultResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, AttackResultResponse>(
				"Sh.ServerInteraction.AttackResultResponse.cmd", BaseResponse.DefaultInstance, null,
				AttackResultResponse.DefaultInstance, null, AttackResultResponse.CmdFieldNumber, FieldType.Message);
			AttackFailResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, AttackFailResponse>(
				"Sh.ServerInteraction.AttackFailResponse.cmd", BaseResponse.DefaultInstance, null,
				AttackFailResponse.DefaultInstance, null, AttackFailResponse.CmdFieldNumber, FieldType.Message);
			ScoutPlayerResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, ScoutPlayerResponse>(
				"Sh.ServerInteraction.ScoutPlayerResponse.cmd", BaseResponse.DefaultInstance, null,
				ScoutPlayerResponse.DefaultInstance, null, ScoutPlayerResponse.CmdFieldNumber, FieldType.Message);
			BattleHistoryResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, BattleHistoryResponse>(
				"Sh.ServerInteraction.BattleHistoryResponse.cmd", BaseResponse.DefaultInstance, null,
				BattleHistoryResponse.DefaultInstance, null, BattleHistoryResponse.CmdFieldNumber, FieldType.Message);
			PvpPointInfoResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, PvpPointInfoResponse>(
				"Sh.ServerInteraction.PvpPointInfoResponse.cmd", BaseResponse.DefaultInstance, null,
				PvpPointInfoResponse.DefaultInstance, null, PvpPointInfoResponse.CmdFieldNumber, FieldType.Message);
			NewDefendsResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, NewDefendsResponse>(
				"Sh.ServerInteraction.NewDefendsResponse.cmd", BaseResponse.DefaultInstance, null,
				NewDefendsResponse.DefaultInstance, null, NewDefendsResponse.CmdFieldNumber, FieldType.Message);
			BattleStatisticResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, BattleStatisticResponse>(
				"Sh.ServerInteraction.BattleStatisticResponse.cmd", BaseResponse.DefaultInstance, null,
				BattleStatisticResponse.DefaultInstance, null, BattleStatisticResponse.CmdFieldNumber, FieldType.Message);
			GetValidationReplayIdsResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, GetValidationReplayIdsResponse>(
				"Sh.ServerInteraction.GetValidationReplayIdsResponse.cmd", BaseResponse.DefaultInstance, null,
				GetValidationReplayIdsResponse.DefaultInstance, null, GetValidationReplayIdsResponse.CmdFieldNumber, FieldType.Message);
			GetInitialStateFromReplayResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, GetInitialStateFromReplayResponse>(
				"Sh.ServerInteraction.GetInitialStateFromReplayResponse.cmd", BaseResponse.DefaultInstance, null,
				GetInitialStateFromReplayResponse.DefaultInstance, null, GetInitialStateFromReplayResponse.CmdFieldNumber, FieldType.Message);
			ValidateBattleResultResponse.Cmd = new pb::GeneratedExtensionLite<BaseResponse, ValidateBattleResultResponse>(
				"Sh.ServerInteraction.ValidateBattleResultResponse.cmd", BaseResponse.DefaultInstance, null,
				ValidateBattleResultResponse.DefaultInstance, null, ValidateBattleResultResponse.CmdFieldNumber, FieldType.Message);
		}
		
		/// <summary>
		/// This class's static constructor has finished before this method body runs, so every Cmd
		/// added here is already assigned. The twelve extensions are added in the same order they
		/// were created.
		/// </summary>
		public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
			registry.Add(BattleResultResponse.Cmd);
			registry.Add(BattleReplayResponse.Cmd);
			registry.Add(AttackResultResponse.Cmd);
			registry.Add(AttackFailResponse.Cmd);
			registry.Add(ScoutPlayerResponse.Cmd);
			registry.Add(BattleHistoryResponse.Cmd);
			registry.Add(PvpPointInfoResponse.Cmd);
			registry.Add(NewDefendsResponse.Cmd);
			registry.Add(BattleStatisticResponse.Cmd);
			registry.Add(GetValidationReplayIdsResponse.Cmd);
			registry.Add(GetInitialStateFromReplayResponse.Cmd);
			registry.Add(ValidateBattleResultResponse.Cmd);
		}
    }
}
