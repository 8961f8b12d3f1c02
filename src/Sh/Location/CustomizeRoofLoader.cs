/*
 * Puts the loaded texture on the roof material that Init stores; when either the material or the
 * texture is null, SetTexture leaves the roof as it is.
 */
using Sh.Settings;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The castle roof's texture.
    /// </summary>
    public class CustomizeRoofLoader : BaseCustomizeMaterialTextureLoader
    {
        private Material _roofMaterial;

        protected override CustomizeCastleType Category
        {
            get { return CustomizeCastleType.CUSTOMIZE_ROOFTOP; }
        }

        public void Init(Material roofMaterial)
        {
            _roofMaterial = roofMaterial;
        }

        protected override void OnTextureApplied(CustomizeCastleItemInfo item, Texture2D texture)
        {
            SetTexture(_roofMaterial, texture);
        }
    }
}
