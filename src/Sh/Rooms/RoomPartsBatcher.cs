using System.Collections.Generic;
using UnityEngine;

namespace Sh.Rooms
{
    /// <summary>
    /// The room parts drawn with the shared door and light materials (doorway stubs, doorway and
    /// inner lights), kept together so they can be drawn as one batch. While rooms load,
    /// batching is off and the set only records what comes and goes.
    /// </summary>
    public class RoomPartsBatcher
    {
        public static Material SharedLightMaterial { get; private set; }
        public static Material SharedDoorMaterial { get; private set; }

        private readonly Dictionary<GameObject, bool> _parts = new Dictionary<GameObject, bool>();
        private bool _enabled = true;

        public static void Init()
        {
            SharedLightMaterial = Resources.Load<Material>("Materials/Rooms/RoomLight");
            SharedDoorMaterial = Resources.Load<Material>("Materials/Rooms/RoomDoor");
        }

        public bool IsBatchingEnabled
        {
            get { return _enabled; }
        }

        public int Count
        {
            get { return _parts.Count; }
        }

        /// <summary>
        /// inner tells a light inside the room from the doorway parts.
        /// </summary>
        public void Add(GameObject part, bool inner)
        {
            _parts[part] = inner;
        }

        public void Remove(GameObject part)
        {
            _parts.Remove(part);
        }

        public void DisableBatching()
        {
            _enabled = false;
        }

        public void EnableBatching()
        {
            _enabled = true;
        }

        /// <summary>
        /// Hides a light until the shared light texture has loaded.
        /// </summary>
        public class WaitForLightTexture : MonoBehaviour
        {
            private MeshRenderer _renderer;

            private void Awake()
            {
                _renderer = GetComponent<MeshRenderer>();
                if (_renderer != null)
                    _renderer.enabled = false;
            }

            private void Update()
            {
                if (SharedLightMaterial == null || SharedLightMaterial.mainTexture == null)
                    return;
                if (_renderer != null)
                    _renderer.enabled = true;
                Destroy(this);
            }
        }
    }
}
