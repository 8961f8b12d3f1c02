using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// A debug give-out of an item, confirmed by the server; the item itself comes with the location's storage. Only logged: nothing in the client keeps it.
    /// </summary>
    public static class DebugCommands
    {
        public static void ProcessGiveoutItem(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("DebugCommands.ProcessGiveoutItem: " + baseResponse.Type);
        }
    }
}
