/*
 * Info dialog of a spell factory room. It shows a capacity bar that compares the battle slots of
 * the current grade with those of the maximum grade, above a strip of worker slots. Init creates
 * the bar and the worker panel before base.Init, then sets the description and the capacity and
 * builds the slots. RecreateSlots gives each worker place in the room one slot, fills the first
 * ones with the workers in GetWorkers order, and stores every slot in _slots under its id.
 * Selecting a slot selects it alone and opens the units panel on its unit.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms.SpellFactory;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.Units;
using UnityEngine;
using Sh.UnityUI.Dialogs.Components;

namespace Sh.UnityUI.Dialogs
{
	public class SpellFactoryRoomInfoDialog : BaseRoomDialogWithUnitsPanel
	{
		[SerializeField]
		private UnitReductionTimeSlot _unitSlotPrefab;

		[SerializeField]
		private CapacityProgressBarPanel _capacityProgressPrefab;

		[SerializeField]
		private RoomInfoUnitsPanel _infoUnitsPanelPrefab;

		[SerializeField]
		private Sprite _progressIcon;

		private const UnitStat _prefrerredUnitStat = UnitStat.ALCHEMIST;

		private CapacityProgressBarPanel _capacityProgress;

		private RoomInfoUnitsPanel _infoUnitsPanel;

		private readonly Dictionary<int, UnitSlot> _slots = new Dictionary<int, UnitSlot>();

		protected override void Init()
		{
			// Both panels are created before base.Init, while _unitsPanel is only used after
			// base.Init returns.
			_capacityProgress = Object.Instantiate(_capacityProgressPrefab, base.transform, false);
			_capacityProgress.SetLabelLID("LID.Window.SpelRoomInfo.MaxCount");
			_capacityProgress.SetIcon(_progressIcon, 0);
			_infoUnitsPanel = Object.Instantiate(_infoUnitsPanelPrefab, base.transform, false);
			_infoUnitsPanel.SetHintText("LID.SpellFactoryDialog.AddWorkersHint");
			base.Init();
			_unitsPanel.SetRoomDescription(Localization.Get(base.room.Room.LongDescription));
			SpellFactoryArticle article = base.room.Room.GetExtension<SpellFactoryArticle>(SpellFactoryArticle.Ext);
			// Each grade's capacity comes from its SpellFactoryArticle extension, and the maximum
			// from the room's highest grade.
			SpellFactoryArticle maxArticle = DataHelper.GetRoomMaxGrade(base.room.Room).GetExtension<SpellFactoryArticle>(SpellFactoryArticle.Ext);
			int battleSlotsCount = article.BattleSlotsCount;
			int maxBattleSlotsCount = maxArticle.BattleSlotsCount;
			// For example, 4 battle slots now and 10 at the maximum grade show the bar at 4 of 10
			// with the label "4".
			_capacityProgress.SetProgress(maxBattleSlotsCount, battleSlotsCount);
			_capacityProgress.SetValue(StringUtils.FormatInt(battleSlotsCount));
			RecreateSlots();
		}

		private void RecreateSlots()
		{
			// The panel's selection is cleared because the slots that could have set it are
			// destroyed below.
			_unitsPanel.DeselectUnit();
			_slots.Clear();
			UIUtils.DestroyChildren(_infoUnitsPanel.Container);
			IList<Unit> list = base.room.GetWorkers().ToList();
			_infoUnitsPanel.ShowWorkersHint(list.Count == 0);
			// One slot is made per place. For example, MaxWorkers 2 with no workers gives two
			// empty slots and shows the add-workers hint.
			for (int i = 0; i < base.room.Room.MaxWorkers; i++)
			{
				UnitReductionTimeSlot unitReductionTimeSlot = Object.Instantiate(_unitSlotPrefab, _infoUnitsPanel.Container, false);
				Unit unit = ((i < list.Count) ? list[i] : null);
				unitReductionTimeSlot.Init(unit, UnitSlot.UnitSlotType.WorkersContainerView, false);
				if (unit != null)
				{
					unitReductionTimeSlot.SetStatValue(UnitStat.ALCHEMIST);
				}
				// Slot ids start at 1. _slots is keyed by GetId(), which OnSlotSelected uses to
				// look up the clicked slot.
				unitReductionTimeSlot.SetSlotId(i + 1);
				unitReductionTimeSlot.SetDraggable(false);
				unitReductionTimeSlot.SetClickAction(OnSlotSelected);
				unitReductionTimeSlot.SetDropAction(OnUnitDrop);
				_slots.Add(unitReductionTimeSlot.GetId(), unitReductionTimeSlot);
				unitReductionTimeSlot.SetDraggable(false);
			}
		}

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
			// Indexing _slots throws KeyNotFoundException if slotId is not among the current
			// slots.
			_unitsPanel.SetSelectedUnit(_slots[slotId].GetUnitId());
		}

		protected override void OnCompleteDrop(UnitSlot draggedSlot, UnitSlot interactedSlot)
		{
			// The target slot is bound to the dropped unit and shows its ALCHEMIST stat, as filled
			// slots do in RecreateSlots.
			interactedSlot.Init(draggedSlot.GetUnit(), UnitSlot.UnitSlotType.WorkersContainerView, false);
			interactedSlot.SetStatValue(UnitStat.ALCHEMIST);
		}

		protected override void RefreshUnits()
		{
			// Slots are rebuilt before the units panel refreshes, so the panel's selection has
			// already been cleared.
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
