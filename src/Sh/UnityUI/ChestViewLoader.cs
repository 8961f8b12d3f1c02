/*
 * Loads every GameObject prefab from a named asset bundle asynchronously and serves them by name.
 * Load cancels any pending request and clears IsLoaded before starting a new one. On success, each
 * prefab's material shaders are re-resolved by name, then the prefabs are stored and IsLoaded is
 * set; a load failure raises a critical error. GetPrefab relies on the list being loaded, and
 * Dispose cancels the request and drops the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ResourceLoading.Requests;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Sh.UnityUI
{
    public class ChestViewLoader
    {
        private string _bundleName;
        private IResourcesRequest<FakeRequestResult> _loadGraphicsRequest;

        private List<GameObject> _prefabs;

        public void Load(string bundleName)
        {
            _bundleName = bundleName;
            AbortRequest();

            IsLoaded = false;
            _loadGraphicsRequest = Main.Instance.ResourcesManager.AssetBundles
                .GetAssetsFromBundleAsync<GameObject>(_bundleName, OnAssetBundleExtracted, OnLoadingError, false);
        }

        private void OnLoadingError()
        {
            ErrorHandler.CriticalError(ErrorType.FailedToLoadChestGraphic, "chest graphics " + _bundleName + " could not be loaded");
        }

        public void Dispose()
        {
            AbortRequest();

            IsLoaded = false;
            _prefabs = null;
        }

        public bool IsLoaded
        {
            get; private set;
        }

        /// <summary>
        /// A "prefab/suffix" name selects the prefab by its first part, then activates only the
        /// children named "Root" or the suffix. Because the loaded prefab itself is changed, these
        /// active states remain for later calls that pass no suffix.
        /// </summary>
        public GameObject GetPrefab(String prefabName)
        {
            string suffix = null;

            if (prefabName.Contains("/"))
            {
                var splittedName = prefabName.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                prefabName = splittedName[0];
                suffix = splittedName[1];
            }

            // First throws if no loaded prefab has this name.
            GameObject gameObject = _prefabs.First(p => p.name == prefabName);
            
            if (!string.IsNullOrEmpty(suffix))
            {
                foreach (Transform child in gameObject.transform)
                {
                    string name = child.name;
                    child.gameObject.SetActive(name == "Root" || name == suffix);
                }
            }

            return gameObject;
        }

        private void OnAssetBundleExtracted(Object[] objs)
        {
            _prefabs = objs.Where(o => o is GameObject)
                .Select(PreparePrefab)
                .ToList();

            // Clearing the finished request keeps a later AbortRequest from cancelling it.
            _loadGraphicsRequest = null;

            IsLoaded = true;
        }

        /// <summary>
        /// Each non-null material's shader is replaced by the shader that Shader.Find returns for
        /// the same name; missing materials and shaders are skipped.
        /// </summary>
        private static GameObject PreparePrefab(Object o)
        {
            GameObject go = (GameObject) o;

            var rendererComponents = go.GetComponentsInChildren<Renderer>(true).ToList();
            rendererComponents.ForEach(r => r.sharedMaterials.ToList().ForEach(m =>
            {
                if (m == null || m.shader == null)
                {
                    return;
                }

                m.shader = Shader.Find(m.shader.name);
            }));
            return go;
        }

        private void AbortRequest()
        {
            if (_loadGraphicsRequest != null)
            {
                _loadGraphicsRequest.Cancel();
                _loadGraphicsRequest = null;
            }
        }
    }
}
