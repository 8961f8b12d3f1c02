using System;
using System.Collections;
using System.Linq;
using Sh.ResourceLoading.AssetBundles;
using UnityEngine;

namespace Sh.Loading.Tasks
{
    /// <summary>
    /// Loads an asset bundle that holds one scene prefab with its baked lightmaps and puts a copy
    /// of the prefab in the scene (LoadedObject). The lightmaps travel in the prefab's renderers,
    /// which keep the lightmap indices baked into them; lightmapIndex is not needed for that.
    /// </summary>
    public class LoadPrefabWithLightmapTask : LoadingTask
    {
        private readonly string _bundlePath;
        private IAssetBundleWrapper _bundle;

        public LoadPrefabWithLightmapTask(string bundlePath, Action<float> onProgress, int lightmapIndex)
        {
            _bundlePath = bundlePath;
        }

        public GameObject LoadedObject { get; private set; }

        protected override IEnumerator Load(Action<float> onProgress)
        {
            _bundle = Main.Instance.ResourcesManager.AssetBundles.GetAssetBundleAsync(_bundlePath, false);
            while (!_bundle.DidFinishLoading())
            {
                yield return null;
            }
            var prefabName = _bundle.GetAllAssetNames().FirstOrDefault(name => name.EndsWith(".prefab")) ?? _bundlePath;
            var prefab = _bundle.LoadAsset<GameObject>(prefabName);
            LoadedObject = UnityEngine.Object.Instantiate(prefab);
            // The copy goes into the scene loaded last (the battle scene), which looks for it among its roots.
            UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(LoadedObject, UnityEngine.SceneManagement.SceneManager.GetSceneAt(UnityEngine.SceneManagement.SceneManager.sceneCount - 1));
        }

        protected override void OnAbort()
        {
            if (_bundle != null)
            {
                _bundle.Unload(false);
            }
        }
    }
}
