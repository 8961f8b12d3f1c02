/*
 * Immutable holder for one throne grade's limits: maximum X and Y, minimum Y, and separate minimum
 * X values for the top and the bottom.
 */
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class LocationBounds
    {
        public readonly int throneGrade;
        public readonly int maxX;
        public readonly int maxY;
        public readonly int topMinX;
        public readonly int bottomMinX;
        public readonly int minY;

        public LocationBounds(int throneGrade, int maxX, int maxY, int topMinX, int bottomMinX, int minY)
        {
            this.throneGrade = throneGrade;
            this.maxX = maxX;
            this.maxY = maxY;
            this.topMinX = topMinX;
            this.bottomMinX = bottomMinX;
            this.minY = minY;
        }

        private LocationBounds()
        {
        }

        /// <summary>
        /// Built by the private constructor, so every field stays zero. It serves as the fallback
        /// bounds.
        /// </summary>
        public static LocationBounds EMPTY = new LocationBounds();
    }
}
