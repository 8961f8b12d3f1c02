/*
 * Keeps the local copy of crusade spell slots: active spells keyed by slot index and reserve
 * spells keyed by reserve index, both loaded through Init or Update. The swap and remove methods
 * check indices against the prepared and purchased slot counts, change both maps locally, and only
 * then send the matching command to the server. Active slots below PreparedSpellSlotCount take
 * non-purchased spells, and the slots above them take purchased ones; moves across that border are
 * refused. Init must run before any swap, because both slot counts start at zero and every index
 * is rejected until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils.Log;

namespace Sh.Crusade
{
    public class CrusadeSpellsManager
    {
        /// <summary>
        /// Keyed by CrusadeSpell.Index; a missing key means an empty slot rather than a null value.
        /// </summary>
        private Dictionary<int, CrusadeSpell> _activeSpells = new Dictionary<int, CrusadeSpell>();
        private Dictionary<int, CrusadeSpell> _reserveSpells = new Dictionary<int, CrusadeSpell>();
        /// <summary>
        /// Raised only by UpdateSpell; Init, Update and the swap and remove methods change the maps
        /// without raising it.
        /// </summary>
        public event Action Updated;

        /// <summary>
        /// Prepared slots use indices 0 to PreparedSpellSlotCount - 1, and purchased slots follow
        /// them: with 3 prepared and 2 purchased, indices 0-2 are prepared and 3-4 are purchased.
        /// </summary>
        public int PreparedSpellSlotCount { get; private set; }
        public int PurchasedSpellSlotCount { get; private set; }

        public void Init(int preparedSpellCount, int purchasedSpellCount,
            IList<CrusadeSpell> activeSpellsList, IList<CrusadeSpell> reserveSpellsList)
        {
            PreparedSpellSlotCount = preparedSpellCount;
            PurchasedSpellSlotCount = purchasedSpellCount;
            Update(activeSpellsList, reserveSpellsList);
        }

        public void Update(IList<CrusadeSpell> activeSpellsList, IList<CrusadeSpell> reserveSpellsList)
        {
            // Both maps are replaced wholesale; two spells with the same Index make ToDictionary
            // throw.
            _activeSpells = activeSpellsList.ToDictionary(s => s.Index, s => s);

            _reserveSpells = reserveSpellsList.ToDictionary(s => s.Index, s => s);
        }

        public Dictionary<int, CrusadeSpell> GetActiveCrusadeSpells()
        {
            return _activeSpells;
        }

        public Dictionary<int, CrusadeSpell> GetReserveCrusadeSpells()
        {
            return _reserveSpells;
        }

        public int GetTotalSpellsCount(int spellId)
        {
            // DefaultIfEmpty adds one null when nothing matches, which the null check turns into
            // 0, so an unknown id yields 0. For example, a count of 2 in active plus 3 in reserve
            // gives 5.
            return _activeSpells.Values.Where(e => e.SpellId == spellId)
                .Concat(_reserveSpells.Values.Where(e => e.SpellId == spellId))
                .DefaultIfEmpty().Sum(e => e == null ? 0 : e.Count);
        }

        private bool IsIndexAvailable(int index)
        {
            // Valid indices run from 0 up to, but not including, the total slot count: 3 prepared
            // plus 2 purchased gives 0 to 4.
            return index >= 0 && index < PreparedSpellSlotCount + PurchasedSpellSlotCount;
        }

        public bool IsSlotForPurchased(int index)
        {
            // Has no upper bound check, so callers test IsIndexAvailable first.
            return index >= PreparedSpellSlotCount;
        }

        public bool TrySwapActiveSpells(int index1, int index2)
        {
            if (!IsIndexAvailable(index1) || !IsIndexAvailable(index2))
            {
                Logger.Error("Invalid out of bounds indices");
                return false;
            }

            // A prepared slot can only trade with another prepared slot, and a purchased slot only
            // with a purchased one.
            if (IsSlotForPurchased(index1) != IsSlotForPurchased(index2))
            {
                Logger.Error("Indices are for different spell types.");
                return false;
            }

            // At least one of the two slots must hold a spell; one empty side is allowed and acts
            // as a move.
            if (!_activeSpells.ContainsKey(index1) && !_activeSpells.ContainsKey(index2))
            {
                Logger.Error("Invalid active unit indices. Cant swap empty items");
                return false;
            }

            // Captured before index1 is overwritten so it can be placed at index2 afterwards.
            var spell1 = !_activeSpells.ContainsKey(index1) ? null : _activeSpells[index1];
            if (_activeSpells.ContainsKey(index2))
            {
                _activeSpells[index1] = _activeSpells[index2];
            }
            else
            {
                // An empty index2 leaves index1 empty, with its key removed rather than set to
                // null.
                _activeSpells.Remove(index1);
            }

            if (spell1 == null)
            {
                _activeSpells.Remove(index2);
            }
            else
            {
                _activeSpells[index2] = spell1;
            }

            // The server is told only after the local maps have already changed.
            CrusadeCommands.SwapActiveCrusadeSpells(index1, index2);
            return true;
        }

        public bool TrySwapActiveAndReserveSpells(int activeSpellIndex, int reservedSpellIndex)
        {
            if (!IsIndexAvailable(activeSpellIndex))
            {
                Logger.Error("Invalid out of bounds indices");
                return false;
            }

            if (!_reserveSpells.ContainsKey(reservedSpellIndex))
            {
                Logger.Error("Invalid substitution unit index");
                return false;
            }

            // The reserve spell's IsPurchased flag must match the kind of the target active slot.
            if (IsSlotForPurchased(activeSpellIndex) != _reserveSpells[reservedSpellIndex].IsPurchased)
            {
                Logger.Error("Cant swap purchased w/ non-purchased items");
                return false;
            }

            // With an empty active slot, the reserve spell moves over and its reserve key is
            // removed, so the reserve shrinks by one.
            if (!_activeSpells.ContainsKey(activeSpellIndex))
            {
                _activeSpells[activeSpellIndex] = _reserveSpells[reservedSpellIndex];
                _reserveSpells.Remove(reservedSpellIndex);
                CrusadeCommands.SwapCrusadeSpells(activeSpellIndex, reservedSpellIndex);
                return true;
            }

            // Otherwise the two spells trade places, and the reserve index keeps the former active
            // spell.
            var oldActiveDeck = _activeSpells[activeSpellIndex];
            _activeSpells[activeSpellIndex] = _reserveSpells[reservedSpellIndex];
            _reserveSpells[reservedSpellIndex] = oldActiveDeck;

            CrusadeCommands.SwapCrusadeSpells(activeSpellIndex, reservedSpellIndex);
            return true;
        }

        public bool TryRemoveActiveSpell(int activeSpellIndex, out int reserveSlotIdx)
        {
            // The out value stays 0 on every failed path.
            reserveSlotIdx = 0;
            if (!IsIndexAvailable(activeSpellIndex))
            {
                Logger.Error("Invalid out of bounds indices");
                return false;
            }

            if (!_activeSpells.ContainsKey(activeSpellIndex))
            {
                Logger.Error("Active spell doesnt exist");
                return false;
            }

            var activeSpell = _activeSpells[activeSpellIndex];
            _activeSpells.Remove(activeSpellIndex);

            // The new reserve index is one past the highest key, so gaps are not reused: keys {0,
            // 2, 5} give 6, and an empty reserve gives 0.
            reserveSlotIdx = _reserveSpells.Count != 0 ? _reserveSpells.Keys.Max() + 1 : 0;
            _reserveSpells.Add(reserveSlotIdx, activeSpell);
            CrusadeCommands.SwapCrusadeSpells(activeSpellIndex, reserveSlotIdx);
            return true;
        }

        public void UpdateSpell(CrusadeSpell spell, bool isActive)
        {
            if (isActive)
            {
                // Adds or overwrites by spell.Index without removing the spell from the other map.
                _activeSpells[spell.Index] = spell;
            }
            else
            {
                _reserveSpells[spell.Index] = spell;
            }

            Updated?.Invoke();
        }

        public CrusadeSpell GetPurchasedSpell(int spellId)
        {
            // Active spells are searched first; the result is null when neither map holds a
            // purchased spell with that id.
            var activeSpell = _activeSpells.Values.FirstOrDefault(a => a.IsPurchased && a.SpellId == spellId);
            return activeSpell != null
                ? activeSpell
                : _reserveSpells.Values.FirstOrDefault(a => a.IsPurchased && a.SpellId == spellId);
        }
    }
}
