/*
 * Puts the item's texture and flag meshes on the castle's flags. After the base loader finds the
 * texture, OnTextureApplied looks up the meshes by the item's mesh name in CustomizeFlagSettings
 * and dresses the still and the waving flags the renderer provider gives.
 */
using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The castle's flags: the item's flag shape on every still and waving flag, and its texture.
    /// </summary>
    public class CustomizeFlagLoader : BaseCustomizeMaterialTextureLoader
    {
        private CustomizeFlagSettings _settings;
        private ICustomizeFlagRendererProvider _renderers;

        protected override CustomizeCastleType Category
        {
            get { return CustomizeCastleType.CUSTOMIZE_FLAG; }
        }

        public void Init(CustomizeFlagSettings settings, ICustomizeFlagRendererProvider renderers)
        {
            _settings = settings;
            _renderers = renderers;
        }

        protected override void OnTextureApplied(CustomizeCastleItemInfo item, Texture2D texture)
        {
            LocationViewSettings.FlagMeshes meshes = _settings.GetMeshes(item.MeshName);
            SetFlags(_renderers.GetStaticFlags(), meshes.meshStatic, texture);
            SetFlags(_renderers.GetWavingFlags(), meshes.meshWaving, texture);
        }

        private static void SetFlags(IEnumerable<MeshFilter> flags, Mesh mesh, Texture2D texture)
        {
            if (flags == null)
            {
                return;
            }

            foreach (MeshFilter flag in flags)
            {
                if (flag == null)
                {
                    continue;
                }
                // A null mesh leaves the flag its current mesh, but it still gets the texture.
                if (mesh != null)
                {
                    flag.sharedMesh = mesh;
                }
                Renderer renderer = flag.GetComponent<Renderer>();
                if (renderer != null)
                {
                    // Renderer.material gives this renderer its own material copy, so each flag is
                    // textured separately; SetTexture skips a null texture.
                    SetTexture(renderer.material, texture);
                }
            }
        }
    }
}
