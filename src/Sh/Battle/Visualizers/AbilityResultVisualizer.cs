/*
 * Shows one ability result on its target, chosen by the action's result kind. Projectile results
 * launch a projectile visualizer whose landing plays the result sound. Apply-on-target results
 * play the target animation and show the ability type's effect, keeping lasting effects in the
 * target's effect collection under the ability instance id. Hit, heal, dodge and absorb results
 * show floating text and change health. Spawned child visualizers go into a SpawnVisualizer, which
 * receives this visualizer's Update, OnExit and IsComplete calls. A camera shake requested through
 * a shared flag runs at most once, at the end of OnEnter.
 */
using UnityEngine;
using Sh.Settings;
using Sh.Utils.Log;
using Sh.Battle.View;
using Sh.Animations;
using Sh.VisualEffects;
using Sh.ServerInteraction;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Battle.Visualizers
{
    internal class AbilityResultVisualizer : IBattleVisualizer
    {
        private readonly IVisualizedBattleObject _caster;
        private readonly IVisualizedBattleObject _emitter;
        private readonly IVisualizerTarget _target;
        /// <summary>
        /// Null when the target is not a BattleUnit; steps that need a unit check it and either
        /// skip or log.
        /// </summary>
        private readonly BattleUnit _targetUnit;

        private readonly AbilityResultAction _action;
        private readonly BattleUnitAbility _ability;
        /// <summary>
        /// Holds the child visualizers started in OnEnter; IsComplete is decided by this
        /// collection.
        /// </summary>
        private readonly SpawnVisualizer _subVisualizers;

        internal AbilityResultVisualizer(IVisualizerTarget target, IVisualizedBattleObject caster, IVisualizedBattleObject emitter, AbilityResultAction action)
        {
            _subVisualizers = new SpawnVisualizer();
            _target = target;
            _targetUnit = _target as BattleUnit;
            _caster = caster;
            _emitter = emitter;
            _action = action;

            // The ability is looked up on the caster by the action's ability id, not on the target
            // or the emitter.
            _ability = _caster.GetAbility(_action.AbilityId);
        }

        public bool IsComplete()
        {
            return _subVisualizers.IsComplete();
        }

        public void OnEnter()
        {
            // Set through ref by the target-effect and result steps; several criticals in one
            // result still give a single shake.
            bool shakeCamera = false;

            switch (_action.Result)
            {
                case AbilityResultAction.Types.Result.PROJECTILE:
                    VisualizeProjectile();
                    break;

                case AbilityResultAction.Types.Result.APPLY_ON_TARGET:
                    VisualizeTargetEffect(ref shakeCamera);
                    break;

                case AbilityResultAction.Types.Result.DODGE:
                case AbilityResultAction.Types.Result.HIT:
                case AbilityResultAction.Types.Result.HEAL:
                case AbilityResultAction.Types.Result.ABSORB:
                    VisualizeResult(ref shakeCamera);
                    break;

                default:
                    Logger.Error("AnilityResultVisualizer unknown result " + _action.Result);
                    break;
            }

            if (shakeCamera)
            {
                var camera = Camera.main.GetComponent<CameraShake>();
                camera.BeginShake(false, 0.3f);
            }
        }

        public void OnExit()
        {
            _subVisualizers.OnExit();
        }

        public void Update(float dt)
        {
            _subVisualizers.Update(dt);
        }

        private void VisualizeProjectile()
        {
            string projectilePrefab = GetProjectileName();
            // Abilities without a projectile prefab show nothing for a projectile result, and no
            // landing sound plays either; this covers every type other than default attack and
            // chain projectile.
            if (string.IsNullOrEmpty(projectilePrefab))
            {
                return;
            }
            if (_targetUnit == null)
            {
                Logger.Error("no target unit");
                return;
            }
            float projectileSpeed = GetProjectileSpeed();
            // The emitter launches the projectile when one is given; otherwise the caster does.
            IVisualizedBattleObject emitter = _emitter ?? _caster;

            ProjectileVisualizer visualizer = new ProjectileVisualizer(emitter.CreateProjectileEmitter(_ability.Ability),
                                                                      _targetUnit.AsProjectileTarget(),
                                                                      OnProjectileLanded,
                                                                      projectilePrefab,
                                                                      projectileSpeed);
            // Entered here, before it goes into the collection that then receives the Update and
            // OnExit calls.
            visualizer.OnEnter();
            _subVisualizers.Add(visualizer);
        }

        private string GetProjectileName()
        {
            switch (_ability.Ability.Type)
            {
                case Ability.Types.Type.DEFAULT_ATTACK:
                    var attackAbility = _ability.Ability.GetExtension(DefaultAttackAbility.Ext);
                    return attackAbility.Projectile;
                case Ability.Types.Type.CHAIN_PROJECTILE:
                    var chainAbility = _ability.Ability.GetExtension(ChainProjectileAbility.Ext);
                    return chainAbility.Projectile;
            }
            return null;
        }

        private float GetProjectileSpeed()
        {
            switch (_ability.Ability.Type)
            {
                case Ability.Types.Type.DEFAULT_ATTACK:
                    var attackAbility = _ability.Ability.GetExtension(DefaultAttackAbility.Ext);
                    // A default attack without a set speed passes 0; a chain projectile's speed is
                    // passed unchanged.
                    return attackAbility.HasProjectileSpeed ? attackAbility.ProjectileSpeed : 0;
                case Ability.Types.Type.CHAIN_PROJECTILE:
                    var chainAbility = _ability.Ability.GetExtension(ChainProjectileAbility.Ext);
                    return chainAbility.ProjectileSpeed;
            }
            return 0;
        }

        private void VisualizeTargetEffect(ref bool shakeCamera)
        {
            // The sound is drawn once here, because GetOnResultSound picks at random on every
            // call. It either goes with the target animation or plays at the end.
            string onResultSound = GetOnResultSound();
            if (_targetUnit != null && _ability.Ability.TargetAnimation != null)
            {
                var animator = _targetUnit.GetComponent<SkeletonAnimationComponent>();
                // The animation is followed by idle, and the sound is handed to the animation
                // visualizer rather than played below.
                var visualizer = new PlayAnimationVisualizer(animator, new AnimationData(_ability.Ability.TargetAnimation, AnimationData.IDLE), onResultSound);
                visualizer.OnEnter();
                _subVisualizers.Add(visualizer);
            }

            // Ability types not listed here add no effect beyond the animation and the sound.
            switch (_ability.Ability.Type)
            {
                case Ability.Types.Type.DISABLE:
                    VisualizeDisable();
                    break;

                case Ability.Types.Type.BUFF:
                    VisualizeBuff();
                    break;

                case Ability.Types.Type.CHANGE_HEALTH:
                    VisualizeChangeHealth();
                    break;

                case Ability.Types.Type.REVIVE:
                    VisualizeRevive();
                    break;

                case Ability.Types.Type.SUMMON:
                    VisualizeSummon();
                    break;

                case Ability.Types.Type.SHIELD:
                    VisualizeShield();
                    break;

                case Ability.Types.Type.SILENCE:
                    VisualizeSilence();
                    break;

                case Ability.Types.Type.INVERT_UNIT_SIDE:
                    VisualizeInvertUnitSide();
                    break;

                case Ability.Types.Type.FATAL_BONDS:
                    VisualizeFatalBonds();
                    break;

                case Ability.Types.Type.REVIVE_BAN:
                    VisualizeReviveBan();
                    break;

                case Ability.Types.Type.INSTANT_COOLDOWN_SHIFT:
                    VisualizeInstantCooldownShift();
                    break;

                case Ability.Types.Type.SUBABILITY_CUSTOM_APPLY:
                    VisualizeCustomSubabilities();
                    break;
                case Ability.Types.Type.TELEPORT:
                    VisualizeTeleport();
                    break;

            }

            if (_ability.Ability.ShakeCamera)
            {
                shakeCamera = true;
            }

            // Played directly only when the ability has no target animation. When it has one but
            // the target is not a BattleUnit, no sound plays at all.
            if (!string.IsNullOrEmpty(onResultSound) && _ability.Ability.TargetAnimation == null)
            {
                Main.Instance.Audio.PlaySound(onResultSound, 1f);
            }
        }

        private void VisualizeTeleport()
        {
            TeleportAbility ability = _ability.Ability.GetExtension(TeleportAbility.Ext);
            // Teleport, summon and instant cooldown shift effects play once, unattached and
            // unstored, so AbilityEndVisualizer will not find them.
            AddEffectToTarget(ability.TargetEffectPrefab, false, false);
        }

        private void VisualizeRevive()
        {
            // A target that is not a BattleUnit gets neither the effect nor the revive.
            if (_targetUnit == null)
            {
                return;
            }
            ReviveAbility ability = _ability.Ability.GetExtension(ReviveAbility.Ext);
            // The effect follows the unit but is not kept in the collection; the unit is revived
            // after the effect is shown.
            AddEffectToTarget(ability.TargetEffectPrefab, true, false);
            _targetUnit.Revive();
        }

        private void VisualizeSummon()
        {
            SummonAbility ability = _ability.Ability.GetExtension(SummonAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, false, false);
        }

        private void VisualizeChangeHealth()
        {
            ChangeHealthAbility ability = _ability.Ability.GetExtension(ChangeHealthAbility.Ext);
            // Only an over-time health change attaches its effect and stores it under the instance
            // id for the end action; an instant change plays a loose one-shot effect. The extra
            // effect is always one-shot.
            AddEffectToTarget(ability.TargetEffectPrefab, ability.HasChangeHealthDuration, ability.HasChangeHealthDuration);
            AddEffectToTarget(ability.ExtraEffectPrefab, false, false);
        }

        /// <summary>
        /// Disable, buff, silence, fatal bonds, revive ban, shield and custom subability effects
        /// are attached and stored, so the AbilityEndVisualizer for the same instance id can stop
        /// them.
        /// </summary>
        private void VisualizeDisable()
        {
            DisableAbility ability = _ability.Ability.GetExtension(DisableAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, true, true);
        }

        private void VisualizeBuff()
        {
            BuffAbility ability = _ability.Ability.GetExtension(BuffAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, true, true);
        }

        private void VisualizeSilence()
        {
            SilenceAbility ability = _ability.Ability.GetExtension(SilenceAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, true, true);
        }

        private void VisualizeFatalBonds()
        {
            FatalBondsAbility ability = _ability.Ability.GetExtension(FatalBondsAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, true, true);
        }

        private void VisualizeReviveBan()
        {
            ReviveBanAbility ability = _ability.Ability.GetExtension(ReviveBanAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, true, true);
        }

        private void VisualizeInstantCooldownShift()
        {
            InstantCooldownShiftAbility ability = _ability.Ability.GetExtension(InstantCooldownShiftAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, false, false);
        }

        private void VisualizeCustomSubabilities()
        {
            // Custom subabilities use the ability's general result prefab rather than a type
            // extension.
            AddEffectToTarget(_ability.Ability.AbilityResultPrefab, true, true);
        }

        private void VisualizeInvertUnitSide()
        {
            if (_targetUnit == null)
            {
                return;
            }

            InvertUnitSideAbility ability = _ability.Ability.GetExtension(InvertUnitSideAbility.Ext);
            string effect = ability.TargetEffectPrefab;
            // Only the first result for an instance id creates the wrapper, so repeated results
            // neither stack effects nor set the color twice.
            if (_targetUnit.GetEffectsCollection().TryGetEffect(_action.AbilityInstanceId) == null)
            {
                IVisualEffect eff = null;

                if (!string.IsNullOrEmpty(effect))
                {
                    eff = BattleFxHelper.ShowEffectOnTarget(_targetUnit, effect, true);
                }

                // The wrapper is stored even without an effect prefab, because building it
                // switches the health bar to inverted colors and its Stop switches them back.
                var wrapper = new InvertSideVisualEffectWrapper(_targetUnit, eff);
                _targetUnit.GetEffectsCollection().StoreEffect(wrapper, _action.AbilityInstanceId);
            }
        }

        private void VisualizeShield()
        {
            ShieldAbility ability = _ability.Ability.GetExtension(ShieldAbility.Ext);
            AddEffectToTarget(ability.TargetEffectPrefab, true, true);
        }

        /// <summary>
        /// An empty prefab name shows nothing. With addToEffectsCollection set, the effect is kept
        /// under the ability instance id, and only when that id holds no effect yet, so repeated
        /// results of one instance do not stack. Otherwise the effect is shown and not tracked.
        /// </summary>
        private void AddEffectToTarget(string prefabName, bool attachToTarget, bool addToEffectsCollection)
        {
            if (string.IsNullOrEmpty(prefabName))
            {
                return;
            }

            if (addToEffectsCollection)
            {
                if (_target.GetEffectsCollection().TryGetEffect(_action.AbilityInstanceId) == null)
                {
                    var eff = BattleFxHelper.ShowEffectOnTarget(_target, prefabName, attachToTarget);
                    _target.GetEffectsCollection().StoreEffect(eff, _action.AbilityInstanceId);
                }
            }
            else
            {
                BattleFxHelper.ShowEffectOnTarget(_target, prefabName, attachToTarget);
            }
        }

        private void VisualizeResult(ref bool shakeCamera)
        {
            // Every branch below needs a unit, so a non-unit target only logs.
            if (_targetUnit == null)
            {
                Logger.Error("no target unit");
                return;
            }

            // Set by any damage that lowers health, so the red flash below plays once however many
            // hits there are.
            bool hitResult = false;
            foreach (Damage damage in _action.DamagesList)
            {
                // Absorb shows one text per damage entry and appends the amount only when it is
                // not zero. For example, value 0 shows just the absorb label, and value 15 shows
                // the label followed by 15.
                if (_action.Result == AbilityResultAction.Types.Result.ABSORB)
                {
                    string value = Localization.Get("LID.Battle.Absorb");
                    if (damage.Value != 0)
                    {
                        value += " " + damage.Value;
                    }
                    BattleFxHelper.ShowTextOnUnit(_targetUnit, value, _targetUnit.Enemy ? "dodge_enemy" : "dodge_player");
                }

                if (_action.Result == AbilityResultAction.Types.Result.HIT)
                {
                    // Only positive damage counts. For example, a 25-point non-critical physical
                    // hit lowers health by 25 and shows -25 in the damage theme, while a critical
                    // magical hit uses magic_critical_damage and asks for a shake. Zero or
                    // negative entries are ignored.
                    if (damage.Value > 0)
                    {
                        hitResult = true;
                        _targetUnit.ChangeHealth(-damage.Value);
                        string themeId;
                        switch (damage.Type)
                        {
                            case DamageType.MAGICAL:
                                themeId = damage.Critical ? "magic_critical_damage" : "magic_damage";
                                break;
                            default:
                                themeId = damage.Critical ? "critical_damage" : "damage";
                                break;
                        }
                        BattleFxHelper.ShowTextOnUnit(_targetUnit, (damage.Value < 0 ? "+" : "-") + damage.Value.ToString(), themeId);
                        if (damage.Critical)
                        {
                            shakeCamera = true;
                        }
                    }
                }
            }

            if (hitResult)
            {
                _targetUnit.PlayColorEffect(Color.white, Color.red, 0.33f);
            }

            // Dodge and heal each show a single text, independent of the damage list; heal also
            // raises health by HealValue.
            switch (_action.Result)
            {
                case AbilityResultAction.Types.Result.DODGE:
                    BattleFxHelper.ShowTextOnUnit(_targetUnit, Localization.Get("LID.Battle.Dodge"), _targetUnit.Enemy ? "dodge_enemy" : "dodge_player");
                    break;

                case AbilityResultAction.Types.Result.HEAL:
                    BattleFxHelper.ShowTextOnUnit(_targetUnit, "+" + _action.HealValue, "heal");
                    _targetUnit.ChangeHealth(_action.HealValue);
                    break;
            }

            // Hit and heal play the result sound, while dodge and absorb stay silent. A hit with
            // no positive damage still plays it.
            if (_action.Result != AbilityResultAction.Types.Result.DODGE && _action.Result != AbilityResultAction.Types.Result.ABSORB)
            {
                string onResultSound = GetOnResultSound();
                if (!string.IsNullOrEmpty(onResultSound))
                {
                    Main.Instance.Audio.PlaySound(onResultSound, 1f);
                }
            }
        }

        private void OnProjectileLanded()
        {
            // Called by the projectile visualizer on landing; when there is no sound, nothing
            // happens.
            string onResultSound = GetOnResultSound();
            if (string.IsNullOrEmpty(onResultSound))
            {
                return;
            }
            Main.Instance.Audio.PlaySound(onResultSound, 1f);
        }

        private string GetOnResultSound()
        {
            // A random sound is drawn from the ability first and kept unless the weapon override
            // below applies.
            var sound = _ability.GetRandomResultSound();
            if (_ability.Ability.Type != Ability.Types.Type.DEFAULT_ATTACK)
            {
                return sound;
            }

            if (!(_caster is BattleUnit))
            {
                return sound;
            }

            var battleUnit = (BattleUnit)_caster;

            // A default attack by a BattleUnit caster uses its weapon tier's result sounds when
            // that list has entries. Range with ints excludes the upper bound, so the index lies
            // between 0 and Count-1.
            if (battleUnit.WeaponTier.ResultAttackSoundsList == null || battleUnit.WeaponTier.ResultAttackSoundsList.Count == 0)
            {
                return sound;
            }

            return battleUnit.WeaponTier.ResultAttackSoundsList[UnityEngine.Random.Range(0, battleUnit.WeaponTier.ResultAttackSoundsList.Count)];
        }

        /// <summary>
        /// Wraps the invert-side effect, which may be null, so the health bar's inverted colors
        /// share its lifetime: on while stored, off after Stop. Every other call is forwarded to
        /// the inner effect when there is one.
        /// </summary>
        private class InvertSideVisualEffectWrapper : IVisualEffect
        {
            private readonly IVisualEffect _internalEffect;
            private readonly BattleUnit _battleUnit;

            public InvertSideVisualEffectWrapper(BattleUnit unit, IVisualEffect effect)
            {
                _battleUnit = unit;
                _battleUnit.SetInvertedHealthBarColor(true);
                _internalEffect = effect;
            }

            public void SetParent(Transform parent)
            {
                if (_internalEffect != null)
                {
                    _internalEffect.SetParent(parent);
                }
            }

            public void Flip(bool flip)
            {
                if (_internalEffect != null)
                {
                    _internalEffect.Flip(flip);
                }
            }

            public void PositionToTarget(IProjectileTarget target)
            {
                if (_internalEffect != null)
                {
                    _internalEffect.PositionToTarget(target);
                }
            }

            public IProjectile AsProjectile()
            {
                return _internalEffect == null ? null : _internalEffect.AsProjectile();
            }

            public void PositionAtBone(SkeletonAnimationComponent animator, string boneName)
            {
                if (_internalEffect != null)
                {
                    _internalEffect.PositionAtBone(animator, boneName);
                }
            }

            public void Stop()
            {
                if (_internalEffect != null)
                {
                    _internalEffect.Stop();
                }
                _battleUnit.SetInvertedHealthBarColor(false);
            }
        }
    }
}
