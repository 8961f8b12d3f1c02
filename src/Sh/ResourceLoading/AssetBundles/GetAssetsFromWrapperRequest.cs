/*
 * Runs a coroutine that waits for the wrapped bundle to finish loading and then extracts all
 * assets of type T, synchronously or through an async bundle request. It passes the assets to the
 * callback. It owns the wrapper and releases it in Clear on every exit, with false, so the unload
 * leaves the extracted assets in place. Cancelling sets a flag that is checked while waiting and
 * after the async extraction. onError runs only when loading or synchronous extraction fails.
 */
using System;
using System.Collections;
using Sh.ResourceLoading.Requests;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Sh.ResourceLoading.AssetBundles
{
    public class GetAssetsFromWrapperRequest<T> : IResourcesRequest<FakeRequestResult> where T : UnityEngine.Object
    {
        private readonly Action<Object[]> _callback;
        private readonly Action _onError;
        private readonly bool _loadAssetsImmediately;
        
        private AssetBundleWrapper _bundleWrapper;
        private IEnumerator _coroutine;
        /// <summary>
        /// Produces the async extraction request; nulled in Clear.
        /// </summary>
        private Func<AssetBundleRequest> _createAsynRequestFunction;

        private ResourcesRequestState _state;
        private ResourcesRequestResult _result;

        public GetAssetsFromWrapperRequest(
            AssetBundleWrapper wrapper, 
            bool loadAssetsImmediately, 
            Action<Object[]> callback,
            Action onError, 
            Func<AssetBundleRequest> createAsynRequestFunction)
        {
            _createAsynRequestFunction = createAsynRequestFunction;
            _loadAssetsImmediately = loadAssetsImmediately;
            _bundleWrapper = wrapper;
            _callback = callback;
            _onError = onError;

            _coroutine = Work();
            // Unity runs the coroutine up to its first yield before the constructor returns.
            Main.Instance.StartCoroutine(_coroutine);
        }

        public ResourcesRequestResult GetResultState()
        {
            return _result;
        }

        public float GetProgress()
        {
            // Reports 1 once Clear has released the wrapper.
            return _bundleWrapper == null ? 1.0f : _bundleWrapper.GetLoadingProgress();
        }

        public void Cancel()
        {
            // Only sets the flag; the coroutine picks it up at its next check and releases the
            // wrapper with a Failed result.
            _state = ResourcesRequestState.Cancelled;
        }

        private void Clear(ResourcesRequestResult result)
        {
            _result = result;
            
            if (_coroutine != null)
            {
               Main.Instance.StopCoroutine(_coroutine);
               _coroutine = null;
            }

            if (_bundleWrapper != null)
            {
                // False is recorded in the holder's shared data, so the holder's eventual unload
                // keeps assets already handed out.
                _bundleWrapper.Unload(false);
                _bundleWrapper = null;
            }
            _createAsynRequestFunction = null;
        }

        public bool IsFinished()
        {
            return _state.Finished();
        }

        public bool Succeeded()
        {
            return _result.Succeeded();
        }

        public FakeRequestResult GetResult()
        {
            // The assets go only to the callback; the result here only marks success.
            return Succeeded() ? FakeRequestResult.Instance : null;
        }

        private IEnumerator Work()
        {
            _state = ResourcesRequestState.Loading;
            // Polled once per frame; DidFinishLoading is true for Alive and for Dead after a
            // failure, so both end the wait.
            while (!_bundleWrapper.DidFinishLoading() && _state != ResourcesRequestState.Cancelled)
            {
                yield return null;
            }

            if (_state == ResourcesRequestState.Cancelled)
            {
                Clear(ResourcesRequestResult.Failed);
                yield break;
            }

            // Loading finished without Alive, which means a failure. onError runs here and on
            // extraction errors, not on cancel.
            if (!_bundleWrapper.IsReady())
            {
                _state = ResourcesRequestState.Finished;
                Clear(ResourcesRequestResult.Failed);
                if (_onError != null)
                {
                    _onError();
                }
                yield break;
            }

            // For cancel _state is never set to Finished, so IsFinished
            // depends on what that state reports.
            Object[] assets;
            
            if (_loadAssetsImmediately)
            {
                try
                {
                    assets = _bundleWrapper.LoadAllAssets<T>();
                }
                catch (Exception e)
                {
                    ErrorHandler.SilentReportException("GetAssetsFromWrapperAsyncRequest cannot extract assets", e);
                    _state = ResourcesRequestState.Finished;
                    Clear(ResourcesRequestResult.Failed);
                    if (_onError != null)
                    {
                        _onError();
                    }
                    yield break;
                }
            }
            else
            {
                var request = _createAsynRequestFunction();
                // Waits until the async extraction completes.
                yield return request;

                if (_state == ResourcesRequestState.Cancelled)
                {
                    Clear(ResourcesRequestResult.Failed);
                    yield break;
                }
 
                assets = request.allAssets;
            }

            _state = ResourcesRequestState.Finished;
            // finally releases the wrapper even if the callback throws; the exception still leaves
            // the coroutine.
            try
            {
                _callback(assets);
            }
            finally
            {
                Clear(ResourcesRequestResult.Success);
            }
        }
    }
}
