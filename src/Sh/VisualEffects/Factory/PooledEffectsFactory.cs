/*
 * Keeps one GameObjectPool per effect name and serves effects from it. New instances come from the
 * wrapped factory only when the pool needs them. Each created effect is told its pool, so it can
 * be returned there later. Unloading clears and drops every pool before unloading the wrapped
 * factory.
 */
using UnityEngine;
using Sh.Units;
using System.Collections.Generic;

namespace Sh.VisualEffects.Factory
{
	public class PooledEffectsFactory : IEffectsFactory<EffectBase>
	{
		private readonly IEffectsFactory<EffectBase> _delegateFactory;
		private Transform _poolsRoot;
		private readonly Dictionary<string, GameObjectPool> _pools = new Dictionary<string, GameObjectPool>();


		public PooledEffectsFactory(IEffectsFactory<EffectBase> delegateFactoryFactory)
		{
			_delegateFactory = delegateFactoryFactory;
		}

		public EffectBase Create(string effectName)
		{
			if (!_pools.ContainsKey(effectName))
			{
				var pool = new GameObjectPool();
				pool.Init(() => 
				{
					var createdEffect = _delegateFactory.Create(effectName);
					// The lambda captures this pool, so every instance it creates belongs to the
					// pool for this name.
					createdEffect.SetPool(pool);
					return createdEffect.gameObject;
				}, 
                    2, effectName, null);
				_pools[effectName] = pool;
			}

			var gameObject = _pools[effectName].Get(true);
			var effect = gameObject.GetComponentInChildren<EffectBase>();
			// Clears any parent the pooled object had before it is handed out.
			effect.SetParent(null);
			return effect;
		}
	
		public void UnloadBattleEffects()
		{
			foreach (var pool in _pools) 
			{
				pool.Value.Clear();
			}
			_pools.Clear();

			_delegateFactory.UnloadBattleEffects();
		}

		public void PreloadBattleEffects(IEnumerable<string> effectNames)
		{
			_delegateFactory.PreloadBattleEffects(effectNames);
		}
	}
}
