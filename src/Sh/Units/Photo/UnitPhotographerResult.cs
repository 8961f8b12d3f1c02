/*
 * Holds the temporary render texture that Photo produced. ApplyTo assigns it to a RawImage.
 * Release returns it to the pool and clears the field, so later Release calls do nothing and later
 * ApplyTo calls assign null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Units.Photo
{
    public class UnitPhotographerResult : IUnitPhotoResult
    {
        private RenderTexture _texture;

        public UnitPhotographerResult(RenderTexture texture)
        {
            _texture = texture;
        }

        public void Release()
        {
            if (_texture != null)
            {
                RenderTexture.ReleaseTemporary(_texture);
                _texture.Release();
                _texture = null;
            }
        }

        public void ApplyTo(RawImage image)
        {
            image.texture = _texture;
        }
    }
}
