using UnityEngine;

namespace Sh.Trophy
{
    /// <summary>
    /// Placement of a trophy model (a component of its prefab): offset on a shield pedestal in
    /// the room, and offset and scale when shown in the UI; its quad (backdrop) is hidden in the UI.
    /// </summary>
    public class TrophyViewSettings : MonoBehaviour
    {
        public Vector3 shieldOffset;
        public Vector3 uiOffset;
        public float uiScale = 1f;
        public Vector3 shieldUiOffset;
        public GameObject quad;
    }
}
