using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.DefaultHandlers
{
    /// <summary>
    /// A response whose type this client does not know: it is logged and dropped.
    /// </summary>
    public static class UnknownCommandHandler
    {
        public static void Process(BaseResponse response)
        {
            Logger.Warning("UnknownCommandHandler: response #" + response.Number + " of unknown type");
        }
    }
}
