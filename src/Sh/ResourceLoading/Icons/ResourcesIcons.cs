using UnityEngine;

namespace Sh.ResourceLoading.Icons
{
    /// <summary>
    /// The game's icons: a manifest tells which bundle holds each icon; icons of preloaded bundles
    /// are at hand at once, the others load with their bundle on demand.
    /// </summary>
    public abstract class ResourcesIcons
    {
        /// <summary>
        /// Local text file: one line per icon, "icon bundle", with "preloaded" after the bundle
        /// when that bundle is loaded at start.
        /// </summary>
        public const string IconsManifestFileName = "icons_manifest.txt";

        public abstract void Init();

        public abstract bool IsInited();

        public abstract void AbortAllLoadings();

        public abstract void UnloadUnused();

        public abstract IconRequest GetAsync(string iconName);

        public abstract IconRequest GetAsyncWithImmediateLoadingFromBytes(string iconName);

        /// <summary>
        /// A preloaded icon, or null.
        /// </summary>
        public abstract Sprite Get(string iconName);
    }
}
