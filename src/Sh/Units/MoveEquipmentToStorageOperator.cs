using Sh.ServerInteraction;
using Sh.Storage;

namespace Sh.Units
{
    /// <summary>
    /// Takes equipment off a unit into the storage: the server is told first (with the slot as it
    /// is now), then the unit and the storage change on the client.
    /// </summary>
    public static class MoveEquipmentToStorageOperator
    {
        public static void Perform(Unit unit, UnitEquipment equipment, int count)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<UnequipUnitRequest>(BaseRequest.Types.Type.UNEQUIP_UNIT,
                UnequipUnitRequest.Cmd, new UnequipUnitRequest(unit.Id, equipment.GetEquipmentType(), equipment.Index, count)));

            var entry = equipment.EquipmentEntry;
            unit.GetEquipmentContainer().RemoveEquipment(equipment, count);
            Game.Instance.Location.Storage.Add(StoredItemFactory.CreateEquipmentCandidate(entry, count));
        }
    }
}
