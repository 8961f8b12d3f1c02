using Logger = Sh.Utils.Log.Logger;

namespace Sh.ClientCore.Scripts.ServerInteraction.Commands
{
    /// <summary>
    /// The state of the rewarded ad videos. Only logged: nothing in the client keeps it.
    /// </summary>
    public static class AdVideoCommands
    {
        public static void ProcessAdsState(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("AdVideoCommands.ProcessAdsState: " + baseResponse.Type);
        }
    }
}
