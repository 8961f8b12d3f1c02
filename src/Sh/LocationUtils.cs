using Sh.Rooms;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// Conversions between world positions and the location's cells (DataHelper.COORD_SCALE_X
    /// metres wide, COORD_SCALE_Y high), and the test against the throne grade's bounds.
    /// </summary>
    public static class LocationUtils
    {
        public static int GetLogicalX(float x)
        {
            return Mathf.RoundToInt(x / DataHelper.COORD_SCALE_X);
        }

        public static int GetLogicalY(float y)
        {
            return Mathf.RoundToInt(y / DataHelper.COORD_SCALE_Y);
        }

        public static bool InLocationBounds(RoomBase room)
        {
            Vector3 position = room.transform.position;
            return InLocationBounds(new IntQuad(GetLogicalX(position.x), GetLogicalY(position.y), room.GetWidthInCells(), 1));
        }

        /// <summary>
        /// Floors at or above 0 start at topMinX, the ones below at bottomMinX.
        /// </summary>
        public static bool InLocationBounds(IntQuad quad)
        {
            LocationBounds bounds = DataHelper.GetLocationBounds();
            int minY = quad.position.y;
            int maxY = quad.position.y + quad.size.y - 1;
            if (minY < bounds.minY || maxY > bounds.maxY)
                return false;
            for (int y = minY; y <= maxY; y++)
            {
                int minX = y >= 0 ? bounds.topMinX : bounds.bottomMinX;
                if (quad.position.x < minX || quad.position.x + quad.size.x - 1 > bounds.maxX)
                    return false;
            }
            return true;
        }
    }
}
