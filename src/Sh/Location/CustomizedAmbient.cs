/*
 * Fog parameters and colors for a customized ambient, stored as fields without logic.
 */
using UnityEngine;

namespace Sh.Location
{
    public class CustomizedAmbient : MonoBehaviour
    {
        public Vector4 fogData;
        public Color fogColor = Color.white;
        public Color backgroundOverlayColor = Color.white;
    }
}
