/*
 * A request that is complete from the start and wraps a value given to the constructor. It always
 * reports finished with progress 1, and Cancel does nothing. It succeeds only when the value is
 * non-null, so wrapping null yields Failed.
 */
namespace Sh.ResourceLoading.Requests
{
    public class ReadyRequest<T> : IResourcesRequest<T>
    {
        public ReadyRequest(T content)
        {
            _content = content;
        }
        
        public ResourcesRequestResult GetResultState()
        {
            // Only Success or Failed are possible, never FailedBrokenResource, so a null content
            // here never triggers a retry in LoadAndGetResourceRequest.
            return Succeeded() ? ResourcesRequestResult.Success : ResourcesRequestResult.Failed;
        }
        
        public float GetProgress()
        {
            return 1.0f;
        }

        public void Cancel()
        {
        }

        public bool IsFinished()
        {
            return true;
        }

        public bool Succeeded()
        {
            return _content != null;
        }

        public T GetResult()
        {
            return _content;
        }

        private readonly T _content;
    }
}
