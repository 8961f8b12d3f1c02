/*
 * Fetches the bundle bytes through the resources manager and polls the request once per frame in a
 * coroutine. On success the bytes go either to the synchronous LoadFromMemory or to a
 * LoadingToMemory state, depending on the shared immediate flag. On failure the state goes Dead
 * with FailedToLoadFile. Unloading cancels the request and stops the coroutine.
 */
using System.Collections;
using Sh.ResourceLoading.Requests;

namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundleHolderStateLoadingFile : AssetBundleHolderState
    {
        private IEnumerator _coroutine;
        private IResourcesRequest<byte[]> _request;

        public override void StartUnloading()
        {
            Clear();
            SetNextState(AssetBundleHolderStateDead.NotStartedOrUnloaded());
        }

        public override float GetOverallLoadingProgress()
        {
            // Example: request progress 0.5 gives 0.35 overall.
            return _request == null
                ? 0.0f
                : _request.GetProgress() * LoadingFromServerProgressPortionInOverallProgress;
        }

        public override bool ShouldResetDataOnEnter()
        {
            return false;
        }

        protected override void OnEnter()
        {
            // Guards against a second download being started for the same instance.
            if (_request != null)
            {
                LogError("AssetBundleHolder.StateLoadingFile.OnEnter already has request");
                return;
            }

            _request = Main.Instance.ResourcesManager.GetAsync<byte[]>(BundleName);
            _coroutine = WaitForBytesLoaded();
            // Unity runs the coroutine up to its first yield inside this call, so an already
            // finished request can switch state before OnEnter returns.
            Main.Instance.StartCoroutine(_coroutine);
        }

        public override void StartLoadingIfNeeded()
        {
        }

        private void Clear()
        {
            if (_request != null)
            {
                _request.Cancel();
                _request = null;
            }

            if (_coroutine != null)
            {
                Main.Instance.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }
        
        private IEnumerator WaitForBytesLoaded()
        {
            while (!_request.IsFinished())
            {
                yield return null;
            }
            
            if (!_request.Succeeded())
            {
                LogError("AssetBundleHolder.WaitForBytesLoaded cannot load");
                Clear();
                SetNextState(AssetBundleHolderStateDead.FailedToLoadFile());
                yield break;
            }
           
            var bytes = _request.GetResult();
            
            
            // Both fields are nulled before the state switch, so the Clear at the end neither
            // cancels the finished request nor stops this coroutine.
            _request = null;
            _coroutine = null;

            // The flag is read after the download, so a synchronous request made while the file
            // loads still takes effect.
            if (Data.ImmediateLoadFromBytes)
            {
                ImmediatelyLoadFromBytes(bytes);
            }
            else
            {
                SetNextState(new AssetBundleHolderStateLoadingToMemory(bytes));
            }

            Clear();
        }

        public override string ToDebugString()
        {
            return "Loading file";
        }
    }
}
