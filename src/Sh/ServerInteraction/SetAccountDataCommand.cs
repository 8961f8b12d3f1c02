namespace Sh.ServerInteraction
{
    /// <summary>
    /// Tells the server the name a linked platform account shows under.
    /// </summary>
    public static class SetAccountDataCommand
    {
        public static void Send(string accountIdentifier, AccountType accountType, string nick)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<SetAccountDataRequest>(BaseRequest.Types.Type.SET_ACCOUNT_DATA,
                SetAccountDataRequest.Cmd, new SetAccountDataRequest(accountIdentifier, accountType, nick)));
        }
    }
}
