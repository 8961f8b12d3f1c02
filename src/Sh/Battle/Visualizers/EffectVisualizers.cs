/*
 * Four short battle visualizers run through the same enter, update, complete and exit steps. Sound
 * and vibration fire on enter and are complete at once, while the animation and projectile ones
 * last over several updates. The animation visualizer ends on whichever comes first, the
 * animator's completion event or its duration counting down. The projectile one ends only when the
 * projectile created on enter reports landing.
 */
using System;
using Sh.Animations;
using Sh.Battle.View;
using Sh.Settings;
using Sh.VisualEffects;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Plays a sound.
    /// </summary>
    public class PlaySoundVisualizer : IBattleVisualizer
    {
        private readonly string _sound;

        public PlaySoundVisualizer(string sound)
        {
            _sound = sound;
        }

        public void OnEnter()
        {
            // The visualizer does not wait for the sound; it is complete at once.
            Main.Instance.Audio.PlaySound(_sound, 1f);
        }

        public void Update(float dt)
        {
        }

        public bool IsComplete()
        {
            return true;
        }

        public void OnExit()
        {
        }
    }

    /// <summary>
    /// Vibrates the device.
    /// </summary>
    public class VibroVisualizer : IBattleVisualizer
    {
        private readonly VibroPattern _pattern;

        public VibroVisualizer(VibroPattern pattern)
        {
            _pattern = pattern;
        }

        public void OnEnter()
        {
            VibroHelper.Vibrate(_pattern);
        }

        public void Update(float dt)
        {
        }

        public bool IsComplete()
        {
            return true;
        }

        public void OnExit()
        {
        }
    }

    /// <summary>
    /// Plays an animation (with its sound) and lasts until it completes or its length has passed.
    /// </summary>
    public class PlayAnimationVisualizer : IBattleVisualizer
    {
        private readonly SkeletonAnimationComponent _animator;
        private readonly AnimationData _animation;
        private readonly string _sound;
        private float _leftTime;
        private bool _completed;

        public PlayAnimationVisualizer(SkeletonAnimationComponent animator, AnimationData animation, string sound)
        {
            _animator = animator;
            _animation = animation;
            _sound = sound;
        }

        public void OnEnter()
        {
            // An empty or null sound name plays nothing and leaves only the animation.
            if (!string.IsNullOrEmpty(_sound))
            {
                Main.Instance.Audio.PlaySound(_sound, 1f);
            }

            // The duration read before the animation starts is a fallback countdown: with a
            // duration of 1.5, updates of 0.5 make it complete after the third, even if no
            // completion event arrives.
            _leftTime = _animator.GetAnimationDuration(_animation.Name);
            // OnExit removes this listener, so later animations on the same animator no longer set
            // this visualizer's flag.
            _animator.AddListener(AnimationEventType.COMPLETED, OnAnimationCompleted);
            _animator.SetAnimation(_animation);
        }

        public void Update(float dt)
        {
            _leftTime -= dt;
        }

        public bool IsComplete()
        {
            return _completed || _leftTime <= 0f;
        }

        public void OnExit()
        {
            _animator.RemoveListener(AnimationEventType.COMPLETED, OnAnimationCompleted);
        }

        private void OnAnimationCompleted(AnimationEventType type)
        {
            _completed = true;
        }
    }

    /// <summary>
    /// Flies a projectile from the emitter to the target and lasts until it lands.
    /// </summary>
    public class ProjectileVisualizer : IBattleVisualizer
    {
        private readonly ProjectileEmitter _emitter;
        private readonly IProjectileTarget _target;
        private readonly Action _onLanded;
        private readonly string _projectilePrefab;
        private readonly float _speed;
        private bool _landed;

        public ProjectileVisualizer(ProjectileEmitter emitter, IProjectileTarget target, Action onLanded, string projectilePrefab, float speed)
        {
            _emitter = emitter;
            _target = target;
            _onLanded = onLanded;
            _projectilePrefab = projectilePrefab;
            _speed = speed;
        }

        public void OnEnter()
        {
            // The landing callback makes the visualizer complete; until it fires, IsComplete stays
            // false however much time passes.
            BattleFxHelper.CreateProjectile(_projectilePrefab, _emitter, _target, _speed, OnLanded);
        }

        public void Update(float dt)
        {
        }

        public bool IsComplete()
        {
            return _landed;
        }

        public void OnExit()
        {
        }

        private void OnLanded()
        {
            _landed = true;
            // The caller's action is optional and runs after the flag is set.
            if (_onLanded != null)
            {
                _onLanded();
            }
        }
    }
}
