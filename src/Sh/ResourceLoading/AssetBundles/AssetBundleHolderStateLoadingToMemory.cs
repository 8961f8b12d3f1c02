/*
 * Turns downloaded bytes into a bundle with LoadFromMemoryAsync and waits for it in a coroutine.
 * An unload request cannot stop the async load, so it only sets a flag, and the bundle is unloaded
 * as soon as it appears. A new load request clears that flag. A synchronous request arriving
 * meanwhile loads the same bytes with LoadFromMemory and unloads the async result when it
 * completes.
 */
using System.Collections;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundleHolderStateLoadingToMemory : AssetBundleHolderState
    {
        private readonly byte[] _bytes;
        private AssetBundleCreateRequest _bundleRequest;
        private IEnumerator _coroutine;
        /// <summary>
        /// Set by StartUnloading, cleared by StartLoadingIfNeeded, read once the async load ends.
        /// </summary>
        private bool _unloadOnComplete;
        
        public AssetBundleHolderStateLoadingToMemory(byte[] bytes)
        {
            _bytes = bytes;
        }

        public override void StartUnloading()
        {
            LogInfo("AssetBundleHolderStateLoadingToMemory start unloading");
            // No state change here: the holder stays in this state until LoadToMemoryAsync
            // finishes.
            _unloadOnComplete = true;
        }

        public override float GetOverallLoadingProgress()
        {
            // Example: async progress 0.5 gives 0.7 + 0.15 = 0.85.
            return LoadingFromServerProgressPortionInOverallProgress
                   + (_bundleRequest == null ? 0f : _bundleRequest.progress) * 0.3f;
        }

        public override bool ShouldResetDataOnEnter()
        {
            return false;
        }

        protected override void OnEnter()
        {
            LogInfo("AssetBundleHolderStateLoadingToMemory.OnEnter");
            
            if (_bundleRequest != null)
            {
                LogError("AssetBundleHolder.StateLoadingToMemory.OnEnter already has bundle request");
                return;
            }
            
            _bundleRequest = AssetBundle.LoadFromMemoryAsync(_bytes);
            _coroutine = LoadToMemoryAsync();
            Main.Instance.StartCoroutine(_coroutine);
        }

        public override void StartLoadingIfNeeded()
        {
            // A new wrapper means the bundle is wanted again, so a pending unload is dropped.
            _unloadOnComplete = false;
            if (Data.ImmediateLoadFromBytes)
            {
                LogError("AssetBundleHolderStateLoadingToMemory.StartLoadingIfNeeded immediateLoadFromBytes conflict");
                // This switches the holder's state right away, so the rest of the method only
                // handles the async load left behind.
                ImmediatelyLoadFromBytes(_bytes);
                
                // Clear nulls _bundleRequest, so the request is kept in a local for the completion
                // handler.
                var pendingRequest = _bundleRequest;
                Clear();
                if (pendingRequest != null)
                {
                    // The late async bundle is unloaded with true, because the holder now uses the
                    // bundle from LoadFromMemory.
                    pendingRequest.completed += _ =>
                    {
                        if (pendingRequest.assetBundle != null)
                        {
                            pendingRequest.assetBundle.Unload(true);
                        }
                    };
                }
            }
        }

        private IEnumerator LoadToMemoryAsync()
        {
            // Unity resumes the coroutine once the AssetBundleCreateRequest is done.
            yield return _bundleRequest;

            if (_bundleRequest == null)
            {
                LogError("AssetBundleHolder.StateLoadingToMemory bundle request becomes null");
                TryReloadOnLoadToMemoryError(null);
                yield break;
            }
                
            // An unload asked for during loading takes priority: the new bundle is unloaded with
            // its objects and the state goes Dead.
            if (_unloadOnComplete)
            {
                LogInfo("AssetBundleHolderStateLoadingToMemory unloading after loaded from memory");
                
                if (_bundleRequest.assetBundle != null)
                {
                    _bundleRequest.assetBundle.Unload(true);
                }
                SetNextState(AssetBundleHolderStateDead.NotStartedOrUnloaded());
            }
            else if (_bundleRequest.assetBundle == null)
            {
                // A null bundle counts as broken bytes and goes through the reload retry path.
                TryReloadOnLoadToMemoryError(_bytes);
            }
            else
            {
                SetNextState(new AssetBundleHolderStateAlive(_bundleRequest.assetBundle));
            }

            Clear();
        }

        private void Clear()
        {
            if (_coroutine != null)
            {
                Main.Instance.StopCoroutine(_coroutine);
                _coroutine = null;
            }
            
            _bundleRequest = null;
        }

        public override string ToDebugString()
        {
            return "Loading from memory. Unload on complete: " + _unloadOnComplete;
        }
    }
}
