namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Level-up rewards: asked for a level, then shown and given by the location's level manager.
    /// </summary>
    public static class LevelCommands
    {
        public static void ProcessLevelRewards(BaseResponse baseResponse)
        {
            Game.Instance.Location.LevelManager.ShowRewardWindow(baseResponse.GetExtension(LevelRewardsResponse.Cmd));
        }

        public static void SendGetLevelRewards(int level, int time)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ClaimLevelRewardRequest>(BaseRequest.Types.Type.CLAIM_LEVEL_REWARD,
                time, ClaimLevelRewardRequest.Cmd, new ClaimLevelRewardRequest(level)));
        }
    }
}
