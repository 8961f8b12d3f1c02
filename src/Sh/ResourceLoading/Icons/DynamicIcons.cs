/*
 * Two sprite caches are filled by IconBundlesLoader. DynamicIcons starts a bundle's load the first
 * time one of its icons is asked for. PreloadedIcons starts every bundle the manifest flags as
 * preloaded in Init. When a load finishes, the loader callback writes all of that bundle's sprites
 * into the cache it was given, keyed by asset name, and SilentGet then finds them.
 */
using System.Collections.Generic;
using Sh.ResourceLoading.Requests;
using UnityEngine;

namespace Sh.ResourceLoading.Icons
{
    /// <summary>
    /// Icons of the bundles that load on demand; their sprites stay until UnloadUnused.
    /// </summary>
    public class DynamicIcons
    {
        /// <summary>
        /// Holds the sprites of every finished bundle in one map, so a name that two bundles share
        /// ends up with the sprite of whichever finished last.
        /// </summary>
        private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
        /// <summary>
        /// Keyed by bundle name, so icons of the same bundle asked for before it finishes share a
        /// single load.
        /// </summary>
        private readonly Dictionary<string, IResourcesRequest<FakeRequestResult>> _bundleRequests = new Dictionary<string, IResourcesRequest<FakeRequestResult>>();

        public IconRequest GetAsync(string iconName, IconBundle bundle, bool immediateLoadFromBytes)
        {
            Sprite sprite;
            // A cached sprite comes back at once as an already finished request.
            if (_sprites.TryGetValue(iconName, out sprite))
            {
                return new PreloadedIconRequest(sprite);
            }

            IResourcesRequest<FakeRequestResult> request;
            if (!_bundleRequests.TryGetValue(bundle.Name, out request))
            {
                // The loader writes into _sprites itself; the returned BundleIconRequest only
                // looks its icon up there once the bundle is done.
                request = IconBundlesLoader.Load(bundle.Name, _sprites);
                _bundleRequests[bundle.Name] = request;
            }

            return new BundleIconRequest(this, iconName, request);
        }

        public Sprite SilentGet(string iconName)
        {
            Sprite sprite;
            return _sprites.TryGetValue(iconName, out sprite) ? sprite : null;
        }

        public void AbortAllLoadings()
        {
            foreach (IResourcesRequest<FakeRequestResult> request in _bundleRequests.Values)
            {
                if (!request.IsFinished())
                {
                    request.Cancel();
                }
            }

            // After the clear, a later GetAsync starts a fresh load of any bundle that has no
            // sprite cached yet; sprites already loaded stay.
            _bundleRequests.Clear();
        }

        public void UnloadUnused()
        {
            AbortAllLoadings();
            // All cached sprites go along with the pending loads, so the next GetAsync for any
            // icon loads its bundle again.
            _sprites.Clear();
        }

        public void ClearBundles()
        {
            UnloadUnused();
        }
    }

    /// <summary>
    /// Icons of the bundles loaded at start.
    /// </summary>
    public class PreloadedIcons
    {
        private readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();
        /// <summary>
        /// IsInited is true once each of these has finished, whether it worked or not, and is true
        /// at once when no bundle is preloaded, because TrueForAll holds on an empty list.
        /// </summary>
        private readonly List<IResourcesRequest<FakeRequestResult>> _requests = new List<IResourcesRequest<FakeRequestResult>>();

        /// <summary>
        /// Starts loading the bundles that the icons manifest marks as preloaded.
        /// </summary>
        public void Init()
        {
            IconsManifest manifest = new IconsManifest();
            // The manifest text is read from local resources; each line names an icon and its
            // bundle.
            manifest.SetData(Main.Instance.ResourcesManager.GetLocal<string>(ResourcesIcons.IconsManifestFileName));
            foreach (IconBundle bundle in manifest.Bundles)
            {
                if (bundle.IsPreloaded())
                {
                    _requests.Add(IconBundlesLoader.Load(bundle.Name, _sprites));
                }
            }
        }

        public bool IsInited()
        {
            return _requests.TrueForAll(request => request.IsFinished());
        }

        public Sprite SilentGet(string iconName)
        {
            Sprite sprite;
            return _sprites.TryGetValue(iconName, out sprite) ? sprite : null;
        }

        public void AbortAllLoadings()
        {
            foreach (IResourcesRequest<FakeRequestResult> request in _requests)
            {
                if (!request.IsFinished())
                {
                    request.Cancel();
                }
            }
        }
    }

    internal static class IconBundlesLoader
    {
        /// <summary>
        /// Loads the bundle's sprites into the dictionary, by sprite name.
        /// </summary>
        public static IResourcesRequest<FakeRequestResult> Load(string bundleName, Dictionary<string, Sprite> sprites)
        {
            // The failure callback only logs, and no sprite is added.
            return Main.Instance.ResourcesManager.AssetBundles.GetAssetsFromBundleAsync<Sprite>(bundleName, assets =>
            {
                foreach (Object asset in assets)
                {
                    // A sprite whose name is already in the map overwrites the earlier one.
                    sprites[asset.name] = (Sprite) asset;
                }
            }, () => Utils.Log.Logger.Warning("IconBundlesLoader: cannot load icons bundle " + bundleName), false);
        }
    }
}
