using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// The result of a gemstone modification, which the modification dialog shows. Only logged: that dialog is not in the code.
    /// </summary>
    public static class GemstonesCommands
    {
        public static void ProcessGemstoneModificationResponce(Sh.ServerInteraction.BaseResponse baseResponse)
        {
            Logger.Log("GemstonesCommands.ProcessGemstoneModificationResponce: " + baseResponse.Type);
        }
    }
}
