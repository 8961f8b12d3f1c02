/*
 * Fog override values with a lerp factor, stored as fields without logic.
 */
using UnityEngine;

namespace Sh.Location
{
    public class CustomizedAmbientOverride : MonoBehaviour
    {
        public Vector4 fogData;
        public float fogLerpFactor;
        public Color fogColor = Color.white;
    }
}
