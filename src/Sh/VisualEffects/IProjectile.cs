using System;

namespace Sh.VisualEffects
{
    /// <summary>
    /// An effect that flies from an emitter to a target and reports its landing.
    /// </summary>
    public interface IProjectile
    {
        void Init(ProjectileEmitter from, IProjectileTarget to, Action landDelegate);
        void SetSpeed(float speed);
    }
}
