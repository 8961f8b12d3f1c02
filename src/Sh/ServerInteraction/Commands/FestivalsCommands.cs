using System;
using Sh.Festivals;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Festival traffic: the festivals' state and a content's state go to the session's festival
    /// manager; the requests ask for a content's state and buy from a festival shop.
    /// </summary>
    public static class FestivalsCommands
    {
        public static void Process(BaseResponse baseResponse)
        {
            Main.Instance.Session.Festival.Init(baseResponse.GetExtension(FestivalStateResponse.Cmd));
        }

        public static void ProcessContentState(BaseResponse baseResponse)
        {
            Main.Instance.Session.Festival.ProcessFestivalContentState(baseResponse.GetExtension(FestivalContentStateByTypeResponse.Cmd));
        }

        public static void RequestContentState(int festivalId, FestivalContentType type)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<FestivalContentStateRequest>(BaseRequest.Types.Type.GET_FESTIVAL_CONTENT_STATE_BY_TYPE,
                FestivalContentStateRequest.Cmd, new FestivalContentStateRequest(festivalId, type)));
        }

        public static void SendBuyFestivalShopGood(int shopId, int shopGoodId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<BuyFestivalShopGoodRequest>(BaseRequest.Types.Type.BUY_FESTIVAL_GOOD,
                BuyFestivalShopGoodRequest.Cmd, new BuyFestivalShopGoodRequest(shopId, shopGoodId)));
        }

        /// <summary>
        /// A store purchase of a festival good is reserved on the server before the store is asked.
        /// </summary>
        public static void SendReserveRealPurchaseGood(int shopGoodId, string sku, Action<BaseResponse> onResponse, Action<string> onError)
        {
            var request = new ExtendedGameRequest<ReserveRealPurchaseGoodRequest>(BaseRequest.Types.Type.RESERVE_REAL_PURCHASE_GOOD,
                ReserveRealPurchaseGoodRequest.Cmd, new ReserveRealPurchaseGoodRequest(shopGoodId, sku));
            request.SetAnyResponseCompleteDelegate(onResponse, onError);
            ServerConnector.Instance.Send(request);
        }
    }

    /// <summary>
    /// A festival travel point's info, kept by the travel map's festival zones.
    /// </summary>
    public static class FestivalPointCommands
    {
        public static void Process(BaseResponse baseResponse)
        {
            FestivalPoint point = baseResponse.GetExtension(FestivalPointResponse.Cmd).Point;
            var wrapper = Main.Instance.Session.TravelMap.FestivalZones.GetPoint(point.PointId);
            if (wrapper != null)
            {
                wrapper.Refresh(point);
            }
        }

        public static void RequestInfo(int pointId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<FestivalPointInfoRequest>(BaseRequest.Types.Type.GET_FESTIVAL_POINT_INFO,
                FestivalPointInfoRequest.Cmd, new FestivalPointInfoRequest(pointId)));
        }
    }
}
