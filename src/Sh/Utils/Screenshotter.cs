/*
 * Captures the main canvas into a new screen-sized RGB24 texture by rendering its camera once into
 * a temporary render texture and reading the pixels back. The caller owns the returned texture.
 */
using UnityEngine;
using Sh.UI;

namespace Sh.Utils
{
    public static class Screenshotter
    {
        public static Texture2D CreateScreenRenderTexture()
        {
            RenderTexture renderTexture = new RenderTexture(Screen.width, Screen.height, 16);

            Canvas canvas = UIUtils.MainCanvas;
            Camera camera = UIUtils.MainCanvasCamera;

            // Cameras don't draw overlay canvases, so the canvas is switched to camera space for
            // the single Render and set back to overlay afterwards.
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = camera;
            camera.enabled = true;

            camera.targetTexture = renderTexture;
            camera.Render();
            camera.targetTexture = null;
            camera.enabled = false;
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.worldCamera = null;

            RenderTexture.active = renderTexture;
            Texture2D result = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            result.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            result.Apply();
            RenderTexture.active = null;

            Object.Destroy(renderTexture);

            return result;
        }
    }
}
