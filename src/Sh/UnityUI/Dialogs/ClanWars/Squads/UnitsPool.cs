/*
 * Caches generated Unit objects so each squad member is created only once per owner. Both lookup
 * overloads share one dictionary and one key format built from owner and unit id; for example,
 * player 7 and entry 12 give "7_12". On a miss they create a unit through OfflineUnitGenerator and
 * store it. Clear destroys the GameObjects of all cached units and empties the cache.
 */
using System.Collections.Generic;
using Sh.Crusade;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode;
using Sh.Settings;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class UnitsPool
    {
        private readonly Dictionary<string, Unit> _units;

        public UnitsPool()
        {
            _units = new Dictionary<string, Unit>();
        }

        /// <summary>
        /// On a cache hit the healable flag is ignored, because it only affects the first creation
        /// for that key.
        /// </summary>
        public Unit GetUnitOrCreateFor(UnitEntry unitEntry, int playerId, bool healable = true)
        {
            Unit result;

            string key = string.Format("{0}_{1}", playerId, unitEntry.Id);
            if (!_units.TryGetValue(key, out result))
            {
                result = OfflineUnitGenerator.CreateFakeUnit(unitEntry, healable);
                _units.Add(key, result);
            }

            return result;
        }

        public Unit GetUnitOrCreateFor(CrusadeUnitWrapper crusadeUnit)
        {
            Unit result;
            string key = string.Format("{0}_{1}", crusadeUnit.Owner, crusadeUnit.Id);
            if (!_units.TryGetValue(key, out result))
            {
                // Rebuilds a UnitEntry from the crusade unit's own data, passing zero and null for
                // the remaining arguments. The unit created from it is never healable.
                UnitEntry unitEntry = new UnitEntry(crusadeUnit.Unit.SourceId, crusadeUnit.Unit.Sex, true, crusadeUnit.Unit.Name, 0,
                    crusadeUnit.Unit.BaseStatsList, null, null, null, crusadeUnit.Unit.BattleStatsList, 
                    crusadeUnit.Unit.SlotsList, crusadeUnit.Unit.DefaultItemsList);
                result = OfflineUnitGenerator.CreateFakeUnit(unitEntry, false);
                _units.Add(key, result);
            }

            return result;
        }

        public void Clear()
        {
            foreach (var data in _units)
            {
                // Object.Destroy takes effect at the end of the frame, so Unit references must not
                // be kept after Clear.
                Object.Destroy(data.Value.gameObject);
            }

            _units.Clear();
        }
    }
}
