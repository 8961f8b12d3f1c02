using System;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The travel map: its data, a pvp point's opponent and the regional invasion go to the
    /// session's travel map and the location; the requests change or ask about a pvp opponent.
    /// </summary>
    public static class TravelMapCommand
    {
        /// <summary>
        /// Raised each time the travel map data arrives.
        /// </summary>
        public static event Action OnTravelMapDataInitialized;

        public static void Process(BaseResponse response)
        {
            Main.Instance.Session.TravelMap.Init(response.GetExtension(TravelMapResponse.Cmd));
            if (OnTravelMapDataInitialized != null)
            {
                OnTravelMapDataInitialized();
            }
        }

        public static void PvpPointInfoProcess(BaseResponse response)
        {
            Main.Instance.Session.TravelMap.PvpPointInfoProcess(response.GetExtension(PvpPointInfoResponse.Cmd));
        }

        public static void ProcessInvasion(BaseResponse response)
        {
            if (Game.LocationExists())
            {
                Game.Instance.Location.Invasions.SetInvasion(response.GetExtension(InvasionResponse.Cmd));
            }
        }

        public static void SendChangePvpOpponent(int pointId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<TravelPointRequest>(BaseRequest.Types.Type.CHANGE_PVP_OPPONENT,
                TravelPointRequest.Cmd, new TravelPointRequest(pointId)));
        }

        public static void SendOpponentInfoRequest(int pointId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<TravelPointRequest>(BaseRequest.Types.Type.GET_PVP_POINT_INFO,
                TravelPointRequest.Cmd, new TravelPointRequest(pointId)));
        }
    }
}
