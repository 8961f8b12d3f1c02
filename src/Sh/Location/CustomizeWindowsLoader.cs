using System.Linq;
using Sh.Settings;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The castle windows: their texture, and their meshes (wide or narrow) by the item's mesh
    /// name. The castle rebuilds its walls as rooms are added, so the new windows are dressed
    /// again through TryRebuild.
    /// </summary>
    public class CustomizeWindowsLoader : BaseCustomizeMaterialTextureLoader
    {
        private LocationView _castleView;
        private Material _windowMaterial;
        private string _meshName;

        protected override CustomizeCastleType Category
        {
            get { return CustomizeCastleType.CUSTOMIZE_WINDOWS; }
        }

        public void Init(LocationView castleView, Material windowMaterial)
        {
            _castleView = castleView;
            _windowMaterial = windowMaterial;
        }

        protected override void OnTextureApplied(CustomizeCastleItemInfo item, Texture2D texture)
        {
            SetTexture(_windowMaterial, texture);
            _meshName = item.MeshName;
            TryRebuild();
        }

        /// <summary>
        /// Does nothing until an item has been loaded.
        /// </summary>
        public void TryRebuild()
        {
            if (string.IsNullOrEmpty(_meshName))
            {
                return;
            }

            LocationViewSettings.WindowMeshes[] meshes = _castleView.GetSettings()._windowMeshes ?? new LocationViewSettings.WindowMeshes[0];
            LocationViewSettings.WindowMeshes windowMeshes = meshes.FirstOrDefault(m => m.name == _meshName);
            if (windowMeshes.name == null)
            {
                Sh.Utils.Log.Logger.Error("CustomizeWindowsLoader no window meshes " + _meshName);
                return;
            }

            foreach (CustomizableWindowContainer.CustomizableWindowRenderer window in _castleView.GetWindows())
            {
                if (window.meshFilter != null)
                {
                    window.meshFilter.sharedMesh = window.isNarrow ? windowMeshes.meshNarrow : windowMeshes.meshWide;
                }
                if (window.renderer != null)
                {
                    window.renderer.sharedMaterial = _windowMaterial;
                }
            }
        }
    }
}
