/*
 * Maps chest prefab ids to platform-specific bundle paths and loads chest content from them. A
 * common chest bundle is requested once, on first use, through the local path. It supplies the
 * root and reward-slot prefabs, which are cached. Each chest bundle gets one ChestViewLoader,
 * cached by bundle path. Clear disposes the loaders, drops the cached prefabs and releases the
 * common bundle, so later calls request it again.
 */
using System;
using System.Collections.Generic;
using Sh.ResourceLoading.AssetBundles;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Chests;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Sh.ResourceLoading
{
    public class ChestResourcesManager
    {
        public const string PrefabNameSeparator = "/";
        private const string ChestRootPrefabName = "ChestRootObject";
        private const string RewardSlotPrefabName = "SingleCard";
        public const string KrakenChestScenePrefabName = "Chest_Kraken_Scene";
        /// <summary>
        /// Several prefab ids can share one bundle, as Chest_Ork_01 and Chest_Ork_02 share
        /// Chest_Ork.
        /// </summary>
        private static readonly Dictionary<string,string> _prefabToBunldeMap = new Dictionary<string, string>()
        {
            {KrakenChestScenePrefabName, "Chest_Kraken"},
            {"Chest_Ork_01", "Chest_Ork"},
            {"Chest_Ork_02", "Chest_Ork"},
            {"Chest_Geroic_01", "Chest_Geroic"},
            {"Chest_Geroic_02", "Chest_Geroic"}
        };

        private IAssetBundleWrapper _commonChestBundle;
        private OpenChestRootObject _chestRootObjectPrefab;
        private OpenChestRewardSlot _rewardSlotPrefab;

        private readonly Dictionary<string, ChestViewLoader> _loaderCache = new Dictionary<string, ChestViewLoader>();

        public ChestResourcesManager()
        {
        }

        private void LazyLoadCommonBundle()
        {
            // The wrapper is kept until Clear and holds one reference on its holder.
            if (_commonChestBundle != null)
            {
                return;
            }

            _commonChestBundle = Main.Instance.ResourcesManager.AssetBundles.GetLocal(GetCommonChestBundleName());
        }

        public void Clear()
        {
            _chestRootObjectPrefab = null;
            _rewardSlotPrefab = null;

            foreach (var loader in _loaderCache.Values)
            {
                loader.Dispose();
            }

            _loaderCache.Clear();

            if (_commonChestBundle != null)
            {
                // Passing true destroys objects loaded from the bundle; the cached prefab
                // references are nulled above before this.
                _commonChestBundle.Unload(true);
                _commonChestBundle = null;
            }
        }

        public static string GetCommonChestBundleName()
        {
            // For a platform string P this gives assets/chests/P/chest_common_P.unity3d.
            return string.Format("assets/chests/{0}/chest_common_{0}.unity3d", DeviceUtils.Platform());
        }

        private static string GetChestBundleName(string prefabId)
        {
            var chestId = prefabId;
            // Only the first non-empty segment picks the bundle. Example: "Chest_Ork_02/x" gives
            // "Chest_Ork_02", which maps to "Chest_Ork" and yields
            // assets/chests/P/chest_ork_P.unity3d.
            if (chestId.Contains(PrefabNameSeparator))
            {
                var names = chestId.Split(new[] {PrefabNameSeparator}, StringSplitOptions.RemoveEmptyEntries);
                chestId = names[0];
            }

            if (_prefabToBunldeMap.ContainsKey(chestId))
            {
                chestId = _prefabToBunldeMap[chestId];
            }

            var platform = DeviceUtils.Platform();
            // An empty id gets a random name: integer Random.Range excludes its upper bound, so
            // this gives chest_01 to chest_09.
            return string.Format("{0}{1}/{2}_{1}.unity3d", "assets/chests/",
                platform, !string.IsNullOrEmpty(chestId) ? chestId.ToLower() : "chest_0" + Random.Range(1, 10));
        }

        public OpenChestRootObject GetRootObjectPrefab()
        {
            if (_chestRootObjectPrefab == null)
            {
                _chestRootObjectPrefab = LoadCommonPrefab<OpenChestRootObject>(ChestRootPrefabName);
            }

            return _chestRootObjectPrefab;
        }

        public OpenChestRewardSlot GetChestRewardSlotPrefab()
        {
            if (_rewardSlotPrefab == null)
            {
                _rewardSlotPrefab = LoadCommonPrefab<OpenChestRewardSlot>(RewardSlotPrefabName);
            }

            return _rewardSlotPrefab;
        }

        public ChestViewLoader LoadChest(string prefabId)
        {
            // The common bundle is requested before any chest bundle.
            LazyLoadCommonBundle();

            var chestBundleName = GetChestBundleName(prefabId);
            // The cache is keyed by bundle path, so prefab ids that map to the same bundle get the
            // same loader.
            if (_loaderCache.ContainsKey(chestBundleName))
            {
                return _loaderCache[chestBundleName];
            }

            var loader = new ChestViewLoader();
            // Cached before Load runs, so later calls return this loader whatever its load state.
            _loaderCache.Add(chestBundleName, loader);
            loader.Load(chestBundleName);

            return loader;
        }
        
        private T LoadCommonPrefab<T>(string prefabName) where T : MonoBehaviour
        {
            LazyLoadCommonBundle();
            // The wrapper's LoadAsset logs and returns null while the common bundle is not Alive.
            var go = _commonChestBundle.LoadAsset<GameObject>(prefabName);

            // Passing true includes inactive children.
            var components = go.GetComponentsInChildren<Graphic>(true);
            foreach(var comp in components)
            {
                // Each material gets whatever shader Shader.Find returns for its current shader's
                // name.
                if(comp.material != null)
                    comp.material.shader = Shader.Find(comp.material.shader.name);
            }

            return go.GetComponent<T>();
        }
    }
}
