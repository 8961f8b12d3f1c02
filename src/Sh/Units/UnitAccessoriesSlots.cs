using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Units
{
    /// <summary>
    /// A unit's accessory (supply) slots and which of them the player has accepted; an accepted
    /// slot is kept by the server in the unit's entry.
    /// </summary>
    public class UnitAccessoriesSlots
    {
        private readonly Unit _unit;
        private readonly HashSet<KeyValuePair<EquipmentType, int>> _accepted = new HashSet<KeyValuePair<EquipmentType, int>>();

        public UnitAccessoriesSlots(Unit unit)
        {
            _unit = unit;
        }

        public static bool IsAccessory(EquipmentType type)
        {
            return type == EquipmentType.SUPPLY_EQUIPMENT_1 || type == EquipmentType.SUPPLY_EQUIPMENT_2 ||
                   type == EquipmentType.SUPPLY_EQUIPMENT_3;
        }

        public void Load(UnitEntry entry)
        {
            _accepted.Clear();
            foreach (UnitEntry.Types.EquipmentSlot slot in entry.AcceptedSlotsList)
            {
                _accepted.Add(new KeyValuePair<EquipmentType, int>(slot.EquipmentType, slot.SlotIndex));
            }
        }

        /// <summary>
        /// The settings hold no condition for the accessory slots, so each of them is open.
        /// </summary>
        public bool IsOpen(EquipmentType type)
        {
            return IsAccessory(type);
        }

        public int GetRequiredStatValue(EquipmentType type)
        {
            return 0;
        }

        public bool SlotAccepted(EquipmentType type, int index)
        {
            return _accepted.Contains(new KeyValuePair<EquipmentType, int>(type, index));
        }

        public void AcceptSlot(EquipmentType type, int index)
        {
            if (!_accepted.Add(new KeyValuePair<EquipmentType, int>(type, index)))
                return;
            ServerConnector.Instance.Send(new ExtendedGameRequest<AcceptEquipmentSlotRequest>(
                BaseRequest.Types.Type.ACCEPT_EQUIPMENT_SLOT, AcceptEquipmentSlotRequest.Cmd,
                new AcceptEquipmentSlotRequest(_unit.Id, type, index)));
        }

        /// <summary>
        /// Accepts every open accessory slot not accepted yet.
        /// </summary>
        public void TryAcceptSlots()
        {
            foreach (EquipmentType type in new[] { EquipmentType.SUPPLY_EQUIPMENT_1, EquipmentType.SUPPLY_EQUIPMENT_2, EquipmentType.SUPPLY_EQUIPMENT_3 })
            {
                if (IsOpen(type) && !SlotAccepted(type, 0))
                    AcceptSlot(type, 0);
            }
        }

        /// <summary>
        /// An assistant hint for a newly opened slot; with every slot open there is none to show.
        /// </summary>
        public bool TryShowAssistant(UnityUI.InventoryItem item)
        {
            return false;
        }
    }
}
