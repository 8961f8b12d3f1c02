using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// A leaderboard opens or is about to open. Only logged: nothing in the client keeps leaderboard counters.
    /// </summary>
    public static class LeaderboardCounterCommand
    {
        public static void Process(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("LeaderboardCounterCommand.Process: " + baseResponse.Type);
        }
    }
}
