using Sh.Rooms;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// One breeding pair of a living room: two unit slots sharing the pair's id, and the pair of
    /// breeders they show when both are set.
    /// </summary>
    public class BreedingPairView : MonoBehaviour
    {
        [SerializeField] private UnitSlotLivingRoom _firstSlot;
        [SerializeField] private UnitSlotLivingRoom _secondSlot;
        [SerializeField] private int _pairId;

        private BreedersPair _breeders;

        public int GetPairId()
        {
            return _pairId;
        }

        public BreedersPair GetBreeders()
        {
            return _breeders;
        }

        public bool IsFull()
        {
            return !_firstSlot.IsEmpty() && !_secondSlot.IsEmpty();
        }

        /// <summary>
        /// The unit in the other slot of the pair than the given one.
        /// </summary>
        public Unit GetOppositeUnit(Unit unit)
        {
            return _firstSlot.GetUnitId() == unit.Id ? _secondSlot.GetUnit() : _firstSlot.GetUnit();
        }

        /// <summary>
        /// Shows a pair of breeders: the male in the first slot, the female in the second.
        /// </summary>
        public void InitializePair(BreedersPair pair)
        {
            _breeders = pair;
            SetUnits(pair != null ? pair.Male : null, pair != null ? pair.Female : null);
        }

        /// <summary>
        /// Puts newUnit in the slot of oldUnit; the pair is no longer the one shown before.
        /// </summary>
        public void Replace(Unit oldUnit, Unit newUnit)
        {
            _breeders = null;
            if (_firstSlot.GetUnitId() == oldUnit.Id)
            {
                SetUnits(newUnit, _secondSlot.GetUnit());
            }
            else
            {
                SetUnits(_firstSlot.GetUnit(), newUnit);
            }
        }

        /// <summary>
        /// Empties the pair and puts the unit in the slot with the given slot id.
        /// </summary>
        public void Reset(Unit unit, int slotId)
        {
            _breeders = null;
            SetUnits(_firstSlot.GetId() == slotId ? unit : null, _secondSlot.GetId() == slotId ? unit : null);
        }

        private void SetUnits(Unit first, Unit second)
        {
            Init(_firstSlot, first);
            Init(_secondSlot, second);
            _firstSlot.Refresh(_secondSlot);
            _secondSlot.Refresh(_firstSlot);
        }

        private void Init(UnitSlotLivingRoom slot, Unit unit)
        {
            slot.Init(unit, UnitSlot.UnitSlotType.WorkersContainerView);
            slot.SetPairId(_pairId);
        }
    }
}
