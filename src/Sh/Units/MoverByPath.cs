/*
 * Moves a transform along a waypoint Path at a speed per second and reports scale and facing to
 * the concrete walker. AbstractMoverByPath holds the stepping logic, and subclasses supply speed,
 * animation hooks and an offset added to each point. MoverByPath is used with Init and then drives
 * StepForward from Update until the end point is reached. It then invokes the completion callback
 * and destroys itself.
 */
using System;
using System.Linq;
using Sh.Animations;
using Sh.Waypoints;
using UnityEngine;

namespace Sh.Units
{
	public abstract class AbstractMoverByPath : MonoBehaviour
	{
		protected Path _path;
		protected int _targetPointIndex;
		protected static float Epsilon = 0.01f;

		protected abstract float GetSpeed();
		protected abstract void SetAnimationScale(float value);
		protected abstract void RefreshWalkAnimation();
		protected abstract void SetAnimationDirection(AnimationDirection value);
		protected abstract Vector3 GetPathPositionAdjust();

		/// <summary>
		/// The path counts as finished when the transform is within Epsilon (0.01) of the last
		/// point plus the offset.
		/// </summary>
		protected bool IsPathFinished()
		{
			float remainingDistance = (GetPathPointPosition(_path.points.Length - 1) - transform.position).magnitude;
			return remainingDistance < Epsilon;
		}
		
		protected Vector3 GetPathPointPosition(int index)
		{
			return _path.points[index].position + GetPathPositionAdjust();
		}

		/// <summary>
		/// Returns true while still moving. The frame's distance budget is spread over as many
		/// points as it reaches. With speed 2 and deltaTime 0.5 the budget is 1; if 0.4 is left to
		/// the target, the mover reaches it and the index advances, so 0.6 goes toward the next
		/// point.
		/// </summary>
		protected bool StepForward()
		{
			if (_path == null || !_path.points.Any())
			{
				return false;
			}

			float remainingTime = Time.deltaTime * GetSpeed();
			while (remainingTime > 0f && !IsPathFinished())
			{
				Vector3 nextPoint = GetPathPointPosition(_targetPointIndex);
				Vector3 remainingPath = nextPoint - transform.position;
				float passedDistance = Mathf.Min(remainingTime, remainingPath.magnitude);

				remainingTime -= passedDistance;
				transform.Translate(remainingPath.normalized * passedDistance, Space.World);

				if (_targetPointIndex > 0)
				{
					float passedPath = (transform.position - GetPathPointPosition(_targetPointIndex - 1)).magnitude;
					float allPath = (GetPathPointPosition(_targetPointIndex - 1) - GetPathPointPosition(_targetPointIndex)).magnitude;
					// Scale is interpolated between the previous and the target point by the
					// fraction of the segment covered. A segment shorter than Epsilon takes the
					// target scale directly.
					float scale = allPath <= Epsilon ? _path.points[_targetPointIndex].scale : Mathf.Lerp(_path.points[_targetPointIndex - 1].scale, _path.points[_targetPointIndex].scale, passedPath / allPath);
					SetAnimationScale(scale);
				}
				SetAnimationDirection(remainingPath.x > 0 ? AnimationDirection.RIGHT : AnimationDirection.LEFT);
				RefreshWalkAnimation();

				if (remainingTime > 0f)
				{
					if(_targetPointIndex < _path.points.Length - 1)
					{
						_targetPointIndex++;
						continue;
					}
					break;
				}
			}

			// Snapping to the last point removes the small Epsilon gap and applies the final scale
			// exactly.
			bool isPathReached = IsPathFinished();
			if(isPathReached)
			{
				int finishPointIndex = _path.points.Length - 1;
				transform.position = GetPathPointPosition(finishPointIndex);
				float scale = _path.points[finishPointIndex].scale;
				SetAnimationScale(scale);
			}
			return !isPathReached;
		}
	}

	public class MoverByPath : AbstractMoverByPath
	{
		public interface IWalker
		{
			float GetSpeed();
			void SetAnimationScale(float value);
			void RefreshWalkAnimation();
			void SetAnimationDirection(AnimationDirection value);	
		}
		
		private IWalker _walker;
		private Action _onComplete;

		public void Init(IWalker walker, Path path, Action onComplete)
		{
			_walker = walker;
			_path = path;
			_onComplete = onComplete;
			_targetPointIndex = 0;
			// Starts at the first point with no offset, matching GetPathPositionAdjust's zero
			// here.
			transform.position = _path.points[0].position;
		}

		private void Update()
		{
			if (StepForward())
			{
				return;
			}
			if(_onComplete != null)
			{
				_onComplete();
			}
			Destroy(this);
		}
		
		protected override float GetSpeed()
		{
			return _walker.GetSpeed();
		}

		protected override void SetAnimationScale(float value)
		{
			_walker.SetAnimationScale(value);
		}
		
		protected override void RefreshWalkAnimation()
		{
			_walker.RefreshWalkAnimation();
		}

		protected override void SetAnimationDirection(AnimationDirection value)
		{
			_walker.SetAnimationDirection(value);
		}

		protected override Vector3 GetPathPositionAdjust()
		{
			return Vector3.zero;
		}
		
	}
}
