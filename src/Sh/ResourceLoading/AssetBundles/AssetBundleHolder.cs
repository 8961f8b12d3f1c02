/*
 * Tracks one named asset bundle through a state machine and counts the wrappers that use it.
 * Creating a wrapper retains the holder and asks the current state to start loading. Each release
 * lowers the count, and reaching zero asks the current state to unload. States replace themselves
 * by calling back into SetState, and all of them share one AssetBundleHolderCommonData with the
 * name and one-way load and unload flags. Asset queries reach the Unity bundle only while the
 * state is Alive; in any other state they log an error and return an empty, null or false result.
 */
using System;
using System.Text;
using Sh.ResourceLoading.Requests;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundleHolder
    {
        /// <summary>
        /// Passed to every state through InitAndEnter, so flags set here reach whichever state is
        /// current.
        /// </summary>
        private readonly AssetBundleHolderCommonData _data;
        /// <summary>
        /// Number of wrappers handed out and not yet released.
        /// </summary>
        private int _referencesCount;
        private AssetBundleHolderState _state;
        
        public AssetBundleHolder(string bundleName)
        {
            _data = new AssetBundleHolderCommonData(bundleName);
            // Entering Dead also resets the shared data, because Dead asks for that on enter.
            SetState(AssetBundleHolderStateDead.NotStartedOrUnloaded());
        }

        public AssetBundleWrapper CreateAsyncWrapper(bool immediateLoadFromBytes)
        {
            _data.UpdateLoadFromBytesType(immediateLoadFromBytes);
            // From Dead this starts a file load; Alive and LoadingFile ignore it; LoadingToMemory
            // drops a pending unload.
            _state.StartLoadingIfNeeded();
            // The count rises for every wrapper, also when the bundle is already Alive, and needs
            // one matching Release through AssetBundleWrapper.Unload.
            Retain();
            return new AssetBundleWrapper(_data.Name, this);
        }

        public IResourcesRequest<FakeRequestResult> CreateGetAssetsAsyncRequest<T>(Action<UnityEngine.Object[]> callback, Action onError) 
            where T : UnityEngine.Object
        {
            // The request owns this wrapper and releases it in its Clear on success, failure or
            // cancel, so the count returns to where it was.
            var source = CreateAsyncWrapper(false);
            // Passing false makes the request extract assets asynchronously through
            // LoadAllAssetsAsync below.
            return new GetAssetsFromWrapperRequest<T>(source, false, callback, onError, LoadAllAssetsAsync<T>);
        }

        public IAssetBundleWrapper CreateSyncedLocalWrapper()
        {
            // Same path as the async wrapper, but the downloaded bytes go through the synchronous
            // AssetBundle.LoadFromMemory.
            return CreateAsyncWrapper(true);
        }

        public string[] GetAllAssetNames()
        {
            var stateAlive = GetActiveState<AssetBundleHolderStateAlive>("GetAllAssetNames");
            return stateAlive == null ? new string[0] : stateAlive.AssetBundle.GetAllAssetNames();
        }

        public T LoadAsset<T>(string assetName) where T : UnityEngine.Object
        {
            var stateAlive = GetActiveState<AssetBundleHolderStateAlive>("LoadAsset");
            return stateAlive == null ? null : stateAlive.AssetBundle.LoadAsset<T>(assetName);
        }

        public bool Contains(string assetName)
        {
            var stateAlive = GetActiveState<AssetBundleHolderStateAlive>("Contains");
            return stateAlive != null && stateAlive.AssetBundle.Contains(assetName);
        }

        private AssetBundleRequest LoadAllAssetsAsync<T>() where T : UnityEngine.Object
        {
            var stateAlive = GetActiveState<AssetBundleHolderStateAlive>("LoadAllAssetsAsync");
            return stateAlive == null ? null : stateAlive.AssetBundle.LoadAllAssetsAsync<T>();
        }

        public T[] LoadAllAssets<T>() where T : UnityEngine.Object
        {
            var stateAlive = GetActiveState<AssetBundleHolderStateAlive>("LoadAllAssets");
            return stateAlive == null ? new T[0] : stateAlive.AssetBundle.LoadAllAssets<T>();
        }

        public bool IsReady()
        {
            return _state is AssetBundleHolderStateAlive;
        }

        public bool DidFinishLoading()
        {
            if (IsReady())
            { 
                return true;
            }
            
            // Dead that was never started or was unloaded is not a finished load, so callers
            // polling this keep waiting in that case.
            return _state is AssetBundleHolderStateDead stateDead && stateDead.DeadBecauseFail();
        }

        public float GetLoadingProgress()
        {
            // Each state reports its share: 0 in Dead, up to 0.7 while the file loads, 0.7 to 1.0
            // while loading to memory, 1 when Alive.
            return _state.GetOverallLoadingProgress();
        }

        private void Retain()
        {
            _referencesCount++;
        }

        public void Release(bool unloadAllLoadedObjects)
        {
            // One release with false makes the eventual unload keep loaded objects, even if other
            // releases passed true.
            _data.UpdateUnloadType(unloadAllLoadedObjects);
            _referencesCount--;

            // The error is only logged; a negative count still reaches the unload below.
            if (_referencesCount < 0)
            {
                Error("Release", "reference count less than zero");
            }
            
            // Example: two wrappers give a count of 2; the first release leaves 1 and nothing
            // happens, the second reaches 0 and unloads.
            if (_referencesCount <= 0)
            {
                Unload();
            }
        }

        private void Unload()
        {
            // Alive unloads at once, LoadingFile cancels its download, LoadingToMemory waits for
            // the async load to end, and Dead does nothing.
            _state.StartUnloading();
        }

        private void SetState(AssetBundleHolderState newState)
        {
            // The field is set before InitAndEnter because OnEnter may switch state at once
            // through the callback; the reset check then reads whichever state is current by then.
            _state = newState;
            _state.InitAndEnter(_data, SetState);
            // Only Dead asks for this, clearing the retry counter and all three flags.
            if (_state.ShouldResetDataOnEnter())
            {
                _data.Reset();
            }
        }

        public void UnloadOnReloadGame()
        {
            if (_data.DoNotDestroyOnReload)
            {
                return;
            }
            
            // A holder still in use stays loaded; the error is only logged.
            if (_referencesCount > 0)
            {
                Error("ForceUnload", "has references");
                return;
            }

            Unload();
        }

        public void DoNotDestroyOnReload()
        {
            _data.SetDoNotDestroyOnReload();
        }
        
        private TStateType GetActiveState<TStateType>(string methodName)
            where TStateType : AssetBundleHolderState
        {
            if (_state is TStateType result)
            {
                return result;
            }
            Error(methodName, "wrong state " + _state.GetType().Name);
            
            return null;
        }

        private void Error(string methodName, string text)
        {
            Logger.ErrorFormat(
                "AssetBundleHolder.{0} {1} : {2}", methodName, _data.Name, text);
        }
        
        public string ToDebugString()
        {
            var sb = new StringBuilder();
            // Example: "name: Alive, refs: 2, settings = 011", where the digits are
            // DoNotDestroyOnReload, ImmediateLoadFromBytes and UnloadAllLoadedObjects.
            sb.Append(_data.Name).Append(": ").Append(_state.ToDebugString()).AppendFormat(", refs: {0}", _referencesCount)
                .AppendFormat(", settings = {0}{1}{2}", _data.DoNotDestroyOnReload ? 1 : 0, 
                    _data.ImmediateLoadFromBytes ? 1 : 0, _data.UnloadAllLoadedObjects ? 1 : 0);
            return sb.ToString();
        }
    }
}
