namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The player's trophies: their state (whole or changed) goes to the location's trophy
    /// manager; buying a pedestal is reported.
    /// </summary>
    public static class TrophiesCommand
    {
        public static void ProcessTrophyState(BaseResponse response)
        {
            ApplyState(response);
        }

        public static void ProcessTrophyChanges(BaseResponse response)
        {
            ApplyState(response);
        }

        public static void SendBuyTrophyPedestal(int pedestalId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<TrophyPedestalRequest>(BaseRequest.Types.Type.BUY_TROPHY_PEDESTAL,
                TrophyPedestalRequest.Cmd, new TrophyPedestalRequest(pedestalId)));
        }

        private static void ApplyState(BaseResponse response)
        {
            if (Game.LocationExists())
            {
                Game.Instance.Location.TrophyManager.Init(response.GetExtension(TrophyStateResponse.Cmd).TrophiesInfo);
            }
        }
    }
}
