using Sh.Location;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// Gives the scene the fog and background overlay that its CustomizedAmbient sets, through
    /// the global shader values the scenery's shaders read.
    /// </summary>
    public class CustomizedAmbientController : MonoBehaviour
    {
        public void SetAmbientParams(CustomizedAmbient ambient)
        {
            Shader.SetGlobalVector("_FogData", ambient.fogData);
            Shader.SetGlobalColor("_FogColor", ambient.fogColor);
            Shader.SetGlobalColor("_BackgroundOverlayColor", ambient.backgroundOverlayColor);
        }
    }
}
