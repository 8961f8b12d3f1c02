/*
 * Two IProjectileTarget implementations. ProjectileTargetUnit follows a skeleton-animated unit: it
 * caches offsets when constructed and reads the unit's live transform on each call.
 * ProjectileTargetPoint is a fixed point that returns the same position for every query.
 */
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.VisualEffects {
	class ProjectileTargetUnit : IProjectileTarget {
		private readonly Animations.SkeletonAnimationComponent _unit;
		/// <summary>
		/// Offset from the unit's root to its projectile input point, fixed at construction. If the
		/// unit moves, the target moves with it, but later pose changes do not shift it.
		/// </summary>
		private readonly Vector3 _calculatedAdjust;
		/// <summary>
		/// Chosen once per instance, between -0.2 and 0.2 on x and -0.4 and 0.4 on y. Repeated
		/// randomized queries therefore return the same jittered point.
		/// </summary>
		private readonly Vector3 _randomAdjust;
		private readonly float _baseEffectsScale;
		private static readonly Vector3 AdjustRandom = new Vector3(0.2f, 0.4f, 0);

		public ProjectileTargetUnit(Animations.SkeletonAnimationComponent unit, float baseEffectsScale, bool useHeightOnly) {
			_unit = unit;
			_calculatedAdjust = _unit.GetInputProjectileWorldPosition(useHeightOnly) - _unit.transform.position;
			_randomAdjust = VectorUtils.RandomRange(-AdjustRandom, AdjustRandom);
			_baseEffectsScale = baseEffectsScale;
		}

		public Vector3 GetTargetPosition(bool useRandom) {
			return _unit.transform.position + _calculatedAdjust + (useRandom ? _randomAdjust : Vector3.zero);
		}

		public Vector3 GetFloorPosition() {
			return _unit.transform.position;
		}

		public Vector3 GetAboveHeadPosition() {
			return _unit.GetAboveHeadWorldPosition();
		}

		public Vector3 GetFXPosition() {
			return _unit.GetBoneWorldPosition("fx");
		}

		public float GetEffectsScale() {
			// Example: base 1 with unit scale 0.6 gives 1.0, and with unit scale 1.2 gives 2.0.
			return _baseEffectsScale * _unit.GetScale() / 0.6f;
		}

		public bool IsMirrored() {
			// A negative x scale counts as mirrored.
			return _unit.transform.localScale.x < 0;
		}
	}

	class ProjectileTargetPoint : IProjectileTarget {
		private readonly Vector3 _target;

		public ProjectileTargetPoint(Vector3 target) {
			_target = target;
		}

		public Vector3 GetTargetPosition(bool useRandom) {
			return _target;
		}

		public Vector3 GetFloorPosition() {
			return _target;
		}

		/// <summary>
		/// Logs a warning and falls back to the point itself.
		/// </summary>
		public Vector3 GetAboveHeadPosition() {
			Logger.Warning("ProjectileTargetPoint does not contain head");
			return _target;
		}

		public Vector3 GetFXPosition() {
			Debug.LogWarning("ProjectileTargetPoint does not contain fx");
			return _target;
		}

		public float GetEffectsScale() {
			return 1;
		}

		public bool IsMirrored() {
			return false;
		}
	}
}
