namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// A child's childhood is over: it becomes a grown unit.
    /// </summary>
    public static class GrowUpChildCommand
    {
        public static void Send(int unitId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<GrowUpChildRequest>(BaseRequest.Types.Type.GROW_UP_CHILD,
                GrowUpChildRequest.Cmd, new GrowUpChildRequest(unitId)));
        }
    }
}
