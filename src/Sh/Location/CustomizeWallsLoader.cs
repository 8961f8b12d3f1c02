using Sh.Settings;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The castle walls' texture; the battle's castle takes the same texture when it is loaded.
    /// </summary>
    public class CustomizeWallsLoader : BaseCustomizeMaterialTextureLoader
    {
        private Material _wallsMaterial;
        private ICustomizeViewController _controller;

        protected override CustomizeCastleType Category
        {
            get { return CustomizeCastleType.CUSTOMIZE_WALLS; }
        }

        public void Init(Material wallsMaterial, ICustomizeViewController controller)
        {
            _wallsMaterial = wallsMaterial;
            _controller = controller;
        }

        protected override void OnTextureApplied(CustomizeCastleItemInfo item, Texture2D texture)
        {
            SetTexture(_wallsMaterial, texture);
            _controller.DispatchWallsLoaded(item.Id);
        }
    }
}
