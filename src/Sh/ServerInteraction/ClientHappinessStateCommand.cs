using Sh.Utils.Log;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Tells the server the happiness the client computed and when it last decreased. Nothing is
    /// sent until the happiness of the loaded location is known (EnableSend).
    /// </summary>
    public static class ClientHappinessStateCommand
    {
        private static bool _enabled;

        public static void EnableSend()
        {
            _enabled = true;
        }

        public static void Send(int value, int lastDecreaseTime, string reason)
        {
            if (!_enabled)
            {
                return;
            }

            Logger.LogFormat("ClientHappinessStateCommand.Send {0} at {1} ({2})", value, lastDecreaseTime, reason);
            ServerConnector.Instance.Send(new ExtendedGameRequest<ClientHappinessStateRequest>(BaseRequest.Types.Type.CLIENT_HAPPINESS_STATE,
                ClientHappinessStateRequest.Cmd, new ClientHappinessStateRequest(value, lastDecreaseTime)));
        }
    }
}
