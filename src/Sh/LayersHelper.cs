using Sh.UI;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// The names of the render layers the game draws on (location characters, location UI, unit
    /// portraits, models rendered into UI, the 3D maps and the UI itself).
    /// </summary>
    public static class LayersHelper
    {
        public const string LayerCharacters = "Characters";
        public const string LayerLocationUi = "LocationUI";
        public const string LayerPortraits = "Portraits";
        public const string LayerRenderToUI = "RenderToUI";
        public const string Map3d = "Map3d";
        public const string UI = "UI";

        public static void SetLayerRecursively(int layer, GameObject gameObject)
        {
            UIUtils.SetLayerRecursively(gameObject, layer);
        }
    }
}
