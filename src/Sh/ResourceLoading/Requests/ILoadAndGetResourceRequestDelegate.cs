/*
 * Request-creation side of resource loading: deletes a resource by name and creates preload or
 * typed local requests.
 */
namespace Sh.ResourceLoading.Requests
{
    public interface ILoadAndGetResourceRequestDelegate
    {
        void DeleteResource(string name);

        IResourcesRequest<FakeRequestResult> CreatePreloadRequest(string name);

        IResourcesRequest<T> CreateLocalRequest<T>(string name) where T : class;

    }
}
