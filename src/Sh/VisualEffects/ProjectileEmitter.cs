/*
 * Immutable source of a projectile: the world point it leaves from, and the emitter seen as a
 * target.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace Sh.VisualEffects {
	public class ProjectileEmitter {
		public readonly Vector3 OutPosition;
		public readonly IProjectileTarget AsTarget;

		public ProjectileEmitter(Vector3 outPosition, IProjectileTarget asTarget) {
			OutPosition = outPosition;
			AsTarget = asTarget;
		}
	}
}
