using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The server's answer to a Facebook post of the player's profile. Only logged: nothing in the client reads it.
    /// </summary>
    public static class FacebookCommands
    {
        public static void Process(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("FacebookCommands.Process: " + baseResponse.Type);
        }
    }
}
