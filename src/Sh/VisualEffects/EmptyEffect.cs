/*
 * A projectile that shows nothing. Init calls the land callback at once if one is given, and Start
 * stops the effect, which is then released after 0.1 seconds. Both serialization methods always
 * throw.
 */
using System;
using UnityEngine;

namespace Sh.VisualEffects {
	public class EmptyEffect : EffectBase, IProjectile {
		public void Init(ProjectileEmitter from, IProjectileTarget target, Action landDelegate) {
			if (landDelegate != null) {
				landDelegate();
			}
		}

		protected void Start() {
			Stop();
		}

		public void SetSpeed(float speed) {
		}

		public override void Deserialize(System.IO.BinaryReader reader) {
			throw new System.InvalidOperationException();
		}

		public override void Serialize(System.IO.BinaryWriter writer) {
			throw new System.InvalidOperationException();
		}

		protected override float GetDestructionTime() {
			return 0.1f;
		}
	}
}
