using UnityEngine;

namespace Sh.Units
{
    /// <summary>
    /// Where units come into and leave the castle: the out point on the ground floor left of the
    /// gate, and the queue of newcomers standing from there towards the gate.
    /// </summary>
    public static class SpawnSystem
    {
        private const float OutX = -8f;
        private const float GroundY = 0.2f;
        private const float QueueStep = 1.2f;

        public static Vector3 GetOutPoint()
        {
            return new Vector3(OutX, GroundY, GameSettings.UnitDefaultZ);
        }

        public static Vector3 GetQueuePoint(int index)
        {
            return new Vector3(OutX + QueueStep * (index + 1), GroundY, GameSettings.UnitDefaultZ);
        }
    }
}
