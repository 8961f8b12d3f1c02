/*
 * Pairs a stat with an integer value and orders instances by value, largest first, for ranking
 * class stats.
 */
using System;
using Sh.Settings;

namespace Sh.Units.Stats
{
    public class UnitStatValue : IComparable
    {
        private readonly UnitStat stat;
        private readonly int value;

        public UnitStatValue(UnitStat stat, int value)
        {
            this.stat = stat;
            this.value = value;
        }

        public UnitStat GetStat()
        {
            return stat;
        }

        public int GetValue()
        {
            return value;
        }

        /// <summary>
        /// Larger values sort first: against a smaller value this returns -1. A null or
        /// non-UnitStatValue argument compares as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            var o = obj as UnitStatValue;
            if (o == null)
            {
                return 0;
            }
            if (o.value < value)
            {
                return -1;
            }
            if (o.value > value)
            {
                return 1;
            }
            return 0;
        }
    }
}
