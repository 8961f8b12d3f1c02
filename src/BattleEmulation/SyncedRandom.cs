/*
 * Deterministic pseudo-random generator that advances a numeric seed with a fixed linear
 * congruential step, so two instances with the same seed give the same sequence.
 */
using System;

namespace BattleEmulation
{
    public class SyncedRandom
    {
        private double _seed;

        public SyncedRandom(int seed)
        {
            // The sign is dropped, so seeds 5 and -5 give the same sequence; Math.Abs throws
            // OverflowException for int.MinValue.
            _seed = Math.Abs(seed);
        }

        /// <summary>
        /// [min, max)
        /// </summary>
        public int Range(int min, int max)
        {
            // Floor of a value below max - min keeps the result under max, and if min equals max
            // the result is min.
            return min + (int)Math.Floor(RangeNormalized() * (max - min));
        }

        /// <summary>
        /// [min, max)
        /// </summary>
        public double Range(double min, double max)
        {
            return min + RangeNormalized() * (max - min);
        }

        /// <summary>
        /// [0, 1)
        /// </summary>    
        public double RangeNormalized()
        {
            // Example: seed 0 becomes 49297, which gives 49297 / 233280, about 0.211.
            _seed = (_seed * 9301 + 49297) % 233280;
            return _seed / (233280.0);
        }
    }
}
