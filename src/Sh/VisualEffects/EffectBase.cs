/*
 * Base behaviour for visual effects that can be pooled or stand alone. It places, flips and
 * parents an effect. It ends an effect by stopping every child particle system and then, after a
 * delay the subclass supplies, either returning the object to a pool or destroying it. The effect
 * is pooled only if SetPool ran before that release. A bone placement added by PositionAtBone is
 * removed before the object goes back to the pool.
 */
using Sh.Animations;
using Sh.Units;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.VisualEffects {
	public abstract class EffectBase : MonoBehaviour, IVisualEffect, ISerializableVisualComponent {
		private GameObjectPool _pool;
		private EffectBonePlacement _effectBonePlacement;

		protected abstract float GetDestructionTime();
		public abstract void Deserialize(System.IO.BinaryReader reader);
		public abstract void Serialize(System.IO.BinaryWriter writer);

		/// <summary>
		/// Does nothing while the object is inactive in the hierarchy, because Unity cannot run a
		/// coroutine there. In that case this call neither pools nor destroys the effect.
		/// </summary>
		public void DestroyAfter(float time) {
			if (!gameObject.activeInHierarchy) {
				return;
			}
			StartCoroutine(ReleaseAfter(time));
		}

		protected virtual void OnDisable() {
		}

		/// <summary>
		/// A time of zero or less releases on the same frame, without waiting.
		/// </summary>
		private System.Collections.IEnumerator ReleaseAfter(float time) {
			if (time > 0) {
				yield return new WaitForSeconds(time);
			}

			if (_pool != null) {
				// The bone placement component is removed so that a reused pooled object does not
				// keep following the previous bone.
				if (_effectBonePlacement != null) {
					Destroy(_effectBonePlacement);
				}
				_effectBonePlacement = null;
				_pool.Release(gameObject);
			} else {
				Destroy(gameObject);
			}
		}

		public void Stop() {
			// Cancels any pending ReleaseAfter, so only the release scheduled by StartDestruction
			// runs.
			StopAllCoroutines();
			StartDestruction();
		}

		private void StartDestruction() {
			ParticleSystem[] list = GetComponentsInChildren<ParticleSystem>();

			foreach (ParticleSystem pr in list) {
				pr.Stop();
			}

			DestroyAfter(GetDestructionTime());
		}

		public void SetPool(GameObjectPool pool) {
			_pool = pool;
		}

		public void SetParent(Transform parent) {
			transform.SetParent(parent, true);
		}

		public void Flip(bool flip) {
			FlippableEffect flippable = GetComponent<FlippableEffect>();
			if (flippable != null) {
				flippable.Flip(flip);
			}
		}

		public virtual void PositionToTarget(IProjectileTarget target) {
			transform.position = target.GetFloorPosition();
		}

		public IProjectile AsProjectile() {
			return GetComponentInChildren<IProjectile>();
		}

		public void PositionAtBone(SkeletonAnimationComponent animator, string boneName) {
			_effectBonePlacement = gameObject.AddComponent<EffectBonePlacement>();
			_effectBonePlacement.Init(animator, boneName);
		}

		/// <summary>
		/// Takes the position from the target according to the placement type; an unknown type logs
		/// an error and falls back to the floor.
		/// </summary>
		protected static void PositionEffectToTarget(Transform transform, IProjectileTarget target,
			VisualEffectPlacementType placementType, bool randomizePosition, bool scaleWithTarget) {

			switch (placementType) {
				case VisualEffectPlacementType.FX:
					transform.position = target.GetFXPosition();
					break;
				case VisualEffectPlacementType.AboveHead:
					transform.position = target.GetAboveHeadPosition();
					break;
				case VisualEffectPlacementType.Chest:
					transform.position = target.GetTargetPosition(randomizePosition);
					break;
				case VisualEffectPlacementType.Floor:
					transform.position = target.GetFloorPosition();
					break;
				default:
					Logger.Error("PositionToTarget unexpected placementType");
					transform.position = target.GetFloorPosition();
					break;
			}

			if (scaleWithTarget) {
				float scale = target.GetEffectsScale();
				Transform parent = transform.parent;
				// The scale is set while the effect sits under the hierarchy root. It is then
				// moved back under its original parent with its world transform kept, so the
				// parent's scale does not multiply it.
				transform.SetParent(transform.root, true);
				transform.localScale = new Vector3(scale, scale, scale);
				transform.SetParent(parent, true);
			}

			// Points the effect left when the target is mirrored and right otherwise.
			transform.right = Vector3.right * (target.IsMirrored() ? -1 : 1);
		}
	}
}
