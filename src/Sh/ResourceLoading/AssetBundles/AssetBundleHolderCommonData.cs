/*
 * Holds a bundle's name, a reload retry counter and three flags that the holder and its states
 * read. The flags only move one way until Reset restores the defaults: false, true, false, and
 * zero retries.
 */
namespace Sh.ResourceLoading.AssetBundles
{
    public class AssetBundleHolderCommonData
    {
        /// <summary>
        /// With a limit of 2, broken bytes are reloaded at counts 0 and 1, and the failure at count
        /// 2 goes Dead.
        /// </summary>
        private const int MaxReloadRetriesCount = 2;
        public readonly string Name;
        private int _reloadRetriesCount;
        
        public AssetBundleHolderCommonData(string name)
        {
            Name = name;
            Reset();
        }

        public bool UnloadAllLoadedObjects { get; private set; }
        public bool DoNotDestroyOnReload { get; private set; }
        public bool ImmediateLoadFromBytes { get; private set; }
        
        public void Reset()
        {
            DoNotDestroyOnReload = false;
            UnloadAllLoadedObjects = true;
            ImmediateLoadFromBytes = false;
            _reloadRetriesCount = 0;
        }

        public void SetDoNotDestroyOnReload()
        {
            DoNotDestroyOnReload = true;
        }

        public void IncreaseReloadRetriesCount()
        {
            _reloadRetriesCount++;
        }

        public bool ReloadRetriesCountExceeded()
        {
            return _reloadRetriesCount >= MaxReloadRetriesCount;
        }

        public void UpdateUnloadType(bool unloadAllLoadedObjects)
        {
            // Only false is recorded, so one caller asking to keep loaded objects overrides every
            // caller asking to destroy them.
            if (!unloadAllLoadedObjects)
            {
                UnloadAllLoadedObjects = false;
            }
        }
        
        public void UpdateLoadFromBytesType(bool immediateLoadFromBytes)
        {
            // OR-ed in, so one immediate request makes later loads immediate until Reset.
            ImmediateLoadFromBytes |= immediateLoadFromBytes;
        }
    }
}
