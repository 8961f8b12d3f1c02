/*
 * Loads one named texture out of an asset bundle and assigns it to every material that asks for
 * it. ApplyTo assigns an already loaded texture at once. Otherwise it queues the material and
 * starts a single coroutine on Main.Instance. The coroutine polls the bundle request, and the
 * extraction callback picks the texture by case-insensitive name, fills the queued materials and
 * calls onLoaded. StopLoading cancels the coroutine and the request and empties the queue. Dispose
 * also forgets the texture, so the next ApplyTo downloads it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Sh.ResourceLoading.Requests;
using Sh.Utils.Log;

namespace Sh.ResourceLoading
{
    public class MaterialsManagerTextureLoader
    {
        private readonly string _bundleName;
        private readonly string _textureName;
        private readonly Action _onLoaded;
        private Texture2D _texture;

        /// <summary>
        /// The request carries no useful result. The extracted assets reach OnAssetsExtracted
        /// through the callback instead.
        /// </summary>
        private IResourcesRequest<FakeRequestResult> _resourceRequest;
        /// <summary>
        /// A non-null value means a load is running. ApplyTo checks it so only one coroutine starts
        /// per loader.
        /// </summary>
        private IEnumerator _coroutine;

        /// <summary>
        /// Materials that asked for the texture before it arrived. Duplicates are filtered in
        /// ApplyTo.
        /// </summary>
        private readonly List<Material> _waitingForLoadingMaterials;

        public MaterialsManagerTextureLoader(string bundleName, string textureName, Action onLoaded)
        {
            _bundleName = bundleName;
            _textureName = textureName;
            _onLoaded = onLoaded;
            _waitingForLoadingMaterials = new List<Material>();
        }

        public void Dispose()
        {
            _texture = null;
            StopLoading();
        }

        public void StopLoading()
        {
            if (_coroutine != null)
            {
                Main.Instance.StopCoroutine(_coroutine);
                _coroutine = null;
            }

            if (_resourceRequest != null)
            {
                _resourceRequest.Cancel();
                _resourceRequest = null;
            }
            _waitingForLoadingMaterials.Clear();
        }

        public void ApplyTo(Material material)
        {
            if (material == null)
            {
                Logger.Error("MaterialsManagerTextureLoader.ApplyTo material is null");
                return;
            }
            
            if (_texture != null)
            {
                material.mainTexture = _texture;
                return;
            }

            if (!_waitingForLoadingMaterials.Contains(material))
            {
                _waitingForLoadingMaterials.Add(material);
            }
            if (_coroutine == null)
            {
                _coroutine = LoadCoroutine();
                Main.Instance.StartCoroutine(_coroutine);
            }
        }
        
        private IEnumerator LoadCoroutine()
        {
            // The bundle path is "assets/rooms/Atlases/" followed by the bundle name built by
            // MaterialsManager.GetBundleName.
            _resourceRequest = Main.Instance.ResourcesManager.AssetBundles.GetAssetsFromBundleAsync<Texture2D>("assets/rooms/Atlases/" + _bundleName, OnAssetsExtracted, null, false);
            while (!_resourceRequest.IsFinished())
            {
                yield return null;
            }

            // A failure is only logged. Clearing _coroutine below lets a later ApplyTo start
            // another attempt.
            if (!_resourceRequest.Succeeded())
            {
                Logger.Error("Failed to load bundle " + _bundleName);
            }
            _resourceRequest = null;
            _coroutine = null;
            
        }

        private void OnAssetsExtracted(UnityEngine.Object[] objects)
        {
            // Array.Find returns null when no asset matches the name, and the cast yields null
            // when the match is not a Texture2D. Either way queued materials get a null texture
            // and _texture stays null.
            _texture = Array.Find(objects, delegate (UnityEngine.Object value) { return value.name.ToLower() == _textureName.ToLower(); }) as Texture2D;
            foreach (var material in _waitingForLoadingMaterials)
            {
                if (material == null)
                {
                    Logger.ErrorFormat("MaterialsManagerTextureLoader.OnAssetsExtracted material {0} is null", _textureName);
                    continue;
                }
                material.mainTexture = _texture;
            }
           
            _waitingForLoadingMaterials.Clear();
            // Called even when no texture was found, so MaterialsManager still raises
            // MaterialInitialized.
            _onLoaded();
        }
    }
}
