/*
 * Wraps a ready-made sprite as a portrait. ApplyTo draws it on a RawImage through UIUtils, and
 * Release does nothing, so releasing never affects the sprite.
 */
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Units.Photo
{
    public class IconPhotoResult : IUnitPhotoResult
    {
        private readonly Sprite _sprite;

        public IconPhotoResult(Sprite sprite)
        {
            _sprite = sprite;
        }

        public void ApplyTo(RawImage image)
        {
            UIUtils.SetSpriteToRawImage(image, _sprite);
        }

        public void Release()
        {
        }
    }
}
