using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Crusade;
using Sh.UnityUI.Dialogs.Crusade.CreateSquad;
using Sh.UnityUI.Screens;
using Sh.Utils.Log;


namespace Sh.Crusade
{
    /// <summary>
    /// Manages player's crusade units, both active and reserve
    /// </summary>
    public class CrusadeUnitsManager
    {
        /// <summary>
        /// Called whenever crusade units change
        /// </summary>
        public event Action Updated;
        /// <summary>
        /// Raised with the new count of active units, only when a unit enters or leaves an active
        /// slot, not on swaps.
        /// </summary>
        public event Action<int> ActiveUnitsCountChanged;

        /// <summary>
        /// Number of active units the player may have
        /// </summary>
        public int ActiveUnitSlotCount { get; private set; }
        
        /// <summary>
        /// All unit data that was loaded on crusade start, required to acces unit information on crusade state updates
        /// </summary>
        private Dictionary<int, CrusadeUnitWrapper> _allUnits = new Dictionary<int, CrusadeUnitWrapper>();
        /// <summary>
        /// Currently active units. Key is slotIndex, value is UnitId
        /// </summary>
        private Dictionary<int, int> _activeUnits = new Dictionary<int, int>();
        /// <summary>
        /// Currently reserve units. Key is slotIndex, value is UnitId
        /// </summary>
        private Dictionary<int, int> _reserveUnits = new Dictionary<int, int>();
        
        public void Init(int slotCount, IEnumerable<CrusadeUnit> allUnits, IEnumerable<CrusadeUnitState> activeUnits, IEnumerable<CrusadeUnitState> reserveUnits)
        {
            ActiveUnitSlotCount = slotCount;
            // ToDictionary throws on a duplicate unit Id. Every unit is tagged "player" as owner.
            _allUnits = allUnits.ToDictionary(u => u.Id, u => new CrusadeUnitWrapper(u.Id, "player", u.Unit, u.AbilitiesList, u.Mercenary));
            // Runs after _allUnits is filled, because Update looks up each state's UnitId there
            // and throws on an id it does not hold.
            Update(activeUnits, reserveUnits);
        }        
        
        /// <summary>
        /// Updates crusade units from a request dailyEvents response
        /// </summary>
        public void Update(IEnumerable<CrusadeUnitState> activeUnits, IEnumerable<CrusadeUnitState> reserveUnits)
        {
            // Replaces both maps wholesale. Health is pushed into the shared wrapper as a side
            // effect of building the map, and a duplicate slot Index throws.
            _activeUnits = activeUnits.ToDictionary(u => u.Index, u =>
            {
                // UnitHealth is truncated to int by the cast.
                _allUnits[u.UnitId].UpdateHealth((int)u.UnitHealth);
                return u.UnitId;
            });
            _reserveUnits = reserveUnits.ToDictionary(u => u.Index, u =>
            {
                _allUnits[u.UnitId].UpdateHealth((int)u.UnitHealth);
                return u.UnitId;
            });
        }
        
        public int GetActiveCrusadeUnitCount()
        {
            return _activeUnits.Count;
        }

        /// <summary>
        /// Gets a list of active units. Key is slotIndex
        /// </summary>
        public Dictionary<int, CrusadeUnitWrapper> GetActiveCrusadeUnits()
        {
            // Builds a new dictionary on each call, so changing the result does not move units
            // between slots.
            return _activeUnits.Keys.ToDictionary(k => k, k => _allUnits[_activeUnits[k]]);
        }
        
        /// <summary>
        /// Gets a list of reserve units. Key is slotIndex
        /// </summary>
        public Dictionary<int, CrusadeUnitWrapper> GetReserveCrusadeUnits()
        {
            return _reserveUnits.Keys.ToDictionary(k => k, k => _allUnits[_reserveUnits[k]]);
        }
        
        /// <summary>
        /// Tries to swap two active units
        /// </summary>
        public bool TrySwapActiveUnits(int index1, int index2)
        {
            // Only fails when both slots are empty. If one is empty, the unit simply moves into
            // it.
            if (!_activeUnits.ContainsKey(index1) && !_activeUnits.ContainsKey(index2))
            {
                Logger.Error("Invalid active unit indices. Cant swap empty items");
                return false;
            }
            
            // Holds the first slot's unit id, or null when empty, before slot index1 is
            // overwritten.
            var tmp = _activeUnits.ContainsKey(index1) ? _activeUnits[index1] : (int?) null;
            
            if (_activeUnits.ContainsKey(index2))
                _activeUnits[index1] = _activeUnits[index2];
            else
                _activeUnits.Remove(index1);
            
            // A null means index1 was empty, so index2 ends up empty after the unit moves out of
            // it.
            if (tmp == null)
                _activeUnits.Remove(index2);
            else
                _activeUnits[index2] = (int)tmp;
            
            // The server command is sent after the local maps change and is not awaited, so local
            // state does not wait for the server to confirm.
            CrusadeCommands.SwapActiveCrusadeUnits(index1, index2);
            
            return true;
        }

        /// <summary>
        /// Tries to swap an active unit with another unit in a reserve
        /// </summary>
        /// <returns>True if the swap was successful, false otherwise</returns>
        public bool TrySwapActiveAndReserveUnits(int activeUnitIndex, int reservedUnitIndex)
        {
            // The reserve slot must hold a unit. An empty active slot is allowed.
            if (!_reserveUnits.ContainsKey(reservedUnitIndex))
            {
                Logger.Error("Invalid substitution unit index");
                return false;
            }

            // move unit into active slot
            if (!_activeUnits.ContainsKey(activeUnitIndex))
            {
                // Filling an empty active slot grows the active count, so only this branch raises
                // ActiveUnitsCountChanged.
                _activeUnits[activeUnitIndex] = _reserveUnits[reservedUnitIndex];
                _reserveUnits.Remove(reservedUnitIndex);
                CrusadeCommands.SwapCrusadeUnits(activeUnitIndex, reservedUnitIndex);
                ActiveUnitsCountChanged?.Invoke(_activeUnits.Count);
                return true;
            }
            
            
            // swap units
            var tmp = _activeUnits[activeUnitIndex];
            // A straight exchange keeps both counts the same, so no count event is raised.
            _activeUnits[activeUnitIndex] = _reserveUnits[reservedUnitIndex];
            _reserveUnits[reservedUnitIndex] = tmp;
            CrusadeCommands.SwapCrusadeUnits(activeUnitIndex, reservedUnitIndex);
           
            return true;
        }

        /// <summary>
        /// Tries to remove an active unit by moving it into a reserve slot. If no reserve slot is free, fails
        /// </summary>
        public bool TryRemoveActiveUnit(int activeUnitIndex, out int reserveSlotIdx)
        {
            // Set before the early return because an out parameter must be assigned on every path.
            reserveSlotIdx = 0;
            if (!_activeUnits.ContainsKey(activeUnitIndex))
                return false;
            
            var toRemove = _activeUnits[activeUnitIndex];
            _activeUnits.Remove(activeUnitIndex);
            
            // The unit goes one past the highest reserve index, never into a gap. For example,
            // reserve keys 0, 2 and 5 give slot 6, and an empty reserve gives 0. There is no
            // limit, so this path does not fail for lack of a free slot.
            reserveSlotIdx = _reserveUnits.Count == 0 ? 0 : _reserveUnits.Keys.Max() + 1;
            _reserveUnits.Add(reserveSlotIdx, toRemove);
            CrusadeCommands.SwapCrusadeUnits(activeUnitIndex, reserveSlotIdx);
            ActiveUnitsCountChanged?.Invoke(_activeUnits.Count);
            
            return true;
        }
        
        /// <summary>
        /// Calculates power level of active units
        /// </summary>
        public int CalculateActiveUnitsPower()
        {
            // Sums only active slots. Reserve and dead units in reserve do not count, while dead
            // active units still add their Power.
            var power = 0;
            foreach (var unitId in _activeUnits.Values)
                power += _allUnits[unitId].Power;
            
            return power;
        }
        
        /// <summary>
        /// Adds a new unit, received after reinforcements was called. Call an update after all new units are added 
        /// </summary>
        public void AddNewUnit(CrusadeUnit unit, int index, bool isActive)
        {
            // Throws if the unit Id is already known. Health is not set here and comes from the
            // next Update.
            _allUnits.Add(unit.Id, new CrusadeUnitWrapper(unit.Id, "player", unit.Unit, unit.AbilitiesList, unit.Mercenary));

            if (isActive)
            {
                // An index that is already taken is overwritten, and the unit there drops out of
                // both maps.
                _activeUnits[index] = unit.Id;
                ActiveUnitsCountChanged?.Invoke(_activeUnits.Count);
            }
            else
            {
                _reserveUnits[index] = unit.Id;
            }
            
            // Raised for every added unit, so listeners see each addition one at a time.
            Updated?.Invoke();
        }
        
        /// <summary>
        /// Returns true if all units are dead
        /// </summary>
        public bool AllUnitsDead()
            => _allUnits.Values.All(u => u.IsDead);

    }
}
