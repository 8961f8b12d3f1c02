/*
 * Idle or failed state. Its reason tells whether the bundle was never loaded or was unloaded, or
 * whether fetching the file or turning the bytes into a bundle failed. Entering it resets the
 * shared data, and a load request starts a new file load with any reason.
 */
namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundleHolderStateDead : AssetBundleHolderState
    {
        private enum Reason
        {
            NotStartedOrUnloaded,
            FailedToLoadFile,
            FailedToLoadToMemory
        }
        
        private readonly Reason _reason;
        
        private AssetBundleHolderStateDead(Reason reason)
        {
            _reason = reason;
        }

        public static AssetBundleHolderStateDead NotStartedOrUnloaded()
        {
            return new AssetBundleHolderStateDead(Reason.NotStartedOrUnloaded);
        }
        
        public static AssetBundleHolderStateDead FailedToLoadFile()
        {
            return new AssetBundleHolderStateDead(Reason.FailedToLoadFile);
        }

        public static AssetBundleHolderStateDead FailedToLoadToMemory()
        {
            return new AssetBundleHolderStateDead(Reason.FailedToLoadToMemory);
        }

        /// <summary>
        /// The holder's DidFinishLoading uses this to end waits after a failure.
        /// </summary>
        public bool DeadBecauseFail()
        {
            return _reason == Reason.FailedToLoadFile || _reason == Reason.FailedToLoadToMemory;
        }

        public override void StartUnloading()
        {
        }

        public override float GetOverallLoadingProgress()
        {
            return 0f;
        }

        public override bool ShouldResetDataOnEnter()
        {
            return true;
        }

        protected override void OnEnter()
        {
        }

        public override void StartLoadingIfNeeded()
        {
            SetNextState(new AssetBundleHolderStateLoadingFile());
        }

        public override string ToDebugString()
        {
            return "Dead: " + _reason;
        }
    }
}
