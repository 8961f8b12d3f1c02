/*
 * Builds the worker-slot strip of a spell upgrade room's info dialog. Init creates the slots
 * container, runs base.Init, and then fills the units panel and the slots. RecreateSlots throws
 * away every slot and makes one per worker place in the room, storing each in _slots under its id.
 * Clicking a slot selects only that slot and points the units panel at its unit. RefreshUnits
 * rebuilds the slots, and hiding the units panel unselects all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Sh;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.Units;
using UnityEngine;
using UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Components;

namespace Scripts.UnityUI.Dialogs
{
	public class SpellUpgradeRoomInfoDialog : BaseRoomDialogWithUnitsPanel
	{
		[SerializeField]
		private UnitReductionTimeSlot _unitSlotPrefab;

		[SerializeField]
		private RoomInfoUnitsPanel _slotsContainerPrefab;

		private const UnitStat PrefrerredUnitStat = UnitStat.ALCHEMIST;

		private RoomInfoUnitsPanel _slotsContainer;

		private readonly Dictionary<int, UnitSlot> _slots = new Dictionary<int, UnitSlot>();

		protected override void Init()
		{
			// The container is created before base.Init, while _unitsPanel is only used after
			// base.Init returns.
			_slotsContainer = Object.Instantiate(_slotsContainerPrefab, base.transform, false);
			_slotsContainer.SetHintText("LID.SpellUpgradeRoomInfoDialog.AddWorkersHint");
			base.Init();
			_unitsPanel.SetRoomDescription(Localization.Get(base.room.Room.LongDescription));
			RecreateSlots();
		}

		private void RecreateSlots()
		{
			// The panel's selection is cleared because the slots that could have set it are
			// destroyed just below.
			_unitsPanel.DeselectUnit();
			_slots.Clear();
			UIUtils.DestroyChildren(_slotsContainer.Container);
			IList<Unit> list = base.room.GetWorkers().ToList();
			_slotsContainer.ShowWorkersHint(list.Count == 0);
			// One slot is made per place, filled or not. For example, with MaxWorkers 3 and one
			// worker, slot 1 holds that worker and slots 2 and 3 stay empty.
			for (int i = 0; i < base.room.Room.MaxWorkers; i++)
			{
				UnitReductionTimeSlot unitReductionTimeSlot = Object.Instantiate(_unitSlotPrefab, _slotsContainer.Container, false);
				Unit unit = ((i < list.Count) ? list[i] : null);
				unitReductionTimeSlot.Init(unit, UnitSlot.UnitSlotType.WorkersContainerView, false);
				if (unit != null)
				{
					unitReductionTimeSlot.SetStatValue(UnitStat.ALCHEMIST);
				}
				// Slot ids start at 1. _slots is keyed by GetId(), and OnSlotSelected looks up the
				// same key.
				unitReductionTimeSlot.SetSlotId(i + 1);
				unitReductionTimeSlot.SetDraggable(false);
				unitReductionTimeSlot.SetClickAction(OnSlotSelected);
				unitReductionTimeSlot.SetDropAction(OnUnitDrop);
				_slots.Add(unitReductionTimeSlot.GetId(), unitReductionTimeSlot);
				unitReductionTimeSlot.SetDraggable(false);
			}
		}

		/// <summary>
		/// Exactly one slot ends up selected. Indexing _slots throws KeyNotFoundException if slotId
		/// was never added.
		/// </summary>
		private void OnSlotSelected(int slotId)
		{
			foreach (KeyValuePair<int, UnitSlot> slot in _slots)
			{
				if (slot.Key == slotId)
				{
					slot.Value.SelectSlot();
				}
				else
				{
					slot.Value.UnSelectSlot();
				}
			}
			_unitsPanel.ShowUnits();
			_unitsPanel.SetSelectedUnit(_slots[slotId].GetUnitId());
		}

		protected override void OnCompleteDrop(UnitSlot draggedSlot, UnitSlot interactedSlot)
		{
			// The target slot is bound to the dragged unit and shows its ALCHEMIST stat, as filled
			// slots do in RecreateSlots.
			interactedSlot.Init(draggedSlot.GetUnit(), UnitSlot.UnitSlotType.WorkersContainerView, false);
			interactedSlot.SetStatValue(UnitStat.ALCHEMIST);
		}

		protected override void RefreshUnits()
		{
			RecreateSlots();
			_unitsPanel.Refresh();
		}

		protected override void OnHideUnitsPanel()
		{
			foreach (KeyValuePair<int, UnitSlot> slot in _slots)
			{
				slot.Value.UnSelectSlot();
			}
		}
	}
}
