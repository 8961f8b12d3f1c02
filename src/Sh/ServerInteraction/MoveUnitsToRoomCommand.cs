namespace Sh.ServerInteraction
{
    /// <summary>
    /// A unit was put to work in a room.
    /// </summary>
    public static class MoveUnitsToRoomCommand
    {
        public static void Send(int unitId, int roomId, int time)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<MoveUnitToRoomRequest>(BaseRequest.Types.Type.MOVE_UNIT_TO_ROOM,
                MoveUnitToRoomRequest.Cmd, new MoveUnitToRoomRequest(unitId, roomId, time)));
        }
    }
}
