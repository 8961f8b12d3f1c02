/*
 * A single-position projectile whose target is the destination passed in.
 */
using UnityEngine;

namespace Sh.VisualEffects {
	public class LandEffectProjectile : AbstractSinglePositionProjectile {
		protected override IProjectileTarget GetProjectileTarget(ProjectileEmitter from, IProjectileTarget to) {
			return to;
		}
	}
}
