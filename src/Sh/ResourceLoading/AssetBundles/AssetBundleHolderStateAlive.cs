/*
 * Holds a loaded Unity bundle. Unloading applies the shared unload flag and goes back to Dead, and
 * load requests are ignored.
 */
using UnityEngine;

namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundleHolderStateAlive : AssetBundleHolderState
    {
        public readonly AssetBundle AssetBundle;
        
        public AssetBundleHolderStateAlive(AssetBundle bundle)
        {
            AssetBundle = bundle;
        }

        public override void StartUnloading()
        {
            LogInfo("AssetBundleHolderStateAlive start unloading");
            // In Unity, Unload(false) keeps objects already taken from the bundle, while true
            // destroys them too.
            AssetBundle.Unload(Data.UnloadAllLoadedObjects);
            // Entering Dead resets the shared data, so the unload flag has already been used here
            // before it goes back to true.
            SetNextState(AssetBundleHolderStateDead.NotStartedOrUnloaded());
        }

        public override float GetOverallLoadingProgress()
        {
            return 1.0f;
        }

        public override bool ShouldResetDataOnEnter()
        {
            return false;
        }

        protected override void OnEnter()
        {
        }

        public override void StartLoadingIfNeeded()
        {
        }

        public override string ToDebugString()
        {
            return "Alive";
        }
    }
}
