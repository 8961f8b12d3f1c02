/*
 * Base for the holder's states. Each state gets the shared data and a callback into the holder's
 * SetState, then runs OnEnter. Subclasses move on through SetNextState and share helpers for
 * synchronous loading from bytes and for retrying a download when bytes fail to become a bundle.
 */
using System;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ResourceLoading.AssetBundles
{
    public abstract class AssetBundleHolderState
    {
        /// <summary>
        /// Fetching the file makes up 70% of overall progress, and turning it into a bundle the
        /// remaining 30%.
        /// </summary>
        protected const float LoadingFromServerProgressPortionInOverallProgress = 0.7f;
        private Action<AssetBundleHolderState> _setNextStateCallback;
        private AssetBundleHolderCommonData _data;

        public abstract void StartLoadingIfNeeded();
        public abstract void StartUnloading();
        public abstract float GetOverallLoadingProgress();
        public abstract bool ShouldResetDataOnEnter();
        public abstract string ToDebugString();
        protected abstract void OnEnter();

        public void InitAndEnter(AssetBundleHolderCommonData data, Action<AssetBundleHolderState> setNextStateCallback)
        {
            _data = data;
            _setNextStateCallback = setNextStateCallback;
            OnEnter();
        }

        /// <summary>
        /// The callback is dropped after its first use, so each state instance can replace itself
        /// only once; any later call only logs an error.
        /// </summary>
        protected void SetNextState(AssetBundleHolderState state)
        {
            if (_setNextStateCallback == null)
            {
                LogError("AssetBundleHolderState.SetNextState callback is null");
                return;
            }
            
            _setNextStateCallback(state);
            _setNextStateCallback = null;
        }

        protected void TryReloadOnLoadToMemoryError(byte[] failedBytes)
        {
            // Logs the size and a printable prefix of the bytes, then a dump of every holder in
            // the collection.
            Logger.Warning($"Broken bundle {BundleName} size: {failedBytes?.Length.ToString() ?? "null"} first bytes: '{ByteUtils.GetFirstBytesAsPrintableString(failedBytes)}'");
            Main.Instance.ResourcesManager.AssetBundles.LogDebugInfo();

            if (!_data.ReloadRetriesCountExceeded())
            {
                Logger.WarningFormat("AssetBundleHolderState.TryReloadOnLoadToMemoryError reload ({0})", BundleName);
                _data.IncreaseReloadRetriesCount();
                
                // The resource is deleted before the new LoadingFile state's OnEnter calls
                // GetAsync for the same name.
                Main.Instance.ResourcesManager.Delete(BundleName);

                // The retry counter is not reset here, because only Dead resets data, so repeated
                // failures count up to the limit.
                SetNextState(new AssetBundleHolderStateLoadingFile());
            }
            else
            {
                Logger.WarningFormat(
                    "AssetBundleHolderState.TryReloadOnLoadToMemoryError retries count exceeded for {0}", BundleName);
                SetNextState(AssetBundleHolderStateDead.FailedToLoadToMemory());
            }
        }
        
        protected void ImmediatelyLoadFromBytes(byte[] bytes)
        {
            LogInfo("AssetBundleHolderState.ImmediatelyLoadFromBytes");
            var bundle = (AssetBundle)null;
            // LoadFromMemory may throw or return null; both lead to the retry path below.
            try
            {
                bundle = AssetBundle.LoadFromMemory(bytes);
            }
            catch (Exception e)
            {
                ErrorHandler.ReportExceptionLegacy(
                    "AssetBundleHolderState.WaitForBytesLoaded cannot load from memory " + BundleName, e);
            }
            
            if (bundle != null)
            {
                SetNextState(new AssetBundleHolderStateAlive(bundle));
            }
            else
            {
                TryReloadOnLoadToMemoryError(bytes);
            }
        }

        protected void LogError(string text)
        {
            ErrorHandler.LogError($"{text} ({BundleName})", Statistics.ClientErrorType.AssetBundlesCollectionError);
        }
        
        protected void LogInfo(string text)
        {
            Logger.LogFormat("{0} ({1})", text, BundleName);
        }

        protected string BundleName => _data.Name;
        protected AssetBundleHolderCommonData Data => _data;
    }
}
