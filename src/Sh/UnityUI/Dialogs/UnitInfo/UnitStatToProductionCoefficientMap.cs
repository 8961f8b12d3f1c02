/*
 * Maps a unit stat to the resource it produces and to that stat's production coefficient, using
 * the production rooms in the game data. The map is built lazily on the first query and kept for
 * the process lifetime. Only the first production room seen for each resource adds an entry.
 * Lookups scan the entries for the first one with a matching stat.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.UnitInfo
{
    public static class UnitStatToProductionCoefficientMap
    {
        /// <summary>
        /// Used as a dictionary key; the struct's default equality compares both Stat and Type.
        /// </summary>
        public struct UnitStatToResource
        {
            public UnitStat Stat;
            public ResourceType Type;

            public UnitStatToResource(UnitStat stat, ResourceType type)
            {
                Stat = stat;
                Type = type;
            }
        }

        private static Dictionary<UnitStatToResource, float> _coefficientsMap;

        public static bool IsProduction(UnitStat stat)
        {
            // An unknown stat yields the default pair, whose Value is 0, so it counts as
            // non-production.
            return Mathf.Abs(GetProductionCoefficient(stat).Value) > float.Epsilon;
        }

        public static KeyValuePair<UnitStatToResource, float> GetProductionCoefficient(UnitStat stat)
        {
            if (_coefficientsMap == null)
            {
                _coefficientsMap = InitializeMap();
            }
            // With no matching stat this returns a default pair: default key fields and a
            // coefficient of 0.
            return _coefficientsMap.FirstOrDefault(item => item.Key.Stat == stat);
        }

        private static Dictionary<UnitStatToResource, float> InitializeMap()
        {
            Dictionary<UnitStatToResource, float> result = new Dictionary<UnitStatToResource, float>();

            var rooms = DataHelper.GetAllRooms();
            foreach (var room in rooms)
            {
                if (room.Type != Room.Types.Type.PRODUCTION)
                {
                    continue;
                }
                var entry = room.GetExtension(ProductionArticle.Ext);
                // Later production rooms for a resource already mapped are ignored, so the first
                // room's stat and coefficient win.
                if (result.Any(item => item.Key.Type == entry.ProducibleResource))
                {
                    continue;
                }
                result.Add(new UnitStatToResource(entry.UnitStatInfluence.Stat, entry.ProducibleResource), entry.UnitStatInfluence.Coefficient);
            }
            return result;
        }
    }
}
