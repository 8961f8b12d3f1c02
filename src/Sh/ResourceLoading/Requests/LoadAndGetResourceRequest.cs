/*
 * Gets a typed resource in two stages on a coroutine started by the constructor. First a preload
 * request from the delegate makes the file available. Then a local request from the delegate turns
 * it into a T. If the first attempt ends with FailedBrokenResource, the delegate deletes the
 * resource and one more attempt runs. _state goes from Loading to Finished, or to Cancelled
 * through Cancel. _resultState holds the outcome and _content the value on success. GetProgress
 * reports only the preload stage.
 */
using System.Collections;

using Sh.Utils.Log;

namespace Sh.ResourceLoading.Requests
{
    public class LoadAndGetResourceRequest<T> : IResourcesRequest<T> where T : class
    {
        public LoadAndGetResourceRequest(string name, ILoadAndGetResourceRequestDelegate requestDelegate)
        {
            _name = name;
            _delegate = requestDelegate;
            _coroutine = Work();
            Main.Instance.StartCoroutine(_coroutine);  
        }

        public ResourcesRequestResult GetResultState()
        {
            return _resultState;
        }

        public float GetProgress()
        {
            return _progress;
        }

        /// <summary>
        /// _state is set first so the sub-request loops in WorkSingleTry stop. The sub-requests are
        /// cancelled and dropped, and the coroutine is halted.
        /// </summary>
        public void Cancel()
        {
            _state = ResourcesRequestState.Cancelled;
            if (_loadRequest != null)
            {
                _loadRequest.Cancel();
                _loadRequest = null;
            }
            if (_getRequest != null)
            {
                _getRequest.Cancel();
                _getRequest = null;
            }
            if (_coroutine != null)
            {
                Main.Instance.StopCoroutine(_coroutine);
                _coroutine = null;
            } 
        }
        
        public bool IsFinished()
        {
            return _state.Finished();
        }

        public bool Succeeded()
        {
            return _resultState.Succeeded();
        }
        
        public T GetResult()
        {
            return _content;
        }
        
        private IEnumerator _coroutine;
        private readonly string _name;

        private float _progress;
        private T _content;
        private readonly ILoadAndGetResourceRequestDelegate _delegate;

        private IResourcesRequest<FakeRequestResult> _loadRequest;
        private IResourcesRequest<T> _getRequest;
        
        // work related
        private ResourcesRequestResult _resultState;
        private ResourcesRequestState _state = ResourcesRequestState.Loading;

        private IEnumerator Work()
        {
            // Yielding the nested enumerator runs WorkSingleTry to completion before Work
            // continues.
            yield return WorkSingleTry(false);
            // Only a broken resource triggers the single retry. Any other failure, or a cancel,
            // skips it.
            if (_resultState == ResourcesRequestResult.FailedBrokenResource)
            {
                _delegate.DeleteResource(_name);
                yield return WorkSingleTry(true);
            }

            // Keeps a Cancelled state from being turned into Finished.
            if (_state != ResourcesRequestState.Cancelled)
            {
                _state = ResourcesRequestState.Finished;
            }

            _coroutine = null;
        }
        
        /// <summary>
        /// afterBrokenBundle decides whether a failure marks the request Finished here. On the
        /// first attempt Work sets Finished after deciding on a retry.
        /// </summary>
        private IEnumerator WorkSingleTry(bool afterBrokenBundle)
        {
            // loading
            _loadRequest = _delegate.CreatePreloadRequest(_name);
            // A missing preload request ends the request at once with Failed. That is not
            // FailedBrokenResource, so no retry follows.
            if (_loadRequest == null)
            {
                _state = ResourcesRequestState.Finished;
                _resultState = ResourcesRequestResult.Failed;
                yield break;
            }
            // _loadRequest can become null because Cancel clears it. Progress is copied every
            // frame while waiting.
            while (_state != ResourcesRequestState.Cancelled && _loadRequest != null && !_loadRequest.IsFinished())
            {
                _progress = _loadRequest.GetProgress();
                yield return null;
            }

            if (_state == ResourcesRequestState.Cancelled)
            {
                yield break;
            }

            if (_loadRequest == null || !_loadRequest.Succeeded())
            {
                // The preload's own result state is passed on, so a FailedBrokenResource from the
                // preload also leads to deletion and retry.
                _resultState = _loadRequest != null ? _loadRequest.GetResultState() : ResourcesRequestResult.Failed;
                if (afterBrokenBundle)
                {
                    _state = ResourcesRequestState.Finished;
                }
                yield break;
            }

            // The local request can already be finished, for example a ReadyRequest, in which case
            // the loop below does not wait.
            _getRequest = _delegate.CreateLocalRequest<T>(_name);
            while (_state != ResourcesRequestState.Cancelled && _getRequest != null && !_getRequest.IsFinished())
            {
                yield return null;
            }
            if (_state == ResourcesRequestState.Cancelled)
            {
                yield break;
            }
            
            if (_getRequest == null || !_getRequest.Succeeded())
            {
                // If the first attempt's get request reports FailedBrokenResource, Work deletes
                // the file and repeats both stages. If the second attempt fails too, its state is
                // the final one.
                _resultState = _getRequest != null ? _getRequest.GetResultState() : ResourcesRequestResult.Failed;  
                if (afterBrokenBundle)
                {
                    _state = ResourcesRequestState.Finished;
                }
                yield break;
            }

            _content = _getRequest.GetResult();
            _state = ResourcesRequestState.Finished;
            _resultState = ResourcesRequestResult.Success;
        }
    }
}
