using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// Workshop room info dialog showing worker slots beside the shared units panel. Init, after
    /// the base setup, reads the workshop state and prepares the panel. The panel prefers the
    /// ALCHEMIST stat and shows the room description with extra workshop content. Init then builds
    /// the slots and the fighter value range label. RecreateSlots builds MaxWorkers slots and fills
    /// the first ones with current workers. Clicking a slot selects only that slot and shows its
    /// unit in the panel. A drop loads the dragged unit into the target slot. RefreshUnits rebuilds
    /// the slots and refreshes the panel. Hiding the panel clears every slot selection.
    /// </summary>
    public class WorkshopRoomInfoDialog : Dialogs.BaseRoomDialogWithUnitsPanel {

        [SerializeField]
        private RectTransform _unitsGrid;

        [SerializeField]
        private UnitSlot _unitSlotPrefab;

        [SerializeField]
        private CustomDescriptionWorkshopContent _customWorkshopDescription;

        [SerializeField]
        private Text _fighterValueRange;

        [SerializeField]
        private Text _addWorkersHint;

        private WorkshopRoomStateHolder _workshop;
        /// <summary>
        /// Keyed by each slot's GetId; a repeated id would make Add throw during RecreateSlots.
        /// </summary>
        private readonly Dictionary<int, UnitSlot> _slots = new Dictionary<int, UnitSlot>();

        private const UnitStat WorkshopUnitStat = UnitStat.ALCHEMIST;
        
        protected override void Init() {
            base.Init();
            _workshop = room.GetComponent<WorkshopRoomStateHolder>();
            _unitsPanel.SetPreferedUnitStat( UnitStat.ALCHEMIST, false );
            _unitsPanel.SetRoomDescription( Localization.Get(room.Room.LongDescription) );
            CustomDescriptionWorkshopContent customWorkshopDescription = 
                Instantiate( _customWorkshopDescription );
            customWorkshopDescription.Init( _workshop );
            _unitsPanel.SetCustomRoomDescriptionContent( customWorkshopDescription.gameObject );
            RecreateSlots();
            InitStatsRange();
        }

        private void InitStatsRange() {
            // Only the first element group counts, and the list must hold at least one group.
            CraftRules.Types.CraftElementGroup firstGroup = _workshop.ActiveCraftRules.ElementGroupsList[0];
            // Range is the lowest Min and highest Max over the group's elements, e.g. ranges 3–8
            // and 5–12 give "3 - 12"; with no elements the label shows int.MaxValue and
            // int.MinValue unchanged.
            int min = int.MaxValue;
            int max = int.MinValue;
            foreach ( CraftRules.Types.CraftElement element in firstGroup.ElementsList ) {
                if ( min > element.SuitableFighterValue.Min ) {
                    min = element.SuitableFighterValue.Min;
                }
                if ( max < element.SuitableFighterValue.Max ) {
                    max = element.SuitableFighterValue.Max;
                }
            }
            _fighterValueRange.text = string.Format( "{0} - {1}", min, max );
        }
        
        private void RecreateSlots() {
            // Selection is cleared before the old slots are destroyed.
            _unitsPanel.DeselectUnit();
            _slots.Clear();
            UIUtils.DestroyChildren(_unitsGrid);
            // Workers are copied into a list so they can be counted and indexed by slot position.
            IList<Unit> workers = room.GetWorkers().ToList();
            _addWorkersHint.gameObject.SetActive( workers.Count == 0 );
            for (int i = 0; i < room.Room.MaxWorkers; i++) {
                UnitSlot slot = Instantiate(_unitSlotPrefab);
                // Example: MaxWorkers 3 with one worker fills slot 1 and leaves slots 2 and 3
                // empty.
                Unit unit = i < workers.Count ? workers[i] : null;

                slot.Init(unit, UnitSlot.UnitSlotType.WorkersContainerView );
                if ( unit != null ) {
                    slot.SetStatValue( UnitStat.ALCHEMIST );
                }
                // Slot ids are 1-based.
                slot.SetSlotId( i + 1 );
                slot.SetDraggable( false );
                slot.SetClickAction( OnSlotSelected );
                slot.SetDropAction( OnUnitDrop );

                slot.transform.SetParent(_unitsGrid.transform, false);
                _slots.Add(slot.GetId(), slot);
                slot.SetDraggable( false );
            }
        }

        /// <summary>
        /// Selects only the clicked slot; _slots[slotId] throws if the id is not in the map.
        /// </summary>
        private void OnSlotSelected( int slotId ) {
            foreach ( var keyValue in _slots ) {
                if ( keyValue.Key == slotId ) {
                    keyValue.Value.SelectSlot();
                } else {
                    keyValue.Value.UnSelectSlot();
                }
            }
            _unitsPanel.ShowUnits();
            _unitsPanel.SetSelectedUnit( _slots[ slotId ].GetUnitId() );
        }
        
        /// <summary>
        /// The target slot takes the dragged unit and shows its ALCHEMIST value.
        /// </summary>
        protected override void OnCompleteDrop(UnitSlot draggedSlot, UnitSlot interactedSlot) {
            interactedSlot.Init( draggedSlot.GetUnit(), UnitSlot.UnitSlotType.WorkersContainerView );
            interactedSlot.SetStatValue( UnitStat.ALCHEMIST );
        }

        /// <summary>
        /// Slots are rebuilt before the panel refreshes, so the panel refresh runs after the new
        /// slots exist.
        /// </summary>
        protected override void RefreshUnits() {
            RecreateSlots();
            _unitsPanel.Refresh();
        }
        
        protected override void OnHideUnitsPanel() {
            foreach ( var keyValue in _slots ) {
                keyValue.Value.UnSelectSlot();
            }
        }
    }
}
