namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Asks the server which game a platform account (Game Center, Google Play...) belongs to;
    /// the answer is announced to those who sync with that account.
    /// </summary>
    public static class CheckAccountsCommand
    {
        public delegate void DeviceAccountGameIdDelegate(int gameId);

        /// <summary>
        /// Who asked: the player, or the platform's sign-in callback.
        /// </summary>
        public enum SendContext
        {
            UserAction,
            AuthorizationDelegate
        }

        public static event DeviceAccountGameIdDelegate OnDeviceAccountGameId;

        public static void Send(string accountId, AccountType accountType, SendContext context)
        {
            Utils.Log.Logger.LogFormat("CheckAccountsCommand.Send {0} ({1})", accountType, context);
            ServerConnector.Instance.Send(new ExtendedGameRequest<CheckAccountsRequest>(BaseRequest.Types.Type.CHECK_ACCOUNTS,
                CheckAccountsRequest.Cmd, new CheckAccountsRequest(accountId, accountType)));
        }

        public static void Process(BaseResponse baseResponse)
        {
            CheckAccountsResponse response = baseResponse.GetExtension(CheckAccountsResponse.Cmd);
            if (OnDeviceAccountGameId != null)
            {
                OnDeviceAccountGameId(response.GameId);
            }
        }
    }
}
