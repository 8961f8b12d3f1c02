/*
 * Keeps a unit that is standing still busy by alternating plain idle with random fun animations.
 * The _onUpdate delegate swaps between the two phases when their countdown runs out: idle lasts a
 * random 5 to 25 seconds, and a fun animation lasts its own duration from the
 * FunAnimationController.
 */
using System;
using Sh.Animations;
using UnityEngine;

namespace Sh.Units
{
	public class NotAcceptedAi : UnitMovementAI
	{
		private Action _onUpdate;
		private float _waitTimeSec;
		
		private const float IdleMinDuration = 5f;
		private const float IdleMaxDuration = 25f;

		private FunAnimationController _funAnimationController;

		protected void Awake()
		{
			// Starting in the fun phase with a zero timer makes the first frame switch straight to
			// an idle period.
			_onUpdate = UpdateFunIdle;
			_animation = GetComponent<SkeletonAnimationComponent>();
			_funAnimationController = GetComponent<FunAnimationController>();
			_funAnimationController.Init();
		}

		private void Update()
		{
			_onUpdate();
		}

		private void UpdateIdle()
		{
			_waitTimeSec -= Time.deltaTime;
			if (_waitTimeSec <= 0f)
			{
				FunAnimationController.AnimationDataAndDuration animationDataAndDuration = _funAnimationController.GetNextAvailableAnimationDataAndDuration();
				_animation.SetAnimation(animationDataAndDuration.AnimationData);
				_waitTimeSec = animationDataAndDuration.Duration;
				_onUpdate = UpdateFunIdle;
			}
		}

		private void UpdateFunIdle()
		{
			_waitTimeSec -= Time.deltaTime;
			if (_waitTimeSec <= 0f)
			{
				_waitTimeSec = GetIdleDuration();
				_animation.SetAnimation(GetIdleAnimation());
				_onUpdate = UpdateIdle;
			}
		}

		private static AnimationData GetIdleAnimation()
		{
			return AnimationData.IDLE;
		}

		private static float GetIdleDuration()
		{
			return UnityEngine.Random.Range(IdleMinDuration, IdleMaxDuration);
		}
	}
}
