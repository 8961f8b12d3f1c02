/*
 * Sends the server a SET_UNIT_NAME request with the unit's id and its new name; nothing here waits
 * on the reply.
 */
namespace Sh.ServerInteraction
{
    /// <summary>
    /// The player renamed a unit.
    /// </summary>
    public static class UnitNameCommand
    {
        public static void Send(int unitId, string name)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<SetUnitNameRequest>(BaseRequest.Types.Type.SET_UNIT_NAME,
                SetUnitNameRequest.Cmd, new SetUnitNameRequest(unitId, name)));
        }
    }
}
