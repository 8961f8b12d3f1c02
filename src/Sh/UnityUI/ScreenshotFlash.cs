/*
 * Shows a captured screenshot and triggers its animation. OnAnimationEnd destroys both the texture
 * and this object, so the flash owns the screenshot texture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ScreenshotFlash : MonoBehaviour
    {
        [SerializeField]
        private RawImage _screenshotPreview;

        [SerializeField]
        private Animator _animator;

        private Texture2D _texture;

        internal void SetScreenshot(Texture2D texture)
        {
            _texture = texture;
            _screenshotPreview.texture = texture;
            _screenshotPreview.color = Color.white;
            _animator.SetTrigger("PlayAnimation");
        }

        public void OnAnimationEnd()
        {
            // The texture is destroyed together with the flash so it is not left in memory.
            Destroy(_texture);
            Destroy(gameObject);
        }
    }
}
