/*
 * Spawns a smoke effect at a world position. Size is clamped to 1..3 and picks which
 * RoomCompleteStack prefab is loaded from Resources and instantiated without rotation.
 */
using UnityEngine;

namespace Sh
{
    public static class SFXUtils
    {
        public static void AddSmoke(Vector3 position, int size)
        {
            size = (size >= 1) ? size : 1;
            size = (size <= 3) ? size : 3;

            GameObject particlePrefab = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Effects/RoomCompleteStack" + size));

            particlePrefab.transform.position = position;
            particlePrefab.transform.rotation = Quaternion.identity;
            particlePrefab.transform.localRotation = Quaternion.identity;
        }
    }
}
