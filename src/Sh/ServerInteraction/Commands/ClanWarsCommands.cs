/*
 * Connects the clan wars manager to the server. Incoming responses set the short state or update
 * the map model, and the map handlers then raise the manager's command-sent-or-received event.
 * Every map edit goes through SendWithChanges, which raises that event once on sending and again
 * after the caller's callback, and which accepts only a ClanWarStateChangesResponse. HTTP errors
 * and other response types are only logged. Plain state requests are sent with no callback.
 */
using System;
using System.Collections.Generic;
using Sh.Clans.ClanWars;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Clan war traffic: the Process* handlers hand the short state and map states to the clan
    /// wars manager; the Request* methods send the map requests. Every map request answers with a
    /// ClanWarStateChangesResponse; its default handler updates the map before the request's
    /// callback runs.
    /// </summary>
    public static class ClanWarsCommands
    {
        /// <summary>
        /// Cast to the concrete ClanWarsManager because Maps and Events are used here; if ClanWars
        /// holds another type, the cast throws InvalidCastException.
        /// </summary>
        private static ClanWarsManager Manager
        {
            get { return (ClanWarsManager)Main.Instance.Session.ClanManager.ClanWars; }
        }

        public static void ProcessShortClanWarState(BaseResponse baseResponse)
        {
            ShortClanWarStateResponse response = baseResponse.GetExtension(ShortClanWarStateResponse.Cmd);
            // When HasState is false the manager gets null rather than the message's State value.
            Manager.SetShortState(response.HasState ? response.State : null);
        }

        public static void ProcessClanWarState(BaseResponse baseResponse)
        {
            // The map takes the new state before the event fires, so listeners see the updated
            // map.
            Manager.Maps.ProcessState(baseResponse.GetExtension(ClanWarStateResponse.Cmd));
            Manager.Events.CallCommandToServerSentOrReceived();
        }

        public static void ProcessClanWarStateChanges(BaseResponse baseResponse)
        {
            Manager.Maps.ProcessStateChanges(baseResponse.GetExtension(ClanWarStateChangesResponse.Cmd));
            Manager.Events.CallCommandToServerSentOrReceived();
        }

        /// <summary>
        /// Unlike the two handlers above, this one raises no event.
        /// </summary>
        public static void ProcessUnitsForPoint(BaseResponse baseResponse)
        {
            Manager.Maps.ProcessUnitsInPoint(baseResponse.GetExtension(ClanWarSquadUnitsInPointResponse.Cmd));
        }

        public static void RequestShortClanWarState()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_SHORT_CLAN_WAR_STATE));
        }

        public static void RequestClanWarMap(long clanWarId)
        {
            // No version is sent, unlike RequestClanWarChanges, and the request type asks for the
            // whole state.
            ServerConnector.Instance.Send(new ExtendedGameRequest<ClanWarIdRequest>(BaseRequest.Types.Type.GET_CLAN_WAR_STATE,
                ClanWarIdRequest.Cmd, new ClanWarIdRequest(clanWarId, null)));
        }

        /// <summary>
        /// The version lets the server answer with only what changed since it.
        /// </summary>
        public static void RequestClanWarChanges(long clanWarId, int version)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ClanWarIdRequest>(BaseRequest.Types.Type.GET_CLAN_WAR_CHANGES,
                ClanWarIdRequest.Cmd, new ClanWarIdRequest(clanWarId, version)));
        }

        public static void RequestPlaceClanWarSquad(int pointId, int slotIndex, int version, IList<int> unitIds, Action<ClanWarStateChangesResponse> onResponse)
        {
            // The caller's version goes with the point, slot and unit ids; the response is handed
            // to the caller.
            SendWithChanges(new ExtendedGameRequest<PlaceClanWarSquadRequest>(BaseRequest.Types.Type.PLACE_CLAN_WAR_SQUAD,
                PlaceClanWarSquadRequest.Cmd, new PlaceClanWarSquadRequest(pointId, slotIndex, version, unitIds)), onResponse);
        }

        public static void RequestMoveClanWarSquad(int version, int pointId, int slotIndex, Action onResponse)
        {
            // Moving reuses the place request with null unit ids; only the request type tells it
            // apart from placing, and the response is dropped before the caller's callback.
            SendWithChanges(new ExtendedGameRequest<PlaceClanWarSquadRequest>(BaseRequest.Types.Type.MOVE_CLAN_WAR_SQUAD,
                PlaceClanWarSquadRequest.Cmd, new PlaceClanWarSquadRequest(pointId, slotIndex, version, null)), response => onResponse());
        }

        public static void RequestReplaceSquad(int previousPointId, int previousSlot, int newPointId, int newSlot, IList<int> unitIds, int version, Action onResponse)
        {
            // The old and new position, the units and the version all go in one request.
            SendWithChanges(new ExtendedGameRequest<ReplaceClanWarSquadRequest>(BaseRequest.Types.Type.REPLACE_CLAN_WAR_SQUAD,
                ReplaceClanWarSquadRequest.Cmd, new ReplaceClanWarSquadRequest(previousPointId, previousSlot, newPointId, newSlot, unitIds, version)),
                response => onResponse());
        }

        public static void RequestRemoveSquad(int version, Action<ClanWarStateChangesResponse> onResponse)
        {
            // Only the version is in the request body.
            SendWithChanges(new ExtendedGameRequest<RemoveClanWarSquadRequest>(BaseRequest.Types.Type.REMOVE_CLAN_WAR_SQUAD,
                RemoveClanWarSquadRequest.Cmd, new RemoveClanWarSquadRequest(version)), onResponse);
        }

        public static void RequestLockClanWarMap(int version, Action<ClanWarStateChangesResponse> onResponse)
        {
            SendWithChanges(new ExtendedGameRequest<LockClanWarMapRequest>(BaseRequest.Types.Type.LOCK_CLAN_WAR_MAP,
                LockClanWarMapRequest.Cmd, new LockClanWarMapRequest(version)), onResponse);
        }

        /// <summary>
        /// The lock is prolonged by locking again.
        /// </summary>
        public static void RequestProlongLockClanWarMap(int version, Action onResponse)
        {
            // The lock response is dropped; the caller learns only that it arrived.
            RequestLockClanWarMap(version, response => onResponse());
        }

        public static void RequestCompleteEditing(IList<CompleteEditingClanWarMapRequest.Types.EditedClanWarSquad> placedSquads, IList<int> removedSquads, Action onResponse)
        {
            // All placed and removed squads of an editing session go in one request, and no
            // version is sent with them.
            SendWithChanges(new ExtendedGameRequest<CompleteEditingClanWarMapRequest>(BaseRequest.Types.Type.COMPLETE_EDITIING_CLAN_WAR_MAP,
                CompleteEditingClanWarMapRequest.Cmd, new CompleteEditingClanWarMapRequest(placedSquads, removedSquads)), response => onResponse());
        }

        public static void RequestCancelEditing(Action onResponse)
        {
            // Even this empty request goes through SendWithChanges, so its answer must be a
            // ClanWarStateChangesResponse or the caller is never called back.
            SendWithChanges(new EmptyGameRequest(BaseRequest.Types.Type.CANCEL_EDITING_CLAN_WAR_MAP), response => onResponse());
        }

        private static void SendWithChanges(GameRequest request, Action<ClanWarStateChangesResponse> onResponse)
        {
            // Raised before sending so listeners see that a request is under way; it is raised
            // again after the callback.
            Manager.Events.CallCommandToServerSentOrReceived();
            // Only a ClanWarStateChangesResponse reaches onResponse. On an HTTP error or a
            // response of another type, the error is logged, onResponse never runs and the second
            // event is never raised.
            request.SetCustomCompleteDelegate(ClanWarStateChangesResponse.Cmd, response =>
            {
                // The caller's callback runs before the event, so listeners see what the caller
                // did with the changes.
                onResponse(response);
                Manager.Events.CallCommandToServerSentOrReceived();
            }, OnHttpError, OnAnotherResponse);
            ServerConnector.Instance.Send(request);
        }

        /// <summary>
        /// Only logs; nothing here retries the request or tells the caller.
        /// </summary>
        private static void OnHttpError(string error)
        {
            Logger.Warning("ClanWarsCommands.OnHttpError: " + error);
        }

        private static void OnAnotherResponse(BaseResponse response)
        {
            // Logs the type of a response that was not a ClanWarStateChangesResponse.
            Logger.Warning("ClanWarsCommands unexpected response: " + response.Type);
        }
    }
}
