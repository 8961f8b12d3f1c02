/*
 * Gives access to asset bundles by name. A bundle can be fetched as a wrapper, or all its assets
 * of type T can be loaded with success and error callbacks. It also serves local bundles, cleans
 * up on game reload and logs debug info.
 */
using Sh.ResourceLoading.Requests;

namespace Sh.ResourceLoading.AssetBundles
{
    public interface IAssetBundlesCollection
    {
        IAssetBundleWrapper GetAssetBundleAsync(string name, bool immediateLoadFromBytes);

        IResourcesRequest<FakeRequestResult> GetAssetsFromBundleAsync<T>(string name, System.Action<UnityEngine.Object[]> callback, System.Action onError, bool doNotCancelOnReload) where T : UnityEngine.Object;

        IAssetBundleWrapper GetLocal(string name);

        void CleanUpOnReloadGame();
        void LogDebugInfo();
    }
}
