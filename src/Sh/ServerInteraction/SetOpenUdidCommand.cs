namespace Sh.ServerInteraction
{
    /// <summary>
    /// Tells the server the platform's open device id of this device.
    /// </summary>
    public static class SetOpenUdidCommand
    {
        public static void Send(string openUdid)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<SetOpenUdidRequest>(BaseRequest.Types.Type.SET_OPEN_UDID,
                SetOpenUdidRequest.Cmd, new SetOpenUdidRequest(openUdid)));
        }
    }
}
