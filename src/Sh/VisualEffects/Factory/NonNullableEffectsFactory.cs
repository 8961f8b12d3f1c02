/*
 * Forwards effect requests to another factory. When that factory returns null, it logs a warning
 * and returns an EmptyEffect on a new object named FakeEffect_ followed by the effect name, so
 * callers always get an effect. Unloading and preloading are passed straight through.
 */
using System.Collections.Generic;
using UnityEngine;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.VisualEffects.Factory
{
	public class NonNullableEffectsFactory : IEffectsFactory<EffectBase>
	{
		private readonly IEffectsFactory<EffectBase> _delegateFactory;

		public NonNullableEffectsFactory(IEffectsFactory<EffectBase> delegateFactory)
		{
			_delegateFactory = delegateFactory;
		}

		public EffectBase Create(string effectName)
		{
			var newObject = _delegateFactory.Create(effectName);
			if (newObject != null)
			{
				return newObject;
			}

			Logger.Warning("NonNullableEffectsFactory.Create delegate returned null for " + effectName);

			var fakeEffectObj = new GameObject("FakeEffect_" + effectName);
			newObject = fakeEffectObj.AddComponent<EmptyEffect>();
			
			return newObject;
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
}
