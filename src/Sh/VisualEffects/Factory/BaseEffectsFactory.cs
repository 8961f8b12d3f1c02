/*
 * Builds effect instances by name from a local asset bundle. For each name it loads a prefab and a
 * matching settings asset once and caches the pair. Each request then instantiates the prefab,
 * resets its scale and rotation, and adds the components described by the settings bytes,
 * returning the EffectBase found on it. EffectsFactory wraps this factory so that requests go
 * through the pool first, then the fallback that replaces nulls, then this loader. Unloading
 * releases the bundle and empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using Sh.Utils.Log;
using Sh.ResourceLoading.AssetBundles;
using System;
using Logger = Sh.Utils.Log.Logger;


namespace Sh.VisualEffects.Factory
{
	public class BaseEffectsFactory : IEffectsFactory<EffectBase>
	{
		private struct PrefabAndSettings
		{
			public GameObject Prefab;
			public byte[] Settings;
		}

		private IAssetBundleWrapper _battleEffectsBundle;
		private readonly Dictionary<string, PrefabAndSettings> _nameToPrefab = new Dictionary<string, PrefabAndSettings>();

		public BaseEffectsFactory()
		{
		}


		public EffectBase Create(string effectName)
		{
			return InnerCreate(effectName);
		}

		private EffectBase InnerCreate(string effectName)
		{
			LazyInitAssetBundle();

			if (!_nameToPrefab.ContainsKey(effectName))
			{
				// Failed loads are cached too, as a pair with null parts. The same name keeps
				// returning null without another bundle lookup until the effects are unloaded.
				_nameToPrefab[effectName] = LoadPrefab(effectName);
			}

			PrefabAndSettings prefabAndSettings = _nameToPrefab[effectName];

			if (prefabAndSettings.Prefab == null || prefabAndSettings.Settings == null)
			{
                Logger.Error("EffectFactory.Create: no prefab or settings for '" + effectName + "'");
                return null;
			}

			GameObject instanceFx = UnityEngine.Object.Instantiate(prefabAndSettings.Prefab);
			instanceFx.transform.localScale = Vector3.one;
			instanceFx.transform.localRotation = Quaternion.identity;

			EffectBase effectBase = null;

			if (ComponentsSerializer.Deserialize(instanceFx, prefabAndSettings.Settings)) 
			{
				// The search includes child objects, so the EffectBase may sit below the root.
				effectBase = instanceFx.GetComponentInChildren<EffectBase>();
				if (effectBase == null)
				{
	                Logger.Error("Try to instantiate effect without EffectBase : " + effectName);
	                UnityEngine.Object.Destroy(instanceFx);
				}
			} 
			else
			{
				Logger.Error("cannot deserialize effect '" + effectName + "'");

				UnityEngine.Object.Destroy(instanceFx);
			}

			return effectBase;
		}

		private PrefabAndSettings LoadPrefab(string effectName)
		{
			PrefabAndSettings prefabAndSettings;

			prefabAndSettings.Prefab = _battleEffectsBundle.LoadAsset<GameObject>(effectName);
			// Settings are stored in the same bundle under the effect name plus the _settings
			// suffix.
			TextAsset settingsAsset = _battleEffectsBundle.LoadAsset<TextAsset>(effectName + "_settings");

			if (prefabAndSettings.Prefab == null || settingsAsset == null)
			{
                Logger.Error("EffectFactory.LoadPrefab " + effectName + " no effect or settings in bundle");
                prefabAndSettings.Prefab = null;
				prefabAndSettings.Settings = null;
			}
			else
			{
				prefabAndSettings.Settings = settingsAsset.bytes;
			}

			return prefabAndSettings;
		}

		private void LazyInitAssetBundle()
		{
			if (_battleEffectsBundle == null)
			{
				_battleEffectsBundle = Main.Instance.ResourcesManager.AssetBundles.GetLocal(GetBattleEffectsBundleFileName());
			}
		}

		public static string GetBattleEffectsBundleFileName()
		{
			return "assets/effects/battleeffects_" + DeviceUtils.Platform() + ".unity3d";
		}
		
		public void UnloadBattleEffects()
		{
			if (_battleEffectsBundle != null)
			{
				_battleEffectsBundle.Unload(true);
				_battleEffectsBundle = null;
			}

			_nameToPrefab.Clear();
		}

		public void PreloadBattleEffects(IEnumerable<string> effectNames)
		{
			LazyInitAssetBundle();
			InnerPreloadBattleEffects(effectNames);
		}

		private void InnerPreloadBattleEffects(IEnumerable<string> effectNames)
		{
			foreach (string effectName in effectNames)
			{
				// Any name already in the cache is skipped, including one whose load failed.
				if (_nameToPrefab.ContainsKey(effectName))
				{
					continue;
				}

				EffectBase preLoadFactoryInstance = InnerCreate(effectName);
				if (preLoadFactoryInstance == null)
				{
					continue;
				}

				IProjectile projectile = preLoadFactoryInstance.AsProjectile();
				CompositeProjectile compositeProj = projectile as CompositeProjectile;
				if (compositeProj != null)
				{
					// Composite projectiles create their parts by name later, so their part names
					// are preloaded as well, recursively.
					InnerPreloadBattleEffects(compositeProj.GetSubProjectilesNames());
				}

				// The preload instance only serves to fill the cache and is destroyed at once; it
				// bypasses the pool.
				preLoadFactoryInstance.DestroyAfter(0f);
			}
		}
	}
	
	public static class EffectsFactory
	{
		private class ConcreteToInterfaceConverterFactory : IEffectsFactory<IVisualEffect>
		{
			private readonly IEffectsFactory<EffectBase> _delegateFactory;

			public ConcreteToInterfaceConverterFactory(IEffectsFactory<EffectBase> delegateFactory)
			{
				_delegateFactory = delegateFactory;
			}

			public IVisualEffect Create(string effectName) 
			{
				return _delegateFactory.Create(effectName);
			}

			public void UnloadBattleEffects()
			{
				_delegateFactory.UnloadBattleEffects();
			}

			public void PreloadBattleEffects(IEnumerable<string> effectNames)
			{
				_delegateFactory.PreloadBattleEffects(effectNames);
			}
		}

		private static IEffectsFactory<IVisualEffect> _instance;

		public static IEffectsFactory<IVisualEffect> Instance
		{
			get
			{
				if (_instance == null)
				{
					var factory = new BaseEffectsFactory();
					// With this wrapping order, the pool's creation callback gets a non-null
					// effect even when loading fails.
					var declHolder = new NonNullableEffectsFactory(factory);
					var pooled = new PooledEffectsFactory(declHolder);
					_instance = new ConcreteToInterfaceConverterFactory(pooled);
				} 

				return _instance;
			}
		}
	}
}
