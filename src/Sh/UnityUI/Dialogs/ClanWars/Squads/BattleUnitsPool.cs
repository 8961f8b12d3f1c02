/*
 * Caches battle-unit visualizers keyed by owner and unit id, so a unit is built once and reused on
 * later lookups. Clear destroys every cached unit's game object and empties the cache.
 */
using System.Collections.Generic;

using Sh.Battle;
using Sh.Battle.Visualizers;
using Sh.Crusade;
using Sh.ServerInteraction;
using static Sh.ServerInteraction.BattleObject.Types;
using Sh.Utils;

using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class BattleUnitsPool
    {
        readonly Dictionary<string, Sh.Battle.BattleUnit> _units;

        public BattleUnitsPool()
        {
            _units = new Dictionary<string, Sh.Battle.BattleUnit>();
        }

        public Sh.Battle.BattleUnit GetUnitOrCreateFor(Sh.ServerInteraction.BattleUnit unit, int unitId, string unitOwner)
        {
            Sh.Battle.BattleUnit visualizer;
            // The key joins owner and id with an underscore: owner "p1" and id 7 give "p1_7". The
            // same id under two owners yields two separate entries.
            string key = string.Format("{0}_{1}", unitOwner, unitId);
            if (!_units.TryGetValue(key, out visualizer))
            {
                visualizer = UnitCreateVisualizer.CreateUnit(unitId, unit, new List<ObjectAbility>(),
                    Side.NO_SIDE, true, false);
                _units.Add(key, visualizer);
            }
            return visualizer;
        }

        public Sh.Battle.BattleUnit GetUnitOrCreateFor(CrusadeUnitWrapper crusadeUnit)
        {
            return GetUnitOrCreateFor(crusadeUnit.Unit, crusadeUnit.Id, crusadeUnit.Owner);
        }

        public void Clear()
        {
            // Each game object is destroyed before the dictionary is emptied, since clearing the
            // dictionary alone would leave the visualizers in the scene.
            foreach (var battleUnit in _units)
            {
                Object.Destroy(battleUnit.Value.gameObject);
            }
            _units.Clear();
        }
    }
}
