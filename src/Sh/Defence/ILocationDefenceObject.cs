/*
 * A selectable defence object on the location: it plays its attack animation, stops its sounds,
 * can be destroyed, and creates a projectile emitter for an ability.
 */
using Sh.Settings;
using Sh.VisualEffects;

namespace Sh.Defence
{
    public interface ILocationDefenceObject : ISelectable
    {
        void Destroy();
        void PlayAttackAnimation();
        void StopSounds();
        ProjectileEmitter CreateProjectileEmitter(Ability ability);
    }
}
