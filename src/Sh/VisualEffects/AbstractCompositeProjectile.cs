/*
 * Plays a chain of sub-projectiles one after another as one projectile. Init starts the first
 * sub-projectile and gives it OnLand as its landing callback. Each landing moves an index forward
 * and starts the next sub-projectile. After the last one lands, the caller's callback runs and the
 * effect stops. Subclasses decide which effect sits at each index and whether an index exists.
 */
using UnityEngine;
using System;

using Sh.Utils.Log;


namespace Sh.VisualEffects 
{
	public abstract class AbstractCompositeProjectile : EffectBase, IProjectile
	{
		[SerializeField] protected float _timeBeforeDestroy = 0;

		private int _currentIndex = 0;
		private ProjectileEmitter _startPosition;
		private IProjectileTarget _target;
		private Action _landDelegate;
		private float _projectileSpeed = 0;
		private IVisualEffect _curSubProjectileEffect;

		/// <summary>
		/// Set the speed before calling Init if it should reach the first sub-projectile, because
		/// Init launches that one straight away.
		/// </summary>
		public void Init(ProjectileEmitter from, IProjectileTarget to, Action landDelegate) 
		{
			_currentIndex = 0;
			_startPosition = from;
			_target = to;
			_landDelegate = landDelegate;
			NextSubProjectile();
		}

		public void SetSpeed(float speed)
		{
			_projectileSpeed = speed;
		}

		protected abstract IVisualEffect CreateProjectile(int index);

		protected abstract bool HasProjectileAtIndex(int index);

		private void NextSubProjectile()
		{
			_curSubProjectileEffect = CreateProjectile(_currentIndex);
			// A null sub-projectile counts as landed at once, so the chain moves on to the next
			// index.
			if (_curSubProjectileEffect == null) 
			{
				OnLand();
				return;
			}

			_curSubProjectileEffect.SetParent(this.transform);
			var projectile = _curSubProjectileEffect.AsProjectile();
			projectile.Init(_startPosition, _target, OnLand);
			// A speed of zero, the default, leaves each sub-projectile with its own speed.
			if (_projectileSpeed > Mathf.Epsilon)
			{
				projectile.SetSpeed(_projectileSpeed);
			}
		}

		private void OnLand()
		{
			if (_curSubProjectileEffect != null)
			{
				// The finished sub-projectile is detached from this object before the next one is
				// parented here.
				_curSubProjectileEffect.SetParent(null);
			}

			_currentIndex++;
			// For three sub-projectiles, the landings move the index to 1, 2 and 3. Index 3 has no
			// projectile, so the caller is notified.
			if (HasProjectileAtIndex(_currentIndex)) 
			{
				NextSubProjectile();
			}
			else 
			{
				if (_landDelegate != null)
				{
					_landDelegate();
				}

				Stop();
			}
		}

		protected override float GetDestructionTime()
		{
			return _timeBeforeDestroy;
		}

		protected override void OnDisable()
		{
			// Once the effect is disabled, a later landing finishes without calling back.
			_landDelegate = null;
			base.OnDisable();
		}
	}
}
