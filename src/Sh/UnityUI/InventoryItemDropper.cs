using System;
using Sh.Storage;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI
{
	/// <summary>
	/// drag-n-drop via GUI legacy
	/// </summary>
	public static class InventoryItemDropper
	{
		/// <summary>
		/// Moves equipment between storage and a unit when an InventoryItem is dropped. A drag
		/// succeeds only if a unit can be found, either from the dragged item or from the slot it
		/// was dropped on. Equipment that is already on a unit can only go back to storage, by
		/// dropping it on an inventory page. Storage equipment is equipped only for slot drops, in
		/// one of three ways: into an empty type slot, as a top-up of the same item, or as a swap
		/// for different gear.
		/// </summary>
		public static bool TryDropSlotRecipiient(DragItemBase draggedItem, DragItemBase interactedItem)
		{
			return TryDrop(draggedItem, interactedItem, true);
		}

		public static bool TryDropStorageRecipiient(DragItemBase draggedItem, DragItemBase interactedItem)
		{
			return TryDrop(draggedItem, interactedItem, false);
		}

		private static bool IsEquipOrUnequipPossible(DragItemBase draggedItem, DragItemBase interactedItem)
		{
			var draggedSlot = draggedItem as InventoryItem;
			if (draggedSlot == null)
			{
				return false;
			}

			return GetUnit(draggedSlot, interactedItem) != null;
		}

		private static Unit GetUnit(InventoryItem draggedSlot, DragItemBase interactedItem)
		{
			var interactedSlot = interactedItem as InventoryItem;

			Unit unit = draggedSlot.Unit;
			if (unit == null && interactedSlot != null)
			{
				unit = interactedSlot.Unit; // eg: dragging from inventory to grinder
			}

			return unit;
		}

		private static bool TryDrop(DragItemBase draggedItem, DragItemBase interactedItem, bool slotRecipient)
		{
			var draggedSlot = draggedItem as InventoryItem;
			if (draggedSlot == null)
			{
				return false;
			}

			if (!IsEquipOrUnequipPossible(draggedItem, interactedItem))
			{
				return false;
			}

			// Equipment already worn takes the unequip path, and only a drop on an
			// InventoryPageControl counts.
			bool isEquipmentOnUnit = draggedSlot.IsEquipmentOnUnit();
			if (isEquipmentOnUnit)
			{
				if (interactedItem.GetComponent<InventoryPageControl>() == null)
				{
					return false;
				}

				return TryDropToStore(draggedSlot);
			}

			// Storage drops never equip, so those drags return false unless they were equipped
			// here.
			if (slotRecipient && TryDropItemOnUnit(draggedSlot, GetUnit(draggedSlot, interactedItem)))
			{
				return true;
			}

			return false;
		}

		private static bool TryDropItemOnUnit(InventoryItem draggedSlot, Unit unit)
		{
			var equipment = draggedSlot.StoredItem as StoredEquipment;
			if (equipment == null)
			{
				return false;
			}

			UnitEquipmentContainer unitEquipment = unit.GetEquipmentContainer();

			// At most one full unit stack moves. For example, with a max stack of 5 and 8 items in
			// storage, 5 move.
			int stackSize = Math.Min(equipment.Description.MaxUnitStackSize, equipment.Count);

			if (!unitEquipment.HasEquipment(equipment.Description.Type))
			{
				if (UnitAccessoriesSlots.IsAccessory(equipment.Description.Type))
				{
					// An accessory needs a slot that accepts its type at index 0 and that is open.
					if (!unit.GetAccessories().SlotAccepted(equipment.Description.Type, 0) || !unit.GetAccessories().IsOpen(equipment.Description.Type))
					{
						return false;
					}
				}

				MoveEquipmentToUnitOperator.Perform(unit, equipment, stackSize);

				return true;
			}

			if (unitEquipment.HasEquipment(equipment))
			{
				UnitEquipment unitEquip = unitEquipment.GetEquipment(equipment);
				// Tops up an existing stack. For example, with 3 worn and a max of 5, only 2 move.
				// This returns true even when the stack is already full and nothing moves.
				stackSize = Math.Min(stackSize, equipment.Description.MaxUnitStackSize - unitEquip.Count);
				if (stackSize > 0)
				{
					MoveEquipmentToUnitOperator.Perform(unit, equipment, stackSize);
				}
				return true;
			}

			UnitEquipment eqSlot = unitEquipment.GetEquipment(equipment.Description.Type);
			// Different equipment of the same type replaces the worn item only if both CanEquip
			// and CanChange allow it.
			if (unitEquipment.CanEquip(equipment) && unitEquipment.CanChange(equipment))
			{
				MoveEquipmentToUnitOperator.Perform(unit, eqSlot, equipment, stackSize);

				return true;
			}

			return false;
		}

		private static bool TryDropToStore(InventoryItem draggedSlot)
		{
			var equipment = draggedSlot.StoredItem as StoredEquipment;
			if (equipment == null)
			{
				return false;
			}

			Unit unit = draggedSlot.Unit;
			UnitEquipmentContainer unitEquipment = unit.GetEquipmentContainer();
			UnitEquipment eqSlot = unitEquipment.GetEquipment(equipment);
			// The whole count of the dragged equipment goes back to storage.
			MoveEquipmentToStorageOperator.Perform(draggedSlot.Unit, eqSlot, equipment.Count);

			return true;
		}
	}
}
