using Sh.Session;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The outcomes of authorization: the player's session opens, the player is sent to another
    /// server node, or the server refuses.
    /// </summary>
    public static class AuthorizeCommand
    {
        /// <summary>
        /// The game id of the authorized player, once the session opens.
        /// </summary>
        public static event System.Action<int> OnGameIdSet;

        /// <summary>
        /// Asks the server to open a session for this device.
        /// </summary>
        public static ExtendedGameRequest<AuthorizeRequest> CreateRequest(string deviceId)
        {
            return new ExtendedGameRequest<AuthorizeRequest>(BaseRequest.Types.Type.AUTHORIZE, AuthorizeRequest.Cmd,
                new AuthorizeRequest(deviceId, BuildVersion.Version));
        }

        public static void Process(BaseResponse response)
        {
            AuthorizationResponse authorization = response.GetExtension(AuthorizationResponse.Cmd);
            Logger.LogFormat("AuthorizeCommand: authorized, game {0}", authorization.GameId);

            if (Main.Instance.Session != null)
            {
                Main.Instance.Session.Dispose();
            }

            Game.SetGameId(authorization.GameId);
            ServerConnector.Instance.SetSessionId(authorization.SessionId);
            Main.Instance.StartSession(new GameSession(authorization));
            if (OnGameIdSet != null)
            {
                OnGameIdSet(authorization.GameId);
            }
        }

        public static void ProcessChangeServerUrl(BaseResponse response)
        {
            ChangeServerUrlResponse change = response.GetExtension(ChangeServerUrlResponse.Cmd);
            GameSettings.GameUrls.ChangeNode(change.UrlsList);
            Main.Instance.SceneController.Reload(ReloadReason.FromError);
        }

        public static void ProcessFail(BaseResponse response)
        {
            ErrorHandler.CriticalError(ErrorType.AuthorizationFailedOnServer, "AuthorizeCommand: the server refused the authorization");
        }
    }
}
