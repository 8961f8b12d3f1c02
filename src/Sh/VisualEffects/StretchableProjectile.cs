/*
 * A beam-like projectile stretched between the emitter and the target. Init places it at the
 * emitter, scales its x axis to the distance and points its right axis at the target. On enable, a
 * coroutine waits _timeBeforeEnd, calls the land callback and stops the effect. The effect is then
 * released after the time remaining up to _timeBeforeDestroy.
 */
using System;
using UnityEngine;

namespace Sh.VisualEffects {
	public class StretchableProjectile : EffectBase, IProjectile {
		[SerializeField]
		private float _timeBeforeDestroy;
		[SerializeField]
		private float _timeBeforeEnd;

		[SerializeField]
		private float _originLength = 10f;

		private Action _landDelegate;

		/// <summary>
		/// Uses the target's position without the random offset. Example: with _originLength 10 and
		/// a distance of 25, the current x scale is multiplied by 2.5.
		/// </summary>
		public void Init(ProjectileEmitter from, IProjectileTarget to, Action landDelegate) {
			_landDelegate = landDelegate;
			Vector3 inPosition = from.OutPosition;
			Vector3 outPosition = to.GetTargetPosition(false);

			transform.position = inPosition;
			float dist = (inPosition - outPosition).magnitude;
			float scale = dist / _originLength;
			transform.localScale = new Vector3(transform.localScale.x * scale, transform.localScale.y, transform.localScale.z);
			transform.right = (outPosition - inPosition).normalized;
		}

		public void SetSpeed(float speed) {
		}

		/// <summary>
		/// Reads end time, then destroy time, then length, the same order Serialize writes them.
		/// </summary>
		public override void Deserialize(System.IO.BinaryReader reader) {
			_timeBeforeEnd = (float)reader.ReadDouble();
			_timeBeforeDestroy = (float)reader.ReadDouble();
			_originLength = (float)reader.ReadDouble();
		}

		/// <summary>
		/// Checks the values before writing. Destroy time must be positive, end time must be zero
		/// or more and no later than destroy time, and length must be positive.
		/// </summary>
		public override void Serialize(System.IO.BinaryWriter writer) {
			if (_timeBeforeDestroy <= 0) {
				throw new Exception("Time before destroy should not be 0 or less (" + gameObject.name + ")");
			}
			if (_timeBeforeEnd < 0) {
				throw new Exception("Time before end should not less than 0 (" + gameObject.name + ")");
			}
			if (_timeBeforeEnd > _timeBeforeDestroy) {
				throw new Exception("Time before end should be grater than timeBeforeDestroy (" + gameObject.name + ")");
			}
			if (_originLength <= 0) {
				throw new Exception("Origin length should not be 0 or less (" + gameObject.name + ")");
			}

			writer.Write((double)_timeBeforeEnd);
			writer.Write((double)_timeBeforeDestroy);
			writer.Write((double)_originLength);
		}

		protected void OnEnable() {
			StartCoroutine(TimedCoroutine());
		}

		private System.Collections.IEnumerator TimedCoroutine() {
			yield return new WaitForSeconds(_timeBeforeEnd);
			// Calls the callback passed to Init. OnDisable clears it, so each activation needs
			// Init to run before the wait ends.
			_landDelegate();
			Stop();
		}

		protected override void OnDisable() {
			base.OnDisable();
			_landDelegate = null;
		}

		protected override float GetDestructionTime() {
			// Example: an end time of 0.5 and a destroy time of 2 leave 1.5 seconds after landing.
			// The result is never negative.
			return Mathf.Max(0, _timeBeforeDestroy - _timeBeforeEnd);
		}
	}
}
