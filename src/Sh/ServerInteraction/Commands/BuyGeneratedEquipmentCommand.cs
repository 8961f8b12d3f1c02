using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// A generated equipment bought in a shop; the equipment comes with the location's storage. Only logged.
    /// </summary>
    public static class BuyGeneratedEquipmentCommand
    {
        public static void ProcessComplete(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("BuyGeneratedEquipmentCommand.ProcessComplete: " + baseResponse.Type);
        }
    }
}
