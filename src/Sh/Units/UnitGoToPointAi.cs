using System;
using Sh.Animations;
using UnityEngine;

namespace Sh.Units
{
	/// <summary>
	/// Moves a unit in a straight line to a point at a given speed. An optional start delay is
	/// counted from the first Update. The callback runs on arrival, and then the component destroys
	/// itself.
	/// </summary>
	internal class UnitGoToPointAi : UnitMovementAI
	{
		private Vector3 _targetPosition;
		private float _speed;
		private bool _initialized;
		private SkeletonAnimationComponent _skeletonAnimation;
		private float _startAfter;
		private float _timeElapsed;

		public void Init(Unit unit, Vector3 point, Action<Unit> movementComplete, AnimationDirection direction, float speed)
		{
			Init(unit);
			_targetPosition = point;
			_movementComplete = movementComplete;
			_speed = speed;
			_skeletonAnimation = unit.SkeletonAnimation;
			_skeletonAnimation.SetAnimation(GetAnimation(speed));
			_skeletonAnimation.SetDirection(direction);
			_initialized = true;
		}

		public void SetStartAfter(float seconds)
		{
			_startAfter = seconds;
		}

		protected AnimationData GetAnimation(float speed)
		{
			// A speed of 1 (within 0.001) uses the walk animation; any other speed uses run.
			return Math.Abs(speed - 1f) < 0.001f ? WalkAnimation() : AnimationData.RUN;
		}
		
		private void Update()
		{
			if (!_initialized)
			{
				return;
			}
			
			_timeElapsed += Time.deltaTime;
			if (_timeElapsed < _startAfter)
			{
				return;
			}

			float availableMovement = Time.deltaTime * _speed;
			Vector3 delta = _targetPosition - transform.position;
			float distance = delta.magnitude;
			// Snaps when the remaining distance fits in this frame's movement. With speed 2 and
			// deltaTime 0.1, movement is 0.2, so at distance 0.15 the unit lands on the target.
			if (distance > availableMovement)
			{
				transform.position = transform.position + delta.normalized * availableMovement;
				_skeletonAnimation.SetAnimation(GetAnimation(_speed));
			}
			else
			{
				transform.position = _targetPosition;
				if (_movementComplete != null)
				{
					_movementComplete(_unit);
				}
				Destroy(this);
			}
		}
	}
}
