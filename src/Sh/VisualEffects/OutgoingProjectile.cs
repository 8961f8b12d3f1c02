/*
 * A single-position projectile that targets the emitter itself, not the destination.
 */
using UnityEngine;

namespace Sh.VisualEffects {
	public class OutgoingProjectile : AbstractSinglePositionProjectile {
		protected override IProjectileTarget GetProjectileTarget(ProjectileEmitter from, IProjectileTarget to) {
			return from.AsTarget;
		}
	}
}
