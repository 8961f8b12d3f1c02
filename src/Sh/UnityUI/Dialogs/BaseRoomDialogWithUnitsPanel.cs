/*
 * Base room dialog that adds a unit management panel and moves units into the dialog's room by
 * drag and drop. Init creates the panel and hooks up its drop callback and show/hide events. A
 * valid drop goes through TrySwapWorkers, which puts the dragged unit to work in this room and
 * moves the unit it was dropped on into the room the dragged unit left. The panel is refreshed
 * once a swap completes.
 */
using UnityEngine;
using Sh.Rooms;
using Sh.Units;

namespace Sh.UnityUI.Dialogs
{
    public class BaseRoomDialogWithUnitsPanel : BaseRoomDialog
    {
        [SerializeField]
        UnitManagementPanel _unitsPanelPrafab = default;

        protected UnitManagementPanel _unitsPanel;

        protected override void Init()
        {
            // The panel is created as a child of the dialog. RefreshUnits uses _unitsPanel, so
            // Init must run first.
            _unitsPanel = Instantiate(_unitsPanelPrafab, transform, false);
            _unitsPanel.SetUnitDropAction(OnUnitDrop);
            _unitsPanel.OnShowUnits += OnShowUnitsPanel;
            _unitsPanel.OnHideUnits += OnHideUnitsPanel;
        }

        protected virtual void RefreshUnits()
        {
            _unitsPanel.Refresh();
        }

        protected virtual void OnShowUnitsPanel()
        {
        }

        protected virtual void OnHideUnitsPanel()
        {
        }

        protected virtual bool IsSlotsSuitableToDrop(UnitSlot draggedSlot, UnitSlot interactedSlot)
        {
            // By default, a drop onto a slot of the management panel itself is refused.
            return interactedSlot.GetSlotType() != UnitSlot.UnitSlotType.UnitManagemantPanel;
        }
        protected virtual bool OnUnitDrop(DragItemBase draggedItem, DragItemBase interactedItem)
        {
            var draggedSlot = draggedItem as UnitSlot;
            var interactedSlot = interactedItem as UnitSlot;

            if (null == draggedSlot || null == interactedSlot ||
                !IsSlotsSuitableToDrop(draggedSlot, interactedSlot))
            {
                return false;
            }

            TryDropUnitToSlot(draggedSlot, interactedSlot);

            // False is returned whether or not a swap was started; the outcome is handled in
            // TryDropUnitToSlot's completion callback.
            return false;
        }

        protected virtual void OnCompleteDrop(UnitSlot draggedSlot, UnitSlot interactedSlot)
        {
        }

        protected void TryDropUnitToSlot(UnitSlot draggedSlot, UnitSlot interactedSlot)
        {
            var draggedUnit = draggedSlot.GetUnit();
            var interactedUnit = interactedSlot.GetUnit();

            TrySwapWorkers(draggedUnit, interactedUnit, () =>
            {
                OnCompleteDrop(draggedSlot, interactedSlot);
                draggedSlot.SetDropAction(null);

                RefreshUnits();
            });
        }

        void TryAssignNewWork(Unit unit, RoomBase newWorkingRoom)
        {
            if (newWorkingRoom == null)
            {
                // With no target room, the unit goes to this dialog's room. So when the dragged
                // unit had no workplace, the interacted unit is put back here if a place is free.
                newWorkingRoom = room;
            }

            if (unit == null || newWorkingRoom == null || newWorkingRoom.GetWorkers().Full() ||
                !UnitDropper.CanDrop(unit, newWorkingRoom))
            {
                return;
            }

            unit.GetWorker().AssignNewWork(newWorkingRoom.GetWorkers());
        }

        void TryRemoveFromWork(Unit unit, System.Action onComplete)
        {
            var removeUnitFromWorkAndCompete = new System.Action(() =>
            {
                if (unit != null)
                {
                    unit.GetWorker().RemoveFromWork();
                }

                if (onComplete != null)
                {
                    onComplete();
                }
            });

            // When TryAskContinueProcessInRoom returns true, the player has been asked, and
            // removal and onComplete run only if they confirm. Otherwise removal runs at once. A
            // null unit still reaches onComplete.
            if (UnitDropper.TryAskContinueProcessInRoom(unit, (result) =>
                {
                    if (!result)
                    {
                        return;
                    }

                    removeUnitFromWorkAndCompete();
                }))
            {
                return;
            }

            removeUnitFromWorkAndCompete();
        }

        protected virtual void TrySwapWorkers(
            Unit draggedUnit,
            Unit interactedUnit,
            System.Action onComplete)
        {
            var draggedUnitWorkingRoom =
                draggedUnit == null || !draggedUnit.GetWorker().Working
                    ? null
                    : draggedUnit.GetWorker().CurrentWorkingRoom.GetRoom();

            var canDropInteractedToRoom = interactedUnit == null
                || draggedUnitWorkingRoom == null
                || UnitDropper.CanDrop(interactedUnit, draggedUnitWorkingRoom);
            var canDropDraggedToRoom = draggedUnit != null && UnitDropper.CanDrop(draggedUnit, room);

            // Nothing happens if either unit cannot work in its destination, or if the dragged
            // unit already works in this room.
            if (!canDropInteractedToRoom
                || !canDropDraggedToRoom
                || room.GetWorkers().Contains(draggedUnit))
            {
                return;
            }

            // Both units are removed before either is assigned, so each frees its place first.
            // Declining either confirmation stops the chain, and onComplete never runs.
            TryRemoveFromWork(draggedUnit, () =>
            {
                TryRemoveFromWork(interactedUnit, () =>
                {
                    TryAssignNewWork(draggedUnit, room);
                    TryAssignNewWork(interactedUnit, draggedUnitWorkingRoom);

                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
            });
        }
    }
}
