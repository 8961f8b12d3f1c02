/*
 * Handle that callers get for one holder reference. Queries pass through only while the holder is
 * Alive; otherwise they log and return an empty, null or false result. Unload releases the
 * reference once and detaches the handle, which afterwards reports not ready and progress 1.
 */
using System.Linq;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundleWrapper : IAssetBundleWrapper
    {
        private readonly string _name;
        /// <summary>
        /// Nulled by Unload, which marks this handle as released.
        /// </summary>
        private AssetBundleHolder _holder;
        
        public AssetBundleWrapper(string name, AssetBundleHolder bundleHolder)
        {
            _name = name;
            _holder = bundleHolder;
        }
        
        public string[] GetAllAssetNames()
        {
            if (IsReady())
            { 
                return _holder.GetAllAssetNames();
            }

            Logger.ErrorFormat("AssetBundleWrapper.GetAllAssetNames from {0} not ready", _name);
            return new string[0];
        }

        public T LoadAsset<T>(string assetName) where T : Object
        {
            if (IsReady())
            {
                return _holder.LoadAsset<T>(assetName);
            }

            Logger.ErrorFormat("AssetBundleWrapper.LoadAsset {0} from {1} not ready", assetName, _name);
            return null;
        }

        public Object[] LoadAllAssets<T>() where T : Object
        {
            if (IsReady())
            {
                // The holder returns T[], copied here into an Object[] for the interface.
                return _holder.LoadAllAssets<T>().Cast<Object>().ToArray();
            }

            // The format has two placeholders: the asset type and the bundle name.
            Logger.ErrorFormat("AssetBundleWrapper.LoadAllAssets {0} from {1} not ready", typeof(T).Name, _name);
            return new Object[0];
        }
        
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (_holder == null)
            {
                Logger.ErrorFormat("AssetBundleWrapper.Unload {0} no holder or unloaded", _name);
                return;
            }
            
            // Release unloads the holder when this was its last reference.
            _holder.Release(unloadAllLoadedObjects);
            // With the holder cleared, a second Unload logs an error instead of lowering the count
            // again.
            _holder = null;
        }

        public bool Contains(string assetName)
        {
            if (IsReady())
            {
                return _holder.Contains(assetName);
            }

            Logger.ErrorFormat("AssetBundleWrapper.Contains {0} not ready", _name);
            return false;
        }

        public void DoNotDestroyOnReload()
        {
            _holder.DoNotDestroyOnReload();
        }

        public bool IsReady()
        {
            return _holder != null && _holder.IsReady();
        }

        public bool DidFinishLoading()
        {
            return _holder != null && _holder.DidFinishLoading();
        }

        public float GetLoadingProgress()
        {
            // A released handle reports full progress.
            return _holder == null ? 1.0f : _holder.GetLoadingProgress();
        }
    }
}
