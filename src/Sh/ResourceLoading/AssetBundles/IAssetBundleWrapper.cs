/*
 * Wraps an asset bundle: readiness and load-finished checks, asset listing, lookup and typed
 * loading, unloading, and an opt-out from destruction on reload.
 */
namespace Sh.ResourceLoading.AssetBundles
{
    public interface IAssetBundleWrapper
    {
        bool IsReady();

        bool DidFinishLoading();

        void Unload(bool unloadAllLoadedObjects);

        string[] GetAllAssetNames();

        T LoadAsset<T>(string assetName) where T : UnityEngine.Object;

        bool Contains(string assetName);

        void DoNotDestroyOnReload();
    }
}
