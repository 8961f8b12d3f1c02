/*
 * Builds a lookup of location bounds by throne grade from settings and serves it statically.
 * Initialize must run before any lookup, and calling it again replaces the whole map.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public static class LocationBoundsMap
    {
        private static IDictionary<int, LocationBounds> _map;

        public static void Initialize(Settings.LocationBounds serialized)
        {
            var result = new Dictionary<int, LocationBounds>();
            result.Add(0, LocationBounds.EMPTY);
            _map = result;

            var topMinX = serialized.TopMinX;
            var bottomMinX = serialized.BottomMinX;
            var minY = serialized.MinY;

            // Each settings entry supplies its own MaxX and MaxY, while the three minimum values
            // are shared. A grade of 0 or a repeated grade makes Dictionary.Add throw.
            foreach (var sizesFromThroneDependency in serialized.SizesList)
            {
                _map.Add(sizesFromThroneDependency.ThroneGrade,
                    new LocationBounds(sizesFromThroneDependency.ThroneGrade,
                        sizesFromThroneDependency.MaxX, sizesFromThroneDependency.MaxY,
                        topMinX, bottomMinX, minY));
            }
        }

        public static LocationBounds GetBoundsByThroneGrade(int grade)
        {
            if (_map == null)
            {
                Logger.Error("location bounds map not initialized yet. Something wrong");
            }

            if (!_map.ContainsKey(grade))
            {
                Logger.Error("can't find bounds for throne level " + grade + "!");
                // Grade 0 always holds EMPTY, so an unlisted grade such as 7 gets all-zero bounds
                // after the error is logged.
                return _map[0];
            }

            return _map[grade];
        }
    }
}
