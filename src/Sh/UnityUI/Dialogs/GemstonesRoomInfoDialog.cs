/*
 * Shows a gemstone room's worker slots, each displaying its unit's ALCHEMIST stat. Picking a slot
 * opens the units panel to choose a unit for it. RecreateSlots deselects, then rebuilds every slot
 * from the room's workers, and RefreshUnits runs it again whenever units change. The add-workers
 * hint appears only when the room has no workers.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;
using Sh.UnityUI.Dialogs.Components;

namespace Sh.UnityUI.Dialogs
{
    public class GemstonesRoomInfoDialog : BaseRoomDialogWithUnitsPanel
    {
        [SerializeField] private RectTransform _unitsLayout;
        [SerializeField] private UnitReductionTimeSlot _unitSlotPrefab;
        [SerializeField] private Text _addWorkersHint;

        private const UnitStat _prefrerredUnitStat = UnitStat.ALCHEMIST;

        /// <summary>
        /// Keyed by the id each slot reports after SetSlotId, and rebuilt together with the slots.
        /// </summary>
        private readonly Dictionary<int, UnitSlot> _slots = new Dictionary<int, UnitSlot>();

        protected override void Init()
        {
            base.Init();

            _unitsPanel.SetRoomDescription(Localization.Get(room.Room.LongDescription));
            
            RecreateSlots();
        }
        
        private void RecreateSlots()
        {
            _unitsPanel.DeselectUnit();
            
            _slots.Clear();
            UIUtils.DestroyChildren(_unitsLayout);

            var units = room.GetWorkers().ToList();
            _addWorkersHint.gameObject.SetActive(units.Count == 0);
            
            // Builds MaxWorkers slots. Indexes below the worker count take workers in order; later
            // slots stay empty and get no stat value. For example, MaxWorkers 4 with 2 workers
            // gives slots 1 and 2 filled and slots 3 and 4 empty.
            for (var index = 0; index < room.Room.MaxWorkers; index++)
            {
                var slot = Instantiate(_unitSlotPrefab);
                Unit unit = index >= units.Count ? null : units[index];

                slot.Init(unit, UnitSlot.UnitSlotType.WorkersContainerView, false);
                if (unit != null)
                {
                    slot.SetStatValue(UnitStat.ALCHEMIST);
                }
                slot.SetSlotId(index + 1);
                slot.SetDraggable(false);
                slot.SetClickAction(OnSlotSelected);
                slot.SetDropAction(OnUnitDrop);
                slot.transform.SetParent(_unitsLayout.transform, false);
                _slots.Add(slot.GetId(), slot);
                slot.SetDraggable(false);
            }
        }
        
        private void OnSlotSelected(int slotId)
        {
            // Exactly one slot ends up selected; the lookup after the loop throws if slotId is
            // unknown.
            foreach (var kv in _slots)
            {
                if (kv.Key == slotId)
                {
                    kv.Value.SelectSlot();
                }
                else
                {
                    kv.Value.UnSelectSlot();
                }
            }
            
            _unitsPanel.ShowUnits();
            _unitsPanel.SetSelectedUnit(_slots[slotId].GetUnitId());
        }
        
        protected override void OnCompleteDrop(UnitSlot draggedSlot, UnitSlot interactedSlot)
        {
            // The stat value is set again after Init, as RecreateSlots does for filled slots.
            interactedSlot.Init(draggedSlot.GetUnit(), UnitSlot.UnitSlotType.WorkersContainerView, false);
            interactedSlot.SetStatValue(UnitStat.ALCHEMIST);
        }

        protected override void RefreshUnits()
        {
            RecreateSlots();
            _unitsPanel.Refresh();
        }

        /// <summary>
        /// Clears every slot's highlight when the units panel hides.
        /// </summary>
        protected override void OnHideUnitsPanel()
        {
            foreach (var kv in _slots)
            {
                kv.Value.UnSelectSlot();
            }
        }
    }
}
