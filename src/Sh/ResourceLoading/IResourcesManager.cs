/*
 * Single entry point for game resources: icons and asset bundles, local and built-in lookups,
 * async preloads and typed loads that return requests, per-name server versions, deletion, and a
 * reset of the simultaneous-loading limit.
 */
using Sh.ResourceLoading.AssetBundles;
using Sh.ResourceLoading.Icons;
using Sh.ResourceLoading.Requests;

namespace Sh.ResourceLoading
{
    public interface IResourcesManager
    {
        ResourcesIcons Icons { get; }
        IAssetBundlesCollection AssetBundles { get; }

        void Delete(string name);

        T GetLocal<T>(string name) where T : class;

        T GetBuiltin<T>(string name) where T : class;

        IResourcesRequest<FakeRequestResult> PreloadAsync(string name);

        IResourcesRequest<T> GetAsync<T>(string name) where T : class;

        long GetServerVersion(string name);

        bool ContainsVersionedFile(string name);

        void ResetMaxSimultaneousLoadingsCount();
    }
}
