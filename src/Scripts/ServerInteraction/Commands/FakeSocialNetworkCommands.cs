using Logger = Sh.Utils.Log.Logger;

namespace Scripts.ServerInteraction.Commands
{
    /// <summary>
    /// The fake social network's state and its changes. Only logged: the client's fake social network state is not in the code.
    /// </summary>
    public static class FakeSocialNetworkCommands
    {
        public static void ProcessState(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("FakeSocialNetworkCommands.ProcessState: " + baseResponse.Type);
        }

        public static void ProcessChange(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("FakeSocialNetworkCommands.ProcessChange: " + baseResponse.Type);
        }
    }
}
