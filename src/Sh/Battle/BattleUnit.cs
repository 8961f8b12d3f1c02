/*
 * A Unity component that shows one battle unit. Init must run first: it builds the ability table,
 * health values, skeleton animator and popup queues that every other member relies on. Update
 * advances any running colour fade and removes the health bar some time after death. The caller
 * drives movement through MoveBegin, UpdateLogic and MoveDone, and MoveBegin's callback fires when
 * the next move starts or the current one ends. VisualizeAbility turns the unit toward its target,
 * plays the ability animation and spawns the configured effect prefab.
 */
using BattleEmulation;
using Sh.Animations;
using Sh.Battle.View;
using Sh.Battle.Visualizers;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Units;
using Sh.Units.Stats;
using Sh.Utils.Log;
using Sh.VisualEffects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;
using Ability = Sh.Settings.Ability;

namespace Sh.Battle
{
    public class BattleUnit : MonoBehaviour, IVisualizedBattleObject, IVisualizerTarget, IPhotographable
    {
        /// <summary>
        /// Multiplied into the unit's skeleton scale in Init.
        /// </summary>
        private const float ScaleUp = 1.4f;

        private const string DefaultDeathSoundPrefix = "Battle_die_";

        public const string ShadowObjectId = "Shadow";

        private const int TimeBeforeHideHealth = 0;

        private Vector3 _moveSpeed;

        private SkeletonAnimationComponent _animator;

        /// <summary>
        /// Completion callback passed to MoveBegin. It is invoked at most once, by the next
        /// MoveBegin or by MoveDone, and dropped on destroy without being invoked.
        /// </summary>
        private Action _onVisualizerDone;

        /// <summary>
        /// Colour-fade state set by PlayColorEffect and consumed each frame by Update.
        /// </summary>
        private float _beginEffectTime;
        private float _effectDuration;
        private Color _effectColor;
        private Color _startEffectColor;
        private bool _effectPingPong;
        private bool _colorEffect;
        /// <summary>
        /// While a primary fade is running, non-primary fade requests are ignored.
        /// </summary>
        private bool _colorEffectIsPrimary;

        private float _baseEffectsScale;

        private BattleUnitHealthBar _healthBar;

        /// <summary>
        /// Timestamp set by Die, with 0 meaning none. Update releases and destroys the health bar
        /// on the first frame whose time is past it, then resets it to 0.
        /// </summary>
        private float _lastDeathTime;

        private ServerInteraction.BattleUnit _data;

        private bool _withWeapon;

        private BattleUiEffectsPool _uiEffectPool;

        private UnitBattlePopupQueue _unitBattleTextsQueue;

        private UnitBattlePopupQueue _artifactEffectsQueue;

        private EffectsByIdCollection _effectsCollection;

        private bool _invertedHealthbarColor;

        /// <summary>
        /// Keyed by the server-side object ability id and filled once in Init.
        /// </summary>
        private readonly Dictionary<int, BattleUnitAbility> _abilities = new Dictionary<int, BattleUnitAbility>();

        public event Action HealthChanged;

        public int Id { get; private set; }

        public ServerInteraction.BattleObject.Types.Side Side { get; private set; }

        public string Name { get; private set; }

        private bool IsMoving { get; set; }

        private string DeathSound { get; set; }

        private Sex UnitSex { get; set; }

        public EquipmentTier WeaponTier { get; private set; }

        public bool Enemy { get; private set; }

        public bool Summon { get; private set; }

        public bool IsStatic { get; private set; }

        public int Health { get; private set; }

        public int MaxHealth { get; private set; }

        public bool IsDead { get; private set; }

        public bool IsDefender
        {
            get
            {
                return Side == ServerInteraction.BattleObject.Types.Side.DEFENDER;
            }
        }

        protected void OnDestroy()
        {
            _onVisualizerDone = null;
        }

        /// <summary>
        /// With ping-pong, lerp = PingPong(t / d * 2, 1) rises to 1 at half the duration and
        /// returns to 0 at the end; for d = 0.67 and t = 0.335 the colour is fully the target
        /// colour. When time runs out, the final colour is the start colour for ping-pong and the
        /// target colour otherwise.
        /// </summary>
        protected void Update()
        {
            if (_colorEffect)
            {
                if (Time.time < _beginEffectTime + _effectDuration)
                {
                    var t = Time.time - _beginEffectTime;
                    var lerp = _effectPingPong ? Mathf.PingPong(t / _effectDuration * 2.0f, 1.0f) : t / _effectDuration;
                    _animator.SetColor(Color.Lerp(_startEffectColor, _effectColor, lerp));
                }
                else
                {
                    _colorEffect = false;
                    _animator.SetColor(_effectPingPong ? _startEffectColor : _effectColor);
                }
            }

            if (_lastDeathTime > 0 && _lastDeathTime < GameTime.MillisecondsFromStart)
            {
                if (_healthBar != null)
                {
                    _healthBar.Release();
                    Destroy(_healthBar);
                }

                _healthBar = null;
                _lastDeathTime = 0;
            }
        }

        /// <summary>
        /// Expected once, before any other member is used.
        /// </summary>
        public void Init(int id, ServerInteraction.BattleUnit unit, IList<ServerInteraction.BattleObject.Types.ObjectAbility> abilities,
                         ServerInteraction.BattleObject.Types.Side side, bool enemy, bool summon,
                         bool isStatic, bool withWeapon, BattleUiEffectsPool pool, ReadOnlyCollection<BattleModifier> initialStateModifiersList)
        {
            _data = unit;

            Enemy = enemy;
            Id = id;
            Side = side;
            Summon = summon;
            IsStatic = isStatic;

            Name = !unit.NameIsLid ? unit.Name : Localization.Get(unit.Name);
            DeathSound = unit.DeathSound;
            UnitSex = unit.Sex;

            _baseEffectsScale = unit.BaseEffectsScale;

            _effectsCollection = new EffectsByIdCollection();

            // Данные по абилкам
            foreach (var ability in abilities)
            {
                EquipmentEntry foundEquipment = null;
                // Picks the first equipment slot that has an ABILITY_PARAMETER whose ability entry
                // equals this ability. With no match the ability is stored without source
                // equipment, so it gets no artifact icon.
                var equipmentSlotWithThisAbility = unit.SlotsList.FirstOrDefault(s => s.Equipment.ParametersList.FirstOrDefault(p => p.Type == Settings.ParameterEntry.Types.Type.ABILITY_PARAMETER
                && p.GetExtension(Settings.AbilityParameterEntry.Ext).AbilityEntry.Equals(ability.Ability)) != null);

                if (equipmentSlotWithThisAbility != null)
                {
                    foundEquipment = equipmentSlotWithThisAbility.Equipment;
                }

                // Dictionary.Add throws if two abilities share the same id.
                _abilities.Add(ability.Id, new BattleUnitAbility(ability.Ability, ability.SourceType, foundEquipment));
            }

            // Данные по снаряжению
            var weaponEquipment = BattleCalculator.GetCurrentWeapon(unit, DataHelper.AbilityData);
            if (weaponEquipment != null)
            {
                WeaponTier = DataHelper.EquipmentData.GetEquipmentTier(weaponEquipment.TierId);
            }

            // Данные по здоровью
            var stats = UnitStats.CreateFromBattleUnit(unit, DataHelper.StatData, DataHelper.Gemstones);

            // Health comes from the current stat, and MaxHealth from the base stat with modifiers
            // applied.
            Health = stats.GetCurrent(UnitStat.HEALTH).ExactInt();
            MaxHealth = stats.GetBaseWithModifiers(UnitStat.HEALTH).ExactInt();

            if (initialStateModifiersList != null)
            {
                // Only the last MAX_HEALTH_MULTIPLIER modifier counts, and it scales current
                // Health, not the previous maximum: Health 80 with a multiplier of 1.5 gives
                // MaxHealth 120.
                var maxHealthMultiplierModifier = initialStateModifiersList.LastOrDefault(m => m.Type == Settings.BattleModifier.Types.BattleModifierType.MAX_HEALTH_MULTIPLIER);

                if (maxHealthMultiplierModifier != null)
                {
                    MaxHealth = MathUtils.RoundToInt((float) Health * maxHealthMultiplierModifier.GetExtension(Settings.MaxHealthMultiplierModifier.Ext).Value);
                }
            }

            // Keeps the invariant Health <= MaxHealth after the multiplier may have lowered the
            // maximum.
            if (Health > MaxHealth)
            {
                Health = MaxHealth;
            }

            IsDead = false;

            _withWeapon = withWeapon;

            // Анимация
            _animator = gameObject.AddComponent<SkeletonAnimationComponent>();
            _animator.SetUpdateInvisible(true);
            _animator.SetVisualState(SkeletonVisualState.CreateFromBattleUnitData(unit, _withWeapon));
            _animator.SetAnimation(AnimationData.IDLE);
            // Defenders face left and every other side faces right.
            _animator.SetDirection(side == ServerInteraction.BattleObject.Types.Side.DEFENDER ? AnimationDirection.LEFT : AnimationDirection.RIGHT);
            _animator.ForceUpdateAnimation();
            _animator.SetScale(unit.SkeletonScale * ScaleUp);
            _animator.AddListener(AnimationEventType.COMPLETED, OnAnimationDone);
            // Placed after animator setup because the permanent effects may be positioned at
            // animator bones.
            AddPermanentEffects();

            _uiEffectPool = pool;

            _unitBattleTextsQueue = gameObject.AddComponent<UnitBattlePopupQueue>();
            _unitBattleTextsQueue.Init(_uiEffectPool, _animator);

            _artifactEffectsQueue = gameObject.AddComponent<UnitBattlePopupQueue>();
            _artifactEffectsQueue.Init(_uiEffectPool, _animator, 0.3f);

            // A unit that starts at full health gets no bar here; the bar is created lazily on the
            // first ChangeHealth or SetMaxHealth call.
            if (Health < MaxHealth)
            {
                UpdateHealthProgressBar();
            }
        }

        /// <summary>
        /// Does nothing for the USER side. Only abilities with a StartDelay of at least 1000000 and
        /// an effect prefab get a permanent effect, which is placed at the bone named by the
        /// ability's Animation when one is set.
        /// </summary>
        private void AddPermanentEffects()
        {
            if (Side == ServerInteraction.BattleObject.Types.Side.USER)
            {
                return;
            }

            foreach (var ability in _abilities.Values)
            {
                if (ability.Ability.StartDelay < 1000000f || ability.Ability.EffectPrefab == null)
                {
                    continue;
                }

                var effect = BattleFxHelper.ShowEffectOnTarget(this, ability.Ability.EffectPrefab, false);

                if (!string.IsNullOrEmpty(ability.Ability.Animation))
                {
                    effect.PositionAtBone(_animator, ability.Ability.Animation);
                }
            }
        }

        public ServerInteraction.BattleUnit GetData()
        {
            return _data;
        }

        /// <summary>
        /// An unknown id is logged and answered with a new fallback built from
        /// AbilityEntry.DefaultInstance; that fallback is not stored in the table.
        /// </summary>
        public BattleUnitAbility GetAbility(int id)
        {
            if (!_abilities.ContainsKey(id))
            {
                Sh.Utils.Log.Logger.Error("no ability with id " + id + " for unit with Id " + Id);

                return new BattleUnitAbility(AbilityEntry.DefaultInstance, ServerInteraction.BattleObject.Types.AbilitySourceType.PRIMARY, null);
            }

            return _abilities[id];
        }

        /// <summary>
        /// Each accepted call restarts the fade from the current time. A primary request always
        /// replaces whatever is running.
        /// </summary>
        public void PlayColorEffect(Color startColor, Color targetColor, float duration, bool pingPong = true, bool primary = false)
        {
            if (_colorEffect && _colorEffectIsPrimary && !primary)
            {
                return;
            }

            _beginEffectTime = Time.time;
            _startEffectColor = startColor;
            _effectColor = targetColor;
            _effectDuration = duration;
            _effectPingPong = pingPong;
            _colorEffect = true;
            _colorEffectIsPrimary = primary;
        }

        public void PlayWinAnimation()
        {
            if (!IsDead)
            {
                _animator.SetAnimation(AnimationData.FUN);
                _animator.SetColor(Color.white);
            }
        }

        /// <summary>
        /// A callback still pending from an earlier move is fired before being replaced, so it is
        /// never lost. A teleport hides the shadow and fades the unit out over 0.67 seconds. A walk
        /// sets the velocity that UpdateLogic applies, and only switches facing and the run
        /// animation when dir.x is non-zero, so purely vertical moves keep the current animation.
        /// </summary>
        public void MoveBegin(Vector3 pos, Vector3 dir, float speed, bool teleport, Action onVisualizerDone)
        {
            if (_onVisualizerDone != null)
            {
                _onVisualizerDone();
                _onVisualizerDone = null;
            }

            transform.position = pos;
            _onVisualizerDone = onVisualizerDone;

            if (teleport)
            {
                SetShadow(false);
                PlayColorEffect(_animator.GetColor(), Color.clear, 0.67f, false, true);
            }
            else
            {
                IsMoving = true;
                _moveSpeed = dir * speed;
                if (Math.Abs(dir.x) > float.Epsilon)
                {
                    _animator.SetDirection(dir.x < 0 ? AnimationDirection.LEFT : AnimationDirection.RIGHT);
                    _animator.SetAnimation(AnimationData.RUN);
                }
            }
        }

        /// <summary>
        /// For a teleport, restores the shadow and fades back to white. Otherwise it stops movement
        /// and returns to idle.
        /// </summary>
        public void MoveDone(Vector3 pos, bool teleport)
        {
            if (_onVisualizerDone != null)
            {
                _onVisualizerDone();
                _onVisualizerDone = null;
            }

            IsMoving = false;

            transform.position = pos;
            if (teleport)
            {
                SetShadow(true);
                PlayColorEffect(_animator.GetColor(), Color.white, 0.67f, false, true);
            }
            else
            {
                _animator.SetAnimation(AnimationData.IDLE);
            }
        }

        public void ShowText(string text, string themeId)
        {
            if (_unitBattleTextsQueue != null)
            {
                _unitBattleTextsQueue.ShowItem(new TextOnUnitRecord(text, themeId, _uiEffectPool));
            }
        }

        public void ShowArtifactEffect(string iconId, Rarity rarity)
        {
            if (_artifactEffectsQueue != null)
            {
                _artifactEffectsQueue.ShowItem(new ArtifactEffectRecord(iconId, rarity));
            }
        }

        /// <summary>
        /// Health is floored at 0. If health rises above MaxHealth, the maximum is raised to match:
        /// Health 90, MaxHealth 100 and delta +30 give 120 and 120. The bar is always refreshed,
        /// but HealthChanged fires only on a real change, so delta -10 at 0 health raises no event.
        /// </summary>
        public void ChangeHealth(int delta)
        {
            int prevHealth = Health;
            Health += delta;
            if (Health < 0)
                Health = 0;

            int max = MaxHealth;
            if (Health > max)
            {
                max = Health;
            }

            if (max > MaxHealth)
            {
                MaxHealth = max;
            }

            UpdateHealthProgressBar();

            if (prevHealth != Health && HealthChanged != null)
            {
                HealthChanged();
            }
        }

        public void SetMaxHealth(int maxHealth)
        {
            MaxHealth = maxHealth;

            UpdateHealthProgressBar();
        }

        /// <summary>
        /// The bar is created lazily. Its colour flag is Enemy, flipped when inverted colours are
        /// on.
        /// </summary>
        private void UpdateHealthProgressBar()
        {
            if (_healthBar == null)
            {
                _healthBar = gameObject.AddComponent<BattleUnitHealthBar>();
                _healthBar.Init(_uiEffectPool, _invertedHealthbarColor ? !Enemy : Enemy);
            }

            _healthBar.SetProgress(MaxHealth, Health);
        }

        public void ClearFlyingTexts()
        {
            if (_unitBattleTextsQueue != null)
            {
                _unitBattleTextsQueue.Clear();
            }

            if (_artifactEffectsQueue != null)
            {
                _artifactEffectsQueue.Clear();
            }
        }

        /// <summary>
        /// Records the death time so Update removes the health bar on a later frame.
        /// </summary>
        public void Die()
        {
            ClearFlyingTexts();

            IsDead = true;
            _animator.SetAnimation(AnimationData.DEATH);
            PlaySound();
            _animator.SetColor(Color.white);
            _lastDeathTime = GameTime.MillisecondsFromStart;
        }

        public void Revive()
        {
            IsDead = false;
            SetShadow(true);
        }

        /// <summary>
        /// Expects a direct child object named ShadowObjectId; transform.Find returns null
        /// otherwise.
        /// </summary>
        private void SetShadow(bool active)
        {
            transform.Find(ShadowObjectId).gameObject.SetActive(active);
        }

        /// <summary>
        /// Registered for COMPLETED events, so it reacts to any animation finishing while the unit
        /// is dead. Summons also fade out, and every dead unit loses its shadow.
        /// </summary>
        private void OnAnimationDone(AnimationEventType type)
        {
            if (IsDead)
            {
                if (Summon)
                {
                    PlayColorEffect(_animator.GetColor(), Color.clear, 0.67f, false, true);
                }

                SetShadow(false);
            }
        }

        private void PlaySound()
        {
            var soundId = DeathSound;

            if (string.IsNullOrEmpty(soundId))
            {
                // Any sex other than MALE falls back to the female default sound.
                soundId = DefaultDeathSoundPrefix + (UnitSex == Sex.MALE ? "male" : "female");
            }

            Main.Instance.Audio.PlaySound(soundId);
        }

        /// <summary>
        /// Movement advances only through this caller-driven step, scaled by dt, not through
        /// Update.
        /// </summary>
        public void UpdateLogic(float dt)
        {
            if (IsMoving)
            {
                transform.Translate(_moveSpeed * dt, Space.World);
            }
        }

        public Vector3 GetPhysicalPosition()
        {
            return transform.position;
        }

        public void AddEffect(IVisualEffect effect, bool attachToTransform)
        {
            if (attachToTransform)
            {
                effect.SetParent(transform);
            }
            effect.PositionToTarget(AsProjectileTarget());
        }

        public EffectsByIdCollection GetEffectsCollection()
        {
            return _effectsCollection;
        }

        /// <summary>
        /// Chain projectiles start from the animator's input projectile position. Other abilities
        /// start from the output position of the ability animation, with IDLE as the fallback
        /// animation.
        /// </summary>
        public ProjectileEmitter CreateProjectileEmitter(Ability ability)
        {
            if (ability.Type == Ability.Types.Type.CHAIN_PROJECTILE)
            {
                return new ProjectileEmitter(_animator.GetInputProjectileWorldPosition(true), AsProjectileTarget());
            }
            else
            {
                return new ProjectileEmitter(_animator.GetOutputProjectilePosition(new AnimationData(ability.Animation, AnimationData.IDLE)), AsProjectileTarget());
            }
        }

        /// <summary>
        /// Builds a new target each call, capturing whether the unit is alive at that moment.
        /// </summary>
        public IProjectileTarget AsProjectileTarget()
        {
            return new ProjectileTargetUnit(_animator, _baseEffectsScale, !IsDead);
        }

        /// <summary>
        /// The unit turns toward the target unless the target is itself, stands at the same x, or
        /// the unit is static. The animation visualizer is entered immediately and then handed to
        /// subVisualizers. Default attacks with a projectile, and chain projectiles, show the
        /// effect on this unit: at the throw bone, or at the unit itself for a chain projectile
        /// without animation. Every other case shows it on the target.
        /// </summary>
        public void VisualizeAbility(BattleUnitAbility ability, IVisualizerTarget target, SpawnVisualizer subVisualizers)
        {
            if (target != null && object.ReferenceEquals(this, target) == false)
            {
                float posX = transform.position.x;
                float targetX = target.GetPhysicalPosition().x;
                if (Mathf.Abs(posX - targetX) > float.Epsilon && !IsStatic)
                {
                    _animator.SetDirection(transform.position.x > target.GetPhysicalPosition().x ? AnimationDirection.LEFT : AnimationDirection.RIGHT);
                }
            }

            var sound = GetSound(ability);

            var animData = new AnimationData(ability.Ability.Animation, AnimationData.IDLE);

            if (string.IsNullOrEmpty(ability.Ability.Animation) == false)
            {
                var animVisualizer = new PlayAnimationVisualizer(_animator, animData, sound);

                animVisualizer.OnEnter();

                subVisualizers.Add(animVisualizer);
            }

            if (string.IsNullOrEmpty(ability.Ability.EffectPrefab) == false)
            {
                if (ability.Ability.Type == Ability.Types.Type.DEFAULT_ATTACK_ABILITY)
                {
                    var daa = ability.Ability.GetExtension(DefaultAttackAbility.Ext);
                    if (string.IsNullOrEmpty(daa.Projectile) == false)
                    {
                        var fx = BattleFxHelper.ShowEffectOnTarget(this, ability.Ability.EffectPrefab, true);
                        fx.PositionAtBone(_animator, _animator.GetThrowBoneName(animData));
                    }
                    else
                    {
                        BattleFxHelper.ShowEffectOnTarget(target, ability.Ability.EffectPrefab, false);
                    }
                }
                else if (ability.Ability.Type == Ability.Types.Type.CHAIN_PROJECTILE)
                {
                    if (string.IsNullOrEmpty(ability.Ability.Animation))
                    {
                        var fx = BattleFxHelper.ShowEffectOnTarget(this, ability.Ability.EffectPrefab, true);
                        fx.PositionToTarget(AsProjectileTarget());
                    }
                    else
                    {
                        var fx = BattleFxHelper.ShowEffectOnTarget(this, ability.Ability.EffectPrefab, true);
                        fx.PositionAtBone(_animator, _animator.GetThrowBoneName(animData));
                    }
                }
                else
                {
                    BattleFxHelper.ShowEffectOnTarget(target, ability.Ability.EffectPrefab, false);
                }
            }
        }

        /// <summary>
        /// For default attacks, the weapon tier's start sounds replace the ability's own when the
        /// tier has any. Random.Range with int arguments excludes the upper bound, so the index
        /// always stays within the list.
        /// </summary>
        private string GetSound(BattleUnitAbility ability)
        {
            if (ability.Ability.Type == Ability.Types.Type.DEFAULT_ATTACK_ABILITY)
            {
                if (WeaponTier == null || WeaponTier.StartAttackSoundsNullOrEmpty)
                {
                    return ability.GetRandomStartSound();
                }
                else
                {
                    return WeaponTier.StartAttackSoundsList[UnityEngine.Random.Range(0, WeaponTier.StartAttackSoundsList.Count)];
                }
            }
            else
            {
                return ability.GetRandomStartSound();
            }
        }

        /// <summary>
        /// Rebuilds the skeleton visual state only when the value actually changes.
        /// </summary>
        public bool ShowWeapon
        {
            get
            {
                return _withWeapon;
            }
            set
            {
                if (_withWeapon == value)
                {
                    return;
                }

                _withWeapon = value;
                _animator.SetVisualState(CreateVisualState(_withWeapon));
            }
        }

        public Animations.SkeletonAnimationComponent SkeletonAnimation
        {
            get
            {
                return _animator;
            }
        }

        public UnitVisualController VisualController
        {
            get
            {
                return null;
            }
        }

        public SkeletonVisualState CreateVisualState(bool witWeapon)
        {
            return SkeletonVisualState.CreateFromBattleUnitData(_data, witWeapon);
        }

        /// <summary>
        /// Summons fade over 1.2 seconds and other units over 0.67. The coroutine deactivates the
        /// object after the same delay. The health bar is released but the reference is kept.
        /// </summary>
        public void Hide()
        {
            if (_healthBar != null)
            {
                _healthBar.Release();
            }

            float fadeDuration = Summon ? 1.2f : 0.67f;

            PlayColorEffect(_animator.GetColor(), Color.clear, fadeDuration, false, true);

            StartCoroutine(HideUnitView(fadeDuration));
        }

        private System.Collections.IEnumerator HideUnitView(float delay)
        {
            yield return new WaitForSeconds(delay);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Recolours an existing bar immediately; a bar created later reads the flag at creation
        /// time.
        /// </summary>
        public void SetInvertedHealthBarColor(bool inverted)
        {
            _invertedHealthbarColor = inverted;

            if (_healthBar != null)
            {
                _healthBar.SetColor(_invertedHealthbarColor ? !Enemy : Enemy);
            }
        }
    }
}
