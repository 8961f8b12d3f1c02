/*
 * Builds present requests and hands each to ServerConnector, then turns the server's present state
 * into PresentData objects stored in the session. SendPresent alone attaches a completion handler
 * to its request; SendRemovePresent sends and returns without one.
 */
using System;
using System.Linq;
using Sh.Utils.Log;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Presents: sending one to a player (the answer goes to the caller), removing a received
    /// one, and the owner's received presents from the server.
    /// </summary>
    public static class PresentCommands
    {
        public static void SendPresent(IPresentData present, int recipientId, string description,
            ReceievedPresentEntry.Types.VisibilityState visibilityState, Action<SendPresentResultResponse> onResponse)
        {
            // A null description is sent as an empty string, so the request never carries null.
            var request = new ExtendedGameRequest<SendPresentRequest>(BaseRequest.Types.Type.SEND_PRESENT, SendPresentRequest.Cmd,
                new SendPresentRequest(present.GetId(), recipientId, description ?? "", visibilityState));
            // The reply is matched by the SendPresentResultResponse extension; transport errors
            // and replies of another type go to the two logging handlers.
            request.SetCustomCompleteDelegate(SendPresentResultResponse.Cmd, onResponse,
                error => Logger.Warning("PresentCommands.SendPresent: " + error),
                response => Logger.Warning("PresentCommands.SendPresent unexpected response: " + response.Type));
            ServerConnector.Instance.Send(request);
        }

        public static void SendRemovePresent(IPresentData present)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<PresentEntryIdRequest>(BaseRequest.Types.Type.REMOVE_PRESENT,
                PresentEntryIdRequest.Cmd, new PresentEntryIdRequest(present.GetEntryId())));
        }

        /// <summary>
        /// Presents whose settings are gone are left out.
        /// </summary>
        public static void ProcessPresentsState(BaseResponse response)
        {
            var state = response.GetExtension(PresentsStateResponse.Cmd);
            // The settings are looked up twice per entry, once to filter and once to build; for
            // example, three entries with one unknown present id give two PresentData, stored
            // under Game.Id.
            Main.Instance.Session.Presents.SetReceivedPresents(Game.Id, state.ReceivedPresentsList
                .Where(entry => DataHelper.Presents.GetPresent(entry.PresentId) != null)
                .Select(entry => (IPresentData) new PresentData(DataHelper.Presents.GetPresent(entry.PresentId).ToProto(), entry)));
        }
    }
}
