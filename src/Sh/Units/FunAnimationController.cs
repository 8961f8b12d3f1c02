/*
 * Picks random "fun" idle animations for a skeleton and rests each one for a while after use. The
 * Init methods fill the pool from the fixed list, from the fixed list minus disabled names, or
 * from a custom list. Each pick starts a coroutine that takes the chosen name out of the pool for
 * the disable time and then puts it back. Each Init stops those coroutines and rebuilds the pool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Animations;
using UnityEngine;

namespace Sh.Units
{
	public class FunAnimationController : MonoBehaviour
	{
		private static readonly string[] AllFunAnimations = {"fun_coin", "fun_drink", "fun_hz", "fun_knife", "fun_read", "fun_selfie"};

		private SkeletonAnimationComponent _owner;
		private readonly List<string> _availableFunAnimations = new List<string>();
		private float _animationDisableDuration;

		public struct AnimationDataAndDuration
		{
			public AnimationData AnimationData;
			public float Duration;
		}

		protected void Awake()
		{
			_owner = GetComponent<SkeletonAnimationComponent>();
		}
		
		public void Init()
		{
			// Stopping the coroutines first keeps pending re-adds from a previous setup out of the
			// new pool.
			StopAllCoroutines();
			_availableFunAnimations.Clear();
			_availableFunAnimations.AddRange(AllFunAnimations);
			_animationDisableDuration = DataHelper.GetDisableFunAnimationSeconds();
		}

		public void InitWithDisabledAnimations(IEnumerable<string> disabledFunAnimations)
		{
			StopAllCoroutines();
			_availableFunAnimations.Clear();
			List<string> disabledFunAnimationsList = disabledFunAnimations.ToList();
			foreach (string singleFunAnimation in AllFunAnimations)
			{
				if (disabledFunAnimationsList.Contains(singleFunAnimation))
				{
					continue;
				}

				_availableFunAnimations.Add(singleFunAnimation);
			}
			_animationDisableDuration = DataHelper.GetDisableFunAnimationSeconds();
		}
		
		/// <summary>
		/// With the default of 0 seconds, ProcessAnimationLockRoutined exits at once, so animations
		/// are never locked out.
		/// </summary>
		public void InitWithCustomAnimations(IEnumerable<string> animations, float disableFunSeconds = 0f)
		{
			StopAllCoroutines();
			_availableFunAnimations.Clear();
			_availableFunAnimations.AddRange(animations);
			_animationDisableDuration = disableFunSeconds;
		}

		/// <summary>
		/// The pick comes from the full pool and is removed only afterwards. With six names,
		/// picking "fun_read" leaves five to choose from until the lock ends.
		/// </summary>
		public AnimationDataAndDuration GetNextAvailableAnimationDataAndDuration()
		{
			AnimationDataAndDuration animationDataAndDuration;
			animationDataAndDuration.AnimationData = GetFunAnimation();
			animationDataAndDuration.Duration = GetFunAnimationDuration(animationDataAndDuration.AnimationData);
			
			StartCoroutine(ProcessAnimationLockRoutined(animationDataAndDuration.AnimationData, _animationDisableDuration));
			return animationDataAndDuration;
		}

		private AnimationData GetFunAnimation()
		{
			// An empty pool, for example when every name is locked, yields IDLE, whose duration
			// comes from the idle-seconds setting.
			if (_availableFunAnimations.Count == 0)
			{
				return AnimationData.IDLE;
			}
			
			return new AnimationData(_availableFunAnimations[Random.Range(0, _availableFunAnimations.Count)], AnimationData.IDLE);
		}

		private float GetFunAnimationDuration(AnimationData animationData)
		{
			if (animationData.Name == AnimationData.IDLE.Name)
			{
				return DataHelper.GetIdleAnimationSeconds();
			}

			return _owner.GetAnimationDuration(animationData.Name);
		}

		/// <summary>
		/// IDLE is never removed, so the empty-pool fallback keeps working. The Contains check
		/// prevents a duplicate if an Init re-added the name in the meantime.
		/// </summary>
		private IEnumerator ProcessAnimationLockRoutined(AnimationData animationData, float seconds)
		{
			if (seconds <= 0f || animationData == null || animationData.Name == AnimationData.IDLE.Name)
			{
				yield break;
			}
				
			_availableFunAnimations.Remove(animationData.Name);
			yield return new WaitForSeconds(seconds);
			if (!_availableFunAnimations.Contains(animationData.Name))
			{
				_availableFunAnimations.Add(animationData.Name);
			}
		}
	}
}
