using UnityEngine;

namespace Sh
{
    /// <summary>
    /// Helpers for the location's and the battle's graphics.
    /// </summary>
    public static class GraphicUtils
    {
        /// <summary>
        /// The name of a room's graphics: its prefab, which is also the key of its asset bundle and
        /// of its workers' paths.
        /// </summary>
        public static string GetRoomGraphicsName(Settings.Room room)
        {
            return room.PrefabName;
        }

        /// <summary>
        /// A copy made at run time loses its renderers' lightmap data, so it is taken over from the
        /// source, renderer by renderer in hierarchy order.
        /// </summary>
        public static void CopyLightmapProperties(GameObject source, GameObject target)
        {
            Renderer[] sourceRenderers = source.GetComponentsInChildren<Renderer>(true);
            Renderer[] targetRenderers = target.GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < sourceRenderers.Length && i < targetRenderers.Length; i++)
            {
                targetRenderers[i].lightmapIndex = sourceRenderers[i].lightmapIndex;
                targetRenderers[i].lightmapScaleOffset = sourceRenderers[i].lightmapScaleOffset;
            }
        }
    }
}
