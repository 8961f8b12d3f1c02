/*
 * Each Process* handler unpacks one answer and gives its payload to the tourney manager or to one
 * of its parts: the full tops, the current season state or the history. Requests that take
 * callbacks go through the private Send, which sets one delegate for any response and one for
 * errors before sending. The other requests are sent without callbacks. RequestShop is the only
 * callback request whose errors are logged instead of passed to the caller.
 */
using System;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Tourney traffic: the Process* handlers hand the tourney state, seasons, tops and shop to
    /// the session's tourney manager; the requests take the callers' callbacks for any answer or
    /// error.
    /// </summary>
    public static class TourneyCommands
    {
        /// <summary>
        /// The manager is read from Main's session on each access, not cached, so it follows
        /// whatever session is current.
        /// </summary>
        private static global::Sh.Tourney.TourneyManager Manager
        {
            get { return Main.Instance.Session.TourneyManager; }
        }

        public static void ProcessFullInfo(BaseResponse baseResponse)
        {
            // The whole full-info message goes to the manager, while the handlers below pass on
            // only one field or a part's message.
            Manager.ProcessFullInfo(baseResponse.GetExtension(FullTourneyInfoResponse.Cmd));
        }

        public static void ProcessState(BaseResponse baseResponse)
        {
            // Only the State field of the answer is passed on.
            Manager.ProcessState(baseResponse.GetExtension(TourneyStateResponse.Cmd).State);
        }

        public static void ProcessSeasonTop(BaseResponse baseResponse)
        {
            Manager.FullTops.Process(baseResponse.GetExtension(TourneySeasonTopResponse.Cmd));
        }

        public static void ProcessCurrentSeason(BaseResponse baseResponse)
        {
            // Only the Info field goes to the current season state.
            Manager.CurrentSeasonState.Process(baseResponse.GetExtension(CurrentTourneySeasonInfoResponse.Cmd).Info);
        }

        public static void ProcessSeasonsHistory(BaseResponse baseResponse)
        {
            Manager.History.Process(baseResponse.GetExtension(TourneySeasonsHistoryResponse.Cmd));
        }

        public static void ProcessShop(BaseResponse baseResponse)
        {
            Manager.ProcessShop(baseResponse.GetExtension(TourneyShopResponse.Cmd).ShopEntry);
        }

        public static void RequestState()
        {
            // Without a version, the state is asked for with an empty request and no callbacks.
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_TOURNEY_STATE));
        }

        /// <summary>
        /// The version lets the server answer with only the changes since it.
        /// </summary>
        public static void RequestState(int version, Action<BaseResponse> onResponse, Action<string> onError)
        {
            // This uses the same request type as the overload above, but with a version body and
            // with the caller's delegates.
            Send(new ExtendedGameRequest<TourneyVersionRequest>(BaseRequest.Types.Type.GET_TOURNEY_STATE,
                TourneyVersionRequest.Cmd, new TourneyVersionRequest(version)), onResponse, onError);
        }

        public static void LeaveTourney(Action<BaseResponse> onResponse, Action<string> onError)
        {
            Send(new EmptyGameRequest(BaseRequest.Types.Type.LEAVE_TOURNEY), onResponse, onError);
        }

        public static void RequestCurrentSeasonInfo(Action<BaseResponse> onResponse, Action<string> onError)
        {
            Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_TOURNEY_CURRENT_SEASON), onResponse, onError);
        }

        public static void RequestSeasonLeaders(int seasonNumber, Action<BaseResponse> onResponse, Action<string> onError)
        {
            // The season is named by its number.
            Send(new ExtendedGameRequest<GetTourneySeasonTopRequest>(BaseRequest.Types.Type.GET_TOURNEY_SEASON_TOP,
                GetTourneySeasonTopRequest.Cmd, new GetTourneySeasonTopRequest(seasonNumber)), onResponse, onError);
        }

        public static void RequestSeasonsHistory(Action<BaseResponse> onResponse, Action<string> onError)
        {
            Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_TOURNEY_SEASONS_HISTORY), onResponse, onError);
        }

        public static void RequestShop(Action<BaseResponse> onResult)
        {
            // The caller receives only responses, and an error is logged as a warning.
            Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_TOURNEY_SHOP), onResult, error => Logger.Warning("TourneyCommands.RequestShop: " + error));
        }

        public static void RequestRefreshReplaceableGoodsInTourneyShop()
        {
            // This is sent without callbacks, like SendBuyShopGood below.
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.UPDATE_TOURNEY_SHOP_REPLACEABLE_GOODS));
        }

        public static void SendBuyShopGood(int shopGoodId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ShopGoodIdRequest>(BaseRequest.Types.Type.BUY_TOURNEY_SHOP_GOOD,
                ShopGoodIdRequest.Cmd, new ShopGoodIdRequest(shopGoodId)));
        }

        /// <summary>
        /// Registers the player for the next tourney, paying by the participation type.
        /// </summary>
        public static void StartTourney(TourneyParticipationType participationType, Action<BaseResponse> onResponse, Action<string> onError)
        {
            // The participation type is sent as is in the request body.
            Send(new ExtendedGameRequest<StartTourneyRequest>(BaseRequest.Types.Type.START_TOURNEY, StartTourneyRequest.Cmd,
                new StartTourneyRequest(participationType)), onResponse, onError);
        }

        private static void Send(GameRequest request, Action<BaseResponse> onResponse, Action<string> onError)
        {
            // The delegates are attached before the request is handed to the connector.
            request.SetAnyResponseCompleteDelegate(onResponse, onError);
            ServerConnector.Instance.Send(request);
        }
    }
}
