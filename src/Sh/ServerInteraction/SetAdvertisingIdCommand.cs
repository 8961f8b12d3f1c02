namespace Sh.ServerInteraction
{
    /// <summary>
    /// Tells the server the advertising id of this device, once per new id: the last id sent is
    /// kept in the account's data.
    /// </summary>
    public static class SetAdvertisingIdCommand
    {
        private const string LastSentKey = "SetAdvertisingIdCommand.LastSent";

        public static void SendIfNecessary(string advertisingId)
        {
            if (string.IsNullOrEmpty(advertisingId) || SharedData.AccountDependent.LoadString(LastSentKey, string.Empty) == advertisingId)
            {
                return;
            }

            ServerConnector.Instance.Send(new ExtendedGameRequest<SetAdvertisingIdRequest>(BaseRequest.Types.Type.SET_ADVERTISING_ID,
                SetAdvertisingIdRequest.Cmd, new SetAdvertisingIdRequest(advertisingId)));
            SharedData.AccountDependent.SaveString(LastSentKey, advertisingId);
        }
    }
}
