using System;
using Sh.ServerInteraction;
using Sh.Storage;

namespace Sh.Units
{
    /// <summary>
    /// Puts equipment from the storage on a unit: the server is told first (with the storage
    /// index as it is now), then the storage and the unit change on the client. Without a count,
    /// as much as one unit slot holds is moved. Replacing takes the worn item off into the storage
    /// first.
    /// </summary>
    public static class MoveEquipmentToUnitOperator
    {
        public static void Perform(Unit unit, StoredEquipment equipment)
        {
            Perform(unit, equipment, GetStackSize(equipment));
        }

        public static void Perform(Unit unit, StoredEquipment equipment, int count)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<EquipUnitRequest>(BaseRequest.Types.Type.EQUIP_UNIT,
                EquipUnitRequest.Cmd, new EquipUnitRequest(unit.Id, equipment.Index, count)));

            var entry = equipment.Entry;
            Game.Instance.Location.Storage.Remove(equipment.Index, count);
            unit.GetEquipmentContainer().AddEquipment(entry, count);
        }

        public static void Perform(Unit unit, UnitEquipment current, StoredEquipment equipment)
        {
            Perform(unit, current, equipment, GetStackSize(equipment));
        }

        public static void Perform(Unit unit, UnitEquipment current, StoredEquipment equipment, int count)
        {
            MoveEquipmentToStorageOperator.Perform(unit, current, current.Count);
            Perform(unit, equipment, count);
        }

        private static int GetStackSize(StoredEquipment equipment)
        {
            return Math.Min(equipment.Description.MaxUnitStackSize, equipment.Count);
        }
    }
}
