/*
 * Base component for objects whose graphics come from an asset bundle: a subclass supplies the
 * bundle name and handles the assets, and calls Load to start. Load stores the completion callback
 * and starts a coroutine that requests every asset of the bundle and reports progress once per
 * frame until the request finishes. A failure raises a critical error unless it was for lack of
 * free space. When the bundle is extracted, the assets reach ProcessLoadedAssets before the stored
 * callback runs. Destroying the component cancels a pending request.
 */
using System;
using System.Collections;
using Sh.ResourceLoading.Requests;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Location
{
    public abstract class BaseBundleGraphicsLoader : MonoBehaviour
    {
        private Action _onGraphicsLoaded;
        private IResourcesRequest<FakeRequestResult> _loadGraphicsRequest;
        
        protected abstract string GetAssetBundleName();
        protected abstract void ProcessLoadedAssets(UnityEngine.Object[] allAssets);

        protected void Load(Action onLoaded, Action<float> onProgress)
        {
            _onGraphicsLoaded = onLoaded;
            StartCoroutine(StartLoadGraphics(onProgress));
        }

        protected virtual void OnDestroy()
        {
            if (_loadGraphicsRequest != null)
            {
                _loadGraphicsRequest.Cancel();
                _loadGraphicsRequest = null;
            }
        }

        private IEnumerator StartLoadGraphics(Action<float> onProgress)
        {
            if (_loadGraphicsRequest != null)
            {
                // A request still pending from an earlier Load is cancelled before the field is
                // overwritten.
                _loadGraphicsRequest.Cancel();
            }
            string assetName = GetAssetBundleName();
            _loadGraphicsRequest = Main.Instance.ResourcesManager.AssetBundles.GetAssetsFromBundleAsync<UnityEngine.Object>(
                assetName,
                OnAssetBundleExtracted, null, true);
            while (!_loadGraphicsRequest.IsFinished())
            {
                onProgress?.Invoke(_loadGraphicsRequest.GetProgress());
                yield return null;
            }

            // A failure for lack of free space ends quietly, with no critical error.
            if (!_loadGraphicsRequest.Succeeded() && _loadGraphicsRequest.GetResultState() != ResourcesRequestResult.FailedNoFreeSpace)
            {
                ErrorHandler.CriticalError(ErrorType.FailedToLoadBattleGraphic, "battle graphics "  + assetName + " is not loaded");
                yield break;
            }
            _loadGraphicsRequest = null;
        }

        private void OnAssetBundleExtracted(UnityEngine.Object[] allAssets)
        {
            ProcessLoadedAssets(allAssets);
            _onGraphicsLoaded?.Invoke();
        }
    }
}
