/*
 * Shows a projectile that appears directly at a target point instead of travelling there. Init
 * stores the landing callback and places the effect at the target chosen by the subclass. A timer
 * coroutine reports the landing after a fixed delay and then stops the effect. The timer starts
 * only when the settings have been read and the object is active, whichever comes last, so both
 * Deserialize and OnEnable try to start it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;


namespace Sh.VisualEffects
{
	public abstract class AbstractSinglePositionProjectile : EffectBase, IProjectile
	{
		[SerializeField] private float timeBeforeDestroy = 0;
		[SerializeField] private float timeBeforeEnd = 0;
		[SerializeField] private VisualEffectPlacementType _placementType = VisualEffectPlacementType.Chest;
		[SerializeField] private bool _randomizePosition = true;
		[SerializeField] private bool _scaleWithTarget;

		private bool _deserialized = false;
		private Action _landDelegate;

		public override void Deserialize(BinaryReader reader)
		{
			// Fields are read in the order Serialize writes them: end time, destroy time,
			// placement, scale flag, then randomize flag.
			timeBeforeEnd = (float)reader.ReadDouble();
			timeBeforeDestroy = (float)reader.ReadDouble();
			_placementType = (VisualEffectPlacementType)reader.ReadInt32();
			_scaleWithTarget = reader.ReadBoolean();
			_randomizePosition = reader.ReadBoolean();
			_deserialized = true;
			TryStartCoroutine();
		}

		public override void Serialize(BinaryWriter writer)
		{
			// Accepted settings keep timeBeforeDestroy above 0 and 0 <= timeBeforeEnd <=
			// timeBeforeDestroy.
			if (timeBeforeDestroy <= 0)
			{
				throw new Exception("Time before destroy should not be 0 or less (" + this.gameObject.name + ")");
			}

			if (timeBeforeEnd < 0)
			{
				throw new Exception("Time before end should not less than 0 (" + this.gameObject.name + ")");
			}

			if (timeBeforeEnd > timeBeforeDestroy)
			{
				throw new Exception("Time before end should be grater than timeBeforeDestroy (" + this.gameObject.name + ")");
			}

			writer.Write((double)timeBeforeEnd);
			writer.Write((double)timeBeforeDestroy);
			writer.Write((int)_placementType);
			writer.Write(_scaleWithTarget);
			writer.Write(_randomizePosition);
		}

		/// <summary>
		/// Subclasses choose the point to appear at from the emitter and the given target.
		/// </summary>
		protected abstract IProjectileTarget GetProjectileTarget(ProjectileEmitter from, IProjectileTarget to);

		public void Init(ProjectileEmitter from, IProjectileTarget to, Action landDelegate)
		{
			_landDelegate = landDelegate;

			IProjectileTarget pos = GetProjectileTarget(from, to);
			PositionToTarget(pos);
		}

		public void SetSpeed(float speed)
		{
			// just to implement interface
		}

		protected void OnEnable()
		{
			TryStartCoroutine();	
		}

		private void TryStartCoroutine()
		{
			// Without both conditions the start is skipped; the other entry point starts the timer
			// later.
			if (!gameObject.activeInHierarchy || !_deserialized)
			{
				return;
			}

			StartCoroutine(TimedCoroutine());
		}

		private IEnumerator TimedCoroutine()
		{
			// Landing is timed, not based on distance, so no speed is involved.
			yield return new WaitForSeconds(timeBeforeEnd);

			if (_landDelegate != null)
			{
				_landDelegate();
			}

			Stop();
		}

		protected override float GetDestructionTime()
		{
			// This is the time left after the landing. For timeBeforeDestroy 2 and timeBeforeEnd
			// 0.5 it gives 1.5, and it never goes below 0.
			return Mathf.Max(0, timeBeforeDestroy - timeBeforeEnd);
		}

		protected override void OnDisable()
		{
            _landDelegate = null;
			base.OnDisable();
		}
		public override void PositionToTarget(IProjectileTarget target)
		{
			PositionEffectToTarget(transform, target, _placementType, _randomizePosition, _scaleWithTarget);
		}
	}
}
