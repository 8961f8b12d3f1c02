/*
 * Resolves icon names to sprites through a manifest that maps each icon to a bundle. Icons in
 * preloaded bundles come back at once from the preloaded set, and the rest are loaded through the
 * dynamic set. Init fills the manifest from a locally stored string and clears the dynamic
 * bundles, so it has to run before GetAsync can find anything. A name missing from the manifest
 * still gets a preloaded lookup before the shared failed request is returned. Get is synchronous
 * and looks only in the preloaded set.
 */
using System;
using UnityEngine;
using Sh.Utils;
using Object = UnityEngine.Object;
using Log = Sh.Utils.Log;

namespace Sh.ResourceLoading.Icons
{
	public class ResourcesIconsImpl : ResourcesIcons
	{
		private readonly IconsManifest _manifest = new IconsManifest();
		private readonly DynamicIcons _dynamic = new DynamicIcons();
		private readonly PreloadedIcons _preloaded = new PreloadedIcons();
		
		public ResourcesIconsImpl()
		{
		}
		
		public override void AbortAllLoadings()
		{
			Log.Logger.Warning("ResourceIcons.AbortAllLoadings");
			_preloaded.AbortAllLoadings();
			_dynamic.AbortAllLoadings();
		}

		public override void UnloadUnused()
		{
			_dynamic.UnloadUnused();
		}

		public override IconRequest GetAsync(string iconName)
		{
			return GetAsync(iconName, false);
		}

		public override IconRequest GetAsyncWithImmediateLoadingFromBytes(string iconName)
		{
			return GetAsync(iconName, immediateLoadFromBytes: true);
		}

		/// <summary>
		/// For a manifest hit, the bundle decides between a ready preloaded request and a dynamic
		/// load. immediateLoadFromBytes matters only on the dynamic path.
		/// </summary>
		private IconRequest GetAsync(string iconName, bool immediateLoadFromBytes)
		{
			if (!_manifest.Contains(iconName))
			{
				Sh.Utils.Log.Logger.Warning("ResourcesIconsImpl.GetAsync no icon " + iconName + " in manifest");
				
				var fallbackSprite = _preloaded.SilentGet(iconName);
				return fallbackSprite != null
					? (IconRequest) new PreloadedIconRequest(fallbackSprite)
					: FailedIconRequest.Instance;
			}
			
			var iconBundle = _manifest.GetBundleForIcon(iconName);
			if (iconBundle.IsPreloaded())
			{
				var preloadedIcon = _preloaded.SilentGet(iconName);
				if (preloadedIcon != null)
				{
					return new PreloadedIconRequest(preloadedIcon);
				}
				Sh.Utils.Log.Logger.Warning("ResourcesIconsImpl.GetAsync no icon " + iconName + " in preloaded bundles");
				Sh.Utils.Log.Logger.Error("ResourcesIconsImpl.GetAsync no icon in preloaded bundles");
				return FailedIconRequest.Instance;
			}

			return _dynamic.GetAsync(iconName, iconBundle, immediateLoadFromBytes);
		}

		public override void Init()
		{
			// The manifest text is read through the resources manager as a local string. Every
			// GetAsync lookup depends on it.
			_manifest.SetData(Main.Instance.ResourcesManager.GetLocal<string>(ResourcesIcons.IconsManifestFileName));
			_dynamic.ClearBundles();
			_preloaded.Init();
		}

		public override bool IsInited()
		{
			// Readiness reflects only the preloaded set. The manifest and the dynamic set are not
			// checked.
			return _preloaded.IsInited();
		}

		/// <summary>
		/// Never starts a load. An icon held only in a dynamic bundle returns null here and logs a
		/// warning.
		/// </summary>
		public override Sprite Get(string iconName)
		{
			var icon =  _preloaded.SilentGet(iconName);
			
			if (icon == null)
			{
				Log.Logger.Warning($"Icon {iconName} not loaded!");
			}

			return icon;
		}
	}
}
