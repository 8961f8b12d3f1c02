/*
 * Keeps one AssetBundleHolder per bundle name and hands out wrappers or asset requests from it.
 * Holders are created on first use and stay in the dictionary after unloading, back in Dead and
 * ready to load again. A game reload asks each holder to unload, unless it is flagged to survive
 * or still has references.
 */
using System.Collections.Generic;
using System.Text;
using Sh.ResourceLoading.Requests;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundlesCollection : IAssetBundlesCollection
    {
        /// <summary>
        /// Despite the field name, the values are holders, keyed by bundle name.
        /// </summary>
        private readonly Dictionary<string, AssetBundleHolder> _bundleNameToWrapper 
            = new Dictionary<string, AssetBundleHolder>();

        public IAssetBundleWrapper GetAssetBundleAsync(string name, bool immediateLoadFromBytes)
        {
            return GetOrCreateBundleHolder(name).CreateAsyncWrapper(immediateLoadFromBytes);
        }

        public IResourcesRequest<FakeRequestResult> GetAssetsFromBundleAsync<T>(string name, 
            System.Action<Object[]> callback, System.Action onError, bool doNotCancelOnReload) 
            where T : UnityEngine.Object
        {
            var holder = GetOrCreateBundleHolder(name);
            // The flag is set before the request starts loading and lasts until the holder next
            // enters Dead, which resets the data.
            if (doNotCancelOnReload)
            {
                holder.DoNotDestroyOnReload();
            }

            return holder.CreateGetAssetsAsyncRequest<T>(callback, onError);
        }

        public IAssetBundleWrapper GetLocal(string name)
        {
            return GetOrCreateBundleHolder(name).CreateSyncedLocalWrapper();
        }

        public void CleanUpOnReloadGame()
        {
            foreach (var pair in _bundleNameToWrapper)
            {
                // Holders with references log an error and stay loaded; flagged holders are
                // skipped silently.
                pair.Value.UnloadOnReloadGame();
            }
        }

        private AssetBundleHolder GetOrCreateBundleHolder(string name)
        {
            // Example: two calls with the same name return the same holder, so both wrappers share
            // one load and one reference count.
            if (!_bundleNameToWrapper.ContainsKey(name))
            {
                var holder = new AssetBundleHolder(name);
                _bundleNameToWrapper[name] = holder;
            }
            return _bundleNameToWrapper[name];
        }

        public void LogDebugInfo()
        {
            Logger.Log(ToDebugString());
        }

        private string ToDebugString()
        {
            var sb = new StringBuilder();
            sb.Append("AssetBundlesCollection[").AppendLine();
            
            foreach (var pair in _bundleNameToWrapper)
            {
                sb.Append("    ").Append(pair.Value.ToDebugString()).AppendLine();                   
            }
            
            sb.Append("]").AppendLine();

            return sb.ToString();
        }
    }
}
