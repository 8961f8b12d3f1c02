/*
 * Handles dropping one living-room unit slot onto another so that breeding partners are swapped.
 * CompleteDrop resolves both slots to their BreedingPairView by pair id. It drops the case where
 * both slots share a pair and the case where the target pair is incomplete. TryReplaceUnit then
 * checks that the partner staying in the target pair can breed with the dragged unit. The
 * living-room state rebuilds the pairs through ReplaceBreeders, and the views are updated from the
 * pairs it returns. Init must supply the pair views before any drop is handled.
 */
using System.Collections.Generic;
using Sh.Rooms;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI
{
    public class BreedingPairMaker
    {
        private readonly RoomBase _roomBase;
        private readonly LivingRoomStateHolder _livingRoom;
       
        /// <summary>
        /// Must be set by Init before any drop, because GetPairFromSlot iterates it.
        /// </summary>
        private IList<BreedingPairView> _pairs;

        public BreedingPairMaker(RoomBase room)
        {
            _roomBase = room;
            _livingRoom = _roomBase.GetLivingRoom();
        }
        
        public void Init(IList<BreedingPairView> pairs)
        {
            _pairs = pairs;
        }
        
        public void CompleteDrop(UnitSlot draggedSlot, UnitSlot interactedSlot)
        {
            var draggedLivingSlot = draggedSlot as UnitSlotLivingRoom;
            var interactedLivingSlot = interactedSlot as UnitSlotLivingRoom;
            // Drops that involve slots which are not living-room slots are ignored.
            if (draggedLivingSlot == null || interactedLivingSlot == null)
            {
                return;
            }

            var interactedPair = GetPairFromSlot(interactedLivingSlot);
            var draggedPair = GetPairFromSlot(draggedLivingSlot);
            if (interactedPair == null || draggedPair == null)
            {
                return;
            }

            // Nothing happens when both slots are in the same pair, when the target pair lacks two
            // members, or when it has no breeders record.
            if (interactedPair.GetPairId() == draggedPair.GetPairId() || !interactedPair.IsFull() || interactedPair.GetBreeders() == null)
            {
                return;
            }

            TryReplaceUnit(draggedLivingSlot, interactedLivingSlot, interactedPair);
        }

        /// <summary>
        /// Linear search by pair id; returns the first match, or null if none matches.
        /// </summary>
        private BreedingPairView GetPairFromSlot(UnitSlotLivingRoom slot)
        {
            foreach (var pair in _pairs)
            {
                if (pair.GetPairId() == slot.GetPairId())
                {
                    return pair;
                }
            }

            return null;
        }

        private static bool IsUnitReadyToBreeding(Unit unit)
        {
            return !unit.IsPregnant() && unit.IsBreedingAvailable();
        }
        
        /// <summary>
        /// A valid pair needs two distinct units of different sex, neither one pregnant and both
        /// breeding-available.
        /// </summary>
        private static bool CanMakePair(Unit first, Unit second)
        {
            return first != null && second != null &&
                   first.Id != second.Id && first.Sex != second.Sex &&
                   IsUnitReadyToBreeding(first) && IsUnitReadyToBreeding(second);
        }

        private void TryReplaceUnit(UnitSlotLivingRoom draggedSlot, UnitSlotLivingRoom interactedSlot,
            BreedingPairView interactedPair)
        {
            if (draggedSlot.GetUnit() == null || interactedSlot.GetUnit() == null)
            {
                return;
            }

            // The unit that stays in the target pair is the one opposite the displaced unit, and
            // it must be able to pair with the dragged unit.
            var interactedUnit = interactedPair.GetOppositeUnit(interactedSlot.GetUnit());
  
            if (!CanMakePair(interactedUnit, draggedSlot.GetUnit()))
            {
                return;
            }
            
            // The dragged unit's own pair view is touched only when that unit is one of this
            // room's workers.
            var draggedUnitIsWorker = _roomBase.GetWorkers().Contains(draggedSlot.GetUnit());

            Unit draggedUnitNewOppositeUnit = null;
            
            if (draggedUnitIsWorker)
            {
                BreedingPairView draggedPair = GetPairFromSlot(draggedSlot);
    
                // If the dragged unit's pair is full, its old partner is passed on so the living
                // room can re-pair it; otherwise null is passed.
                if (draggedPair.IsFull())
                {
                    draggedUnitNewOppositeUnit = draggedPair.GetOppositeUnit(draggedSlot.GetUnit());
                }
            }

            BreedersPair interactedNewPair, draggedNewPair;
            
            // Returns the new target pair and, through the second out value, a possibly null new
            // pair for the dragged unit's old side.
            _livingRoom.ReplaceBreeders(draggedSlot.GetUnit(), draggedUnitNewOppositeUnit, 
                interactedSlot.GetUnit(), interactedUnit, out interactedNewPair, out draggedNewPair);

            
            if (draggedUnitIsWorker)
            {
                BreedingPairView draggedPair = GetPairFromSlot(draggedSlot);
    
                // When no new pair comes back for the old side, the displaced unit takes the
                // dragged unit's place in that view. It is swapped in if the view was full, or
                // reset into the dragged slot's id if it was not.
                if (draggedNewPair != null)
                {
                    draggedPair.InitializePair(draggedNewPair);
                }
                else
                {
                    if (draggedPair.IsFull())
                    {
                        draggedPair.Replace(draggedSlot.GetUnit(), interactedSlot.GetUnit());
                    }
                    else
                    {
                        draggedPair.Reset(interactedSlot.GetUnit(), draggedSlot.GetId());
                    }
                }
            }
            
            // The target view is always rebuilt from the pair the living room returned.
            interactedPair.InitializePair(interactedNewPair);
        }
    }
}
