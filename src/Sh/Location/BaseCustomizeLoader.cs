using System;
using Sh.ResourceLoading.Requests;
using Sh.Settings;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using Object = UnityEngine.Object;

namespace Sh.Location
{
    /// <summary>
    /// Loads a category's item of the castle's look from its asset bundle and puts it on the
    /// castle. A newer Load cancels the one still running; a bundle that fails to load is logged
    /// and the item counts as loaded, so the location still finishes loading.
    /// </summary>
    public abstract class BaseCustomizeLoader : MonoBehaviour, ICustomizedItemLoader
    {
        private IResourcesRequest<FakeRequestResult> _request;

        public bool Loaded { get; private set; }

        protected abstract CustomizeCastleType Category { get; }

        public void Load(int itemId, Action onLoaded)
        {
            Abort();
            Loaded = false;
            CustomizeCastleItemInfo item = DataHelper.CastleCustomize.GetCategoryItem(Category, itemId, true);
            string bundleName = GetBundleName(item);
            _request = RequestAssets(bundleName, assets =>
            {
                _request = null;
                Apply(item, assets);
                Finish(onLoaded);
            }, () =>
            {
                _request = null;
                Logger.Error("Customize " + Category + ": bundle " + bundleName + " could not be loaded");
                Finish(onLoaded);
            });
        }

        protected abstract string GetBundleName(CustomizeCastleItemInfo item);

        protected abstract IResourcesRequest<FakeRequestResult> RequestAssets(string bundleName, Action<Object[]> onAssets, Action onError);

        protected abstract void Apply(CustomizeCastleItemInfo item, Object[] assets);

        /// <summary>
        /// The asset of the bundle named as the settings name it, case ignored; null if there is none.
        /// </summary>
        protected static T FindAsset<T>(Object[] assets, string name) where T : Object
        {
            foreach (Object asset in assets)
            {
                if (asset is T && string.Equals(asset.name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return (T) asset;
                }
            }
            return null;
        }

        private void Finish(Action onLoaded)
        {
            Loaded = true;
            if (onLoaded != null)
            {
                onLoaded();
            }
        }

        private void Abort()
        {
            if (_request != null)
            {
                _request.Cancel();
                _request = null;
            }
        }

        protected virtual void OnDestroy()
        {
            Abort();
        }
    }

    /// <summary>
    /// An item that is a prefab (background, bridge, weather): the copy of the previous item is
    /// replaced by a copy of the new one under the castle.
    /// </summary>
    public abstract class BaseCustomizePrefabLoader : BaseCustomizeLoader
    {
        private GameObject _instance;

        protected GameObject Instance
        {
            get { return _instance; }
        }

        protected override IResourcesRequest<FakeRequestResult> RequestAssets(string bundleName, Action<Object[]> onAssets, Action onError)
        {
            return Main.Instance.ResourcesManager.AssetBundles.GetAssetsFromBundleAsync<GameObject>(bundleName, onAssets, onError, false);
        }

        protected override void Apply(CustomizeCastleItemInfo item, Object[] assets)
        {
            if (_instance != null)
            {
                Destroy(_instance);
                _instance = null;
            }

            GameObject prefab = FindAsset<GameObject>(assets, item.PrefabName);
            if (prefab == null)
            {
                Logger.Error("Customize " + Category + ": no prefab " + item.PrefabName);
            }
            else
            {
                _instance = Instantiate(prefab, transform, false);
            }
            OnPrefabApplied(item);
        }

        protected abstract void OnPrefabApplied(CustomizeCastleItemInfo item);
    }

    /// <summary>
    /// An item that is a texture (walls, roof, windows, flags): it is put on the castle's material.
    /// </summary>
    public abstract class BaseCustomizeMaterialTextureLoader : BaseCustomizeLoader
    {
        private Texture2D _texture;

        public static string GetFullBundleName(string textureName)
        {
            return "assets/customize/textures/" + textureName;
        }

        public Texture GetLoadedTexture()
        {
            return _texture;
        }

        protected override string GetBundleName(CustomizeCastleItemInfo item)
        {
            return GetFullBundleName(item.TextureName.ToLower());
        }

        protected override IResourcesRequest<FakeRequestResult> RequestAssets(string bundleName, Action<Object[]> onAssets, Action onError)
        {
            return Main.Instance.ResourcesManager.AssetBundles.GetAssetsFromBundleAsync<Texture2D>(bundleName, onAssets, onError, false);
        }

        protected override void Apply(CustomizeCastleItemInfo item, Object[] assets)
        {
            _texture = FindAsset<Texture2D>(assets, item.TextureName);
            if (_texture == null)
            {
                Logger.Error("Customize " + Category + ": no texture " + item.TextureName);
            }
            OnTextureApplied(item, _texture);
        }

        protected abstract void OnTextureApplied(CustomizeCastleItemInfo item, Texture2D texture);

        protected static void SetTexture(Material material, Texture2D texture)
        {
            if (material != null && texture != null)
            {
                material.mainTexture = texture;
            }
        }
    }
}
