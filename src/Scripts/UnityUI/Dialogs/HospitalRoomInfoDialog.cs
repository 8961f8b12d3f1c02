/*
 * Shows a hospital room's info: a bar comparing the room's heal rate with its top grade's rate,
 * and one slot per worker place. Init creates the bar and the slot container before running the
 * base setup, then builds the slots and fills the bar. RefreshUnits rebuilds the slots whenever
 * units change. Slots are keyed in _slots by the id each one reports, and selection uses that id
 * to highlight one slot and preselect its unit in the units panel.
 */
using System.Collections.Generic;
using System.Linq;
using Sh;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using UnityEngine;
using Sh.UnityUI.Dialogs.Components;

namespace Scripts.UnityUI.Dialogs
{
    public class HospitalRoomInfoDialog : BaseRoomDialogWithUnitsPanel
    {
        [SerializeField] private RoomInfoUnitsPanel _slotsContainerPrefab;
        [SerializeField] private CapacityProgressBarPanel _capacityProgressPrefab;
        [SerializeField] private UnitSlot _unitSlotPrefab;
        [SerializeField] private Sprite _progressIcon;
        
        private CapacityProgressBarPanel _capacityProgress;
        private RoomInfoUnitsPanel _slotsContainer;
        /// <summary>
        /// Maps slot id to slot view; it is cleared and refilled on every rebuild, so no stale ids
        /// remain.
        /// </summary>
        private readonly IDictionary<int, UnitSlot> _slots = new Dictionary<int, UnitSlot>();

        protected override void Init()
        {
            _capacityProgress =
                Instantiate(_capacityProgressPrefab, transform, false);
            _capacityProgress.SetIcon(_progressIcon);
            _slotsContainer = Instantiate(_slotsContainerPrefab, transform, false);
            _slotsContainer.ShowWorkersHint(false);
            
            base.Init();
            
            _unitsPanel.SetRoomDescription(Localization.Get(room.Room.LongDescription));
            
            RecreateSlots();
            SetProgress();
        }
        
        private void SetProgress()
        {
            Room maxLevelRoom = DataHelper.GetRoomMaxGrade(room.Room);
            var currentHealPerInterval = room.Room.HealSettings.Value / room.Room.HealSettings.Interval;
            var maxLevelHealPerInterval = maxLevelRoom.HealSettings.Value / maxLevelRoom.HealSettings.Interval;
            _capacityProgress.SetProgress(maxLevelHealPerInterval, currentHealPerInterval);

            // The text is the current rate with a plus sign, followed by a localized suffix; for
            // example, a rate of 4 gives "+4" and then the suffix.
            _capacityProgress.SetTextValue($"+{StringUtils.FormatInt(currentHealPerInterval)} {Localization.Get("LID.Widnow.Hospital.HealInSec")}");
        }

        private void RecreateSlots()
        {
            // The selection is dropped first because the slots it may refer to are about to be
            // destroyed.
            _unitsPanel.DeselectUnit();
            
            _slots.Clear();
            UIUtils.DestroyChildren(_slotsContainer.Container);

            var units = room.GetWorkers().ToList();
            int maxWorkers = room.Room.MaxWorkers;
            
            // Builds one slot per MaxWorkers place. Workers fill the slots in list order and the
            // remaining places show an add-worker marker. With 3 places and 1 worker, slot 1 holds
            // the worker and slots 2 and 3 are empty. Workers beyond MaxWorkers get no slot.
            for (int i = 0; i < maxWorkers; i++)
            {
                var slot = Instantiate(_unitSlotPrefab);
                // Slot ids count from 1, not 0.
                slot.SetSlotId(i + 1);
                if (i <= units.Count-1)
                {
                    var unit = units[i];
                    slot.Init(unit, UnitSlot.UnitSlotType.WorkersContainerView, false);
                }
                else
                {
                    slot.Init(null, UnitSlot.UnitSlotType.WorkersContainerView, false);
                    slot.ShowAddWorker(true);
                }
                slot.SetDraggable(false);
                slot.SetClickAction(OnSlotSelected);
                slot.SetDropAction(OnUnitDrop);
                slot.transform.SetParent(_slotsContainer.Container, false);
                // Dictionary.Add throws if two slots report the same id.
                _slots.Add(slot.GetId(), slot);
            }
        }
        
        protected override void RefreshUnits()
        {
            RecreateSlots();
            _unitsPanel.Refresh();
        }
        
        protected override void OnHideUnitsPanel()
        {
            foreach (var kv in _slots)
            {
                kv.Value.UnSelectSlot();
            }
        }
        
        /// <summary>
        /// Only the target slot is refilled with the dropped unit; the dragged slot is left
        /// unchanged.
        /// </summary>
        protected override void OnCompleteDrop(UnitSlot draggedSlot, UnitSlot interactedSlot)
        {
            interactedSlot.Init(draggedSlot.GetUnit(), UnitSlot.UnitSlotType.WorkersContainerView, false);
        }
            
        /// <summary>
        /// Highlights the chosen slot, clears every other slot, then opens the units panel with
        /// this slot's unit preselected. An id that is not in _slots throws KeyNotFoundException.
        /// </summary>
        private void OnSlotSelected(int slotId)
        {
            var slot = _slots[slotId];
            slot.SelectSlot();
            List<UnitSlot> items = _slots.Values.ToList();
            IList<UnitSlot> list = items.Where(item => item.GetId() != slotId).ToList();
            foreach (var unitSlot in list)
            {
                unitSlot.UnSelectSlot();
            }
            _unitsPanel.ShowUnits();
            _unitsPanel.SetSelectedUnit(slot.GetUnitId());
        }
    }
}
