/*
 * The Send methods queue portal requests on the ServerConnector. The Process methods are called
 * with the server's responses, take the matching extension and hand it to the portal controller of
 * the current session's travel map. Nothing here pairs a request with its answer, so the
 * controller receives each answer through its own method.
 */
using Sh.Portal;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Portal traffic: its state, the first winners of a level, the farmers' top, and shop
    /// purchases. The answers go to the travel map's portal controller.
    /// </summary>
    public static class PortalCommands
    {
        /// <summary>
        /// This is looked up again on each call instead of being cached, so it follows whichever
        /// travel map the current session holds.
        /// </summary>
        private static PortalController Portal
        {
            get { return Main.Instance.Session.TravelMap.Portal; }
        }

        public static void ProcessPortalState(BaseResponse baseResponse)
        {
            Portal.InitWithResponse(baseResponse.GetExtension(PortalResponse.Cmd));
        }

        public static void ProcessPortalLevelWins(BaseResponse baseResponse)
        {
            Portal.OnLevelWinnersResponse(baseResponse.GetExtension(FirstPortalLevelWinsResponse.Cmd));
        }

        public static void ProcessRatingTop(BaseResponse baseResponse)
        {
            Portal.OnRatingTopResponse(baseResponse.GetExtension(PortalFarmersTopResponse.Cmd));
        }

        public static void SendGetPortalState()
        {
            // No payload is needed, so an EmptyGameRequest carries only the type. The farmers' top
            // below is asked for in the same way.
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_PORTAL));
        }

        public static void SendGetPortalLevelWins(int level)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<PortalLevelRequest>(BaseRequest.Types.Type.GET_FIRST_PORTAL_LEVEL_WINS,
                PortalLevelRequest.Cmd, new PortalLevelRequest(level)));
        }

        public static void SendGetRatingTop()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_PORTAL_FARMERS_TOP));
        }

        public static void SendBuyShopGood(int shopGoodId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ShopGoodIdRequest>(BaseRequest.Types.Type.BUY_PORTAL_SHOP_GOOD,
                ShopGoodIdRequest.Cmd, new ShopGoodIdRequest(shopGoodId)));
        }
    }
}
