using UnityEngine;

namespace Sh.Battle
{
    /// <summary>
    /// The emulation's field (x along the battle, y across it) laid on the scene's ground plane.
    /// </summary>
    public static class CoordinatesConverter
    {
        public static Vector3 LogicToPhysical(float x, float y)
        {
            return new Vector3(x, 0f, y);
        }
    }
}
