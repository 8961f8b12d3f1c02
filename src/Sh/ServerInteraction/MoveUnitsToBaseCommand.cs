namespace Sh.ServerInteraction
{
    /// <summary>
    /// A unit was taken from its work and left idle on the location.
    /// </summary>
    public static class MoveUnitsToBaseCommand
    {
        public static void Send(int unitId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<MoveUnitToBaseRequest>(BaseRequest.Types.Type.MOVE_UNIT_TO_BASE,
                MoveUnitToBaseRequest.Cmd, new MoveUnitToBaseRequest(unitId)));
        }
    }
}
