/*
 * Simulates one battle unit. Init loads its stats, derives hidden and anti stats from the FIGHTER
 * stat, and takes the first EMPTY-type ability out of the regular list to use as the default
 * attack. ProcessMove moves the unit along a straight line toward its target position at a given
 * time. ProcessToAttackTarget picks a target and walks into range. ProcessEffectAbilities promotes
 * queued effects, runs them and finishes a pending death. Damage and Heal apply armor,
 * multipliers, shields and reflection, then emit battle events and fire reactive abilities. Death
 * happens in two phases: BeginDeath marks the unit as dying and stops its abilities, and
 * CompleteDeath later zeroes health and sets the Dead state.
 */
using System;
using System.Collections.Generic;
using Sh.Battle;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units.Power;
using Types = Sh.Settings.Ability.Types;

namespace BattleEmulation
{
    /// <summary>
    /// A unit that can move, attack with a default ability and receive timed effect abilities. It
    /// keeps three stat tables (current, hidden, anti) whose lookups read a missing stat as 0.
    /// </summary>
    public class BattleUnit : BattleObject, IBattleUnit
    {
        /// <summary>
        /// Weapon role given to Init.
        /// </summary>
        public Sh.Settings.WeaponRole Role { get; private set; }
        /// <summary>
        /// Upper bound for Heal. It can be changed later by SetMaxHealth, while DefaultMaxHealth
        /// keeps the value given to Init.
        /// </summary>
        public int MaxHealth { get; private set; }
        public int DefaultMaxHealth { get; private set; }
        /// <summary>
        /// Mirrors the SPEED stat. It is updated only through SetCurStat and is used by BeginMove
        /// to compute travel time.
        /// </summary>
        public double MoveSpeed { get; private set; }

        /// <summary>
        /// Created only when a default attack ability exists, otherwise it stays null.
        /// </summary>
        public Sh.Units.Power.DPSCalculator DPSCalculator { get; private set; }

        /// <summary>
        /// Distance of the default attack, 1 when there is none. Init raises it to twice the Radius
        /// when the Radius exceeds it.
        /// </summary>
        private double AttackRange { get; set; }

        /// <summary>
        /// Values expanded from the FIGHTER stat with the anti flag. Other units read them in their
        /// armor, dodge and crit formulas through GetAntiStat.
        /// </summary>
        private Dictionary<UnitStat, UnitStatValue> AntiStats { get; set; }
        /// <summary>
        /// Added on top of CurStats by GetFullStat. It never holds HEALTH, and its values are
        /// clamped to be non-negative.
        /// </summary>
        private Dictionary<UnitStat, UnitStatValue> HiddenStats { get; set; }
        /// <summary>
        /// Values are stored as float after SetCurStat clamps and rounds them.
        /// </summary>
        private Dictionary<UnitStat, UnitStatValue> CurStats { get; set; }

        /// <summary>
        /// Per-damage-type extra ranges. CalculateDamage adds a random roll from each range whose
        /// type matches, and the list is also handed to DPSCalculator.
        /// </summary>
        private IList<VariableDamage> DamageModifiers { get; set; }

        /// <summary>
        /// Set to positive infinity by Init.
        /// </summary>
        public double LifeTime { get; set; }
        public bool Initial { get; private set; }
        public bool Healable { get; private set; }
        public bool CanMove { get; private set; }

        public BattleTarget AttackTarget { get; private set; }
        public IResurrector Resurrector { get; set; }

        /// <summary>
        /// Start position, target position and the begin/end times together define the linear
        /// interpolation done in ProcessMove. All are reset to zero when the unit leaves Move.
        /// </summary>
        private Vector2d _targetPos;
        private Vector2d _beginMovePos;
        /// <summary>
        /// Normalized direction with rounded components. It is only reported in the MoveBegin
        /// event.
        /// </summary>
        private Vector2d _moveDir;
        /// <summary>
        /// Set whenever SPEED changes. ProcessMove then restarts the current move from the current
        /// position so the new speed takes effect.
        /// </summary>
        private bool _moveSpeedIsDirty;

        /// <summary>
        /// Last position chosen by UpdateAttackPos. It is cleared whenever the target changes, is
        /// dropped or the unit starts dying.
        /// </summary>
        private Vector2d? _attackTargetPos;

        /// <summary>
        /// Null when no ban is active. SetReviveBan only ever pushes it later, and
        /// ProcessEffectAbilities clears it once it has expired.
        /// </summary>
        private double? _reviveBanEndTime;

        private double _beginMoveTime;
        private double _endMoveTime;
        /// <summary>
        /// Set by BeginDeath and cleared by CompleteDeath or by an incoming REVIVE effect. While it
        /// is set, most new effects are refused.
        /// </summary>
        private bool _isDying;
        /// <summary>
        /// Deferred drop request. It is consumed either by TryUpdateAttackTarget or when the unit
        /// next enters Idle.
        /// </summary>
        private bool _dropAttackTarget;
        /// <summary>
        /// Default attack ability. It is kept out of AbilitiesData so it is only picked through the
        /// InitAbility fallback.
        /// </summary>
        private BattleAbilityData _attackAbility;

        public bool IsReviveBanned
        {
            // The ban counts only while its end is at least 0.01 ahead of battle time. For
            // example, an end of 5.0 at time 4.995 leaves 0.005, so the unit is no longer banned.
            get { return _reviveBanEndTime.HasValue && _reviveBanEndTime.Value - BattleTime >= 0.01; }
        }

        public BattleUnit(BattleCalculator battleCalculator) : base(battleCalculator)
        {
        }

        /// <summary>
        /// Base Init must run first because it fills AbilitiesData, which the default attack scan
        /// below reads.
        /// </summary>
        public void Init(int id, int sourceId, int summonerId, Sh.ServerInteraction.BattleObject.Types.Side side,
            IEnumerable<Sh.ServerInteraction.BattleObject.Types.ObjectAbility> abilities, int wave, WeaponRole role, int maxHealth,
            IList<UnitStatValue> stats, IList<VariableDamage> damageModifiers, bool canMove, bool initial, bool healable)
        {
            Init(id, sourceId, summonerId, side, abilities, wave);
            Role = role;
            DamageModifiers = damageModifiers;
            // Both health caps start out equal.
            DefaultMaxHealth = MaxHealth = maxHealth;
            LifeTime = Double.PositiveInfinity;
            // Default body radius, overridden by a RADIUS stat if one is given.
            Radius = 0.5;

            CanMove = canMove;
            Initial = initial;
            Healable = healable;
            CurStats = new Dictionary<UnitStat, UnitStatValue>();
            HiddenStats = new Dictionary<UnitStat, UnitStatValue>();
            AntiStats = new Dictionary<UnitStat, UnitStatValue>();

            // Every stat, RADIUS and FIGHTER included, is stored in CurStats at the end of the
            // loop. FIGHTER additionally expands into anti stats (flag true) and hidden stats
            // (flag false). A later entry of the same type overwrites an earlier one.
            foreach (var statValue in stats)
            {
                switch (statValue.Type)
                {
                    case UnitStat.RADIUS:
                        Radius = statValue.Value;
                        break;
                    case UnitStat.FIGHTER:
                        IList<UnitStatValue> antiStatValues = BattleCalculator.DataProvider.StatData.GetHiddenStatValues(statValue, true);
                        foreach (var antiStatValue in antiStatValues)
                        {
                            AntiStats[antiStatValue.Type] = antiStatValue;
                        }
                        IList<UnitStatValue> hiddenStatValues = BattleCalculator.DataProvider.StatData.GetHiddenStatValues(statValue, false);
                        foreach (var hiddenStatValue in hiddenStatValues)
                        {
                            SetHiddenStat(hiddenStatValue.Type, hiddenStatValue.Value);
                        }
                        break;
                }

                SetCurStat(statValue.Type, statValue.Value);
            }

            // Setting SPEED in the loop above marks the speed dirty. The flag is reset here
            // because no move is in progress yet.
            _moveSpeedIsDirty = false;

            AttackRange = 1;
            foreach (var abilityData in AbilitiesData)
            {
                // Only the first EMPTY ability becomes the attack. Later EMPTY abilities stay in
                // AbilitiesData.
                if (_attackAbility == null && abilityData.Ability.Type == Types.Type.EMPTY)
                {
                    _attackAbility = abilityData;
                    AttackRange = abilityData.Ability.Distance;
                }
            }
            AbilitiesData.Remove(_attackAbility);
            if (_attackAbility != null)
                DPSCalculator = new DPSCalculator(
                    _attackAbility.AbilityEntry,
                    BattleCalculator.DataProvider,
                    (int)Math.Round(this.GetCurStat(UnitStat.FIGHTER)),
                    this.GetCurStat(UnitStat.MAGIC),
                    DamageModifiers);

            // Makes the range cover the unit's own body. For example, Radius 0.8 with range 0.5
            // logs a warning and sets the range to 1.6.
            if (Radius - AttackRange > Single.Epsilon)
            {
                PortableLog.Warning("AttackRange Too Low! : " + AttackRange + " Radius : " + Radius + " id : " + id);
                AttackRange = Radius * 2.0;
            }
        }

        /// <summary>
        /// Keeps the later of the existing and the requested end time. With a ban until 10, a call
        /// with 8 keeps 10, while a call with 12 moves it to 12.
        /// </summary>
        public void SetReviveBan(double banEndTime)
        {
            if (_reviveBanEndTime != null && _reviveBanEndTime > banEndTime)
                return;

            _reviveBanEndTime = banEndTime;
        }

        /// <summary>
        /// Advances this unit's clock to the given time, then moves it if it is alive and in the
        /// Move state.
        /// </summary>
        public void ProcessMove(double time)
        {
            SetCurTime(time);
            if (!IsAlive())
            {
                return;
            }

            if (_curState == BattleObjectState.Move)
            {
                // Restarts from the current position toward the same target, so BeginMove
                // recomputes the end time with the new MoveSpeed.
                if (_moveSpeedIsDirty)
                {
                    BeginMove((Vector3d)_targetPos);
                    _moveSpeedIsDirty = false;
                }

                // Within 0.01 of the planned arrival, the unit snaps exactly onto the target.
                // Switching to Idle then reports the finished move and asks for target updates.
                if (_endMoveTime - BattleTime <= 0.01)
                {
                    CurPos = _targetPos;
                    SetCurState(BattleObjectState.Idle);
                }
                else
                {
                    // Fraction of the trip elapsed. For example, begin 2.0, end 4.0 and time 3.0
                    // give 0.5, which places the unit at the midpoint.
                    var part = (BattleTime - _beginMoveTime) / (_endMoveTime - _beginMoveTime);
                    CurPos = Vector2d.Lerp(_beginMovePos, _targetPos, part);
                }
            }
        }

        /// <summary>
        /// Returns whether the unit has an attack target. Retargeting and moving are skipped while
        /// it is casting, dead, disabled or teleporting.
        /// </summary>
        public override bool ProcessToAttackTarget(bool forceUpdatePos)
        {
            bool attackInProgress = (AbilityInProgress() || !IsAlive() || IsDisabled() || IsTeleport() == true);
            if (!attackInProgress)
            {
                TryUpdateAttackTarget();

                if (CanMove)
                {
                    if (NeedUpdateAttackPos())
                    {
                        // Keeps the current path when a position has already been chosen and the
                        // target is alive and standing still, unless the caller forces an update.
                        if (_attackTargetPos != null && !forceUpdatePos && AttackTarget.TargetObject.IsAlive() &&
                            !AttackTarget.TargetObject.IsMoving())
                        {
                            return false;
                        }

                        UpdateAttackPos();
                        // Returns false while the unit is walking toward its attack position.
                        return false;
                    }

                    // The unit is in range and may stay where it is, so any movement stops.
                    if (_curState != BattleObjectState.Idle &&
                        _curState != BattleObjectState.Teleport)
                    {
                        SetCurState(BattleObjectState.Idle);
                    }
                }
            }

            return (AttackTarget != null);
        }

        /// <summary>
        /// Accepts or refuses an effect by type, computes its end time from the type's duration,
        /// and lets ProcessEffectAbility run it once. An accepted effect is queued in
        /// _effectAbilitiesToAdd and started, and the next ProcessEffectAbilities promotes it into
        /// _effectAbilities.
        /// </summary>
        protected override BattleEffectAbility AddEffectAbility(BattleObject source, BattleAbilityData abilityData, BattleAbilityData dependedAbilityData, int dependedValue, List<int> targets, AbilityCastContext context)
        {
            // Baseline rule: the unit must be alive and not dying.
            bool addAbility = IsAlive() && !_isDying;

            switch (abilityData.Ability.Type)
            {
                case Types.Type.REVIVE:
                    // REVIVE is the inverse of the baseline: it lands only on a dead or dying unit
                    // that is not revive-banned.
                    addAbility = !addAbility && !IsReviveBanned;
                    break;
                case Types.Type.SUMMON:
                case Types.Type.EMPTY:
                    // SUMMON and EMPTY need the unit to be alive, even if it is dying.
                    addAbility = IsAlive();
                    break;
            }

            if (!addAbility)
            {
                return null;
            }

            // Types without a case below, such as SUMMON or STOP_EFFECTS, end at the current time.
            double endTime = BattleTime;

            switch (abilityData.Ability.Type)
            {
                case Types.Type.EMPTY:
                    endTime += abilityData.Ability.Duration;
                    break;
                case Types.Type.REVIVE:
                    // Cancels the pending death, so CompleteDeath will not finish it.
                    _isDying = false;
                    var reviveAbility = abilityData.Ability.GetExtension(ReviveAbility.Ext);
                    endTime += reviveAbility.ReviveDuration;
                    break;
                case Types.Type.DISABLE:
                    var sourceUnit = source as BattleUnit;
                    double magicBonus = sourceUnit == null ? 0.0 : BattleHelper.GetCalculatedMagicBonus(abilityData.Ability, sourceUnit.GetCurStat(UnitStat.MAGIC));
                    var disableAbilityEntry = abilityData.AbilityEntry.GetExtension(DisableAbilityEntry.Ext);
                    // For example, a 3.0 s disable with a 0.5 reduction and a 0.2 magic bonus from
                    // the caster lasts 2.7 s. Only BattleUnit sources contribute a magic bonus.
                    endTime += disableAbilityEntry.DisableDuration - context.DisableReduction + magicBonus;
                    break;
                case Types.Type.BUFF:
                    var buffAbility = abilityData.Ability.GetExtension(BuffAbility.Ext);
                    endTime += buffAbility.BuffDuration;
                    break;
                case Types.Type.CHANGE_HEALTH:
                    var healthAbility = abilityData.Ability.GetExtension(ChangeHealthAbility.Ext);
                    endTime += healthAbility.ChangeHealthDuration;
                    break;
                case Types.Type.SHIELD:
                    var shieldAbility = abilityData.Ability.GetExtension(ShieldAbility.Ext);
                    // A shield with no duration lasts indefinitely. It can still end when
                    // AbsorbDamage stops it.
                    endTime = shieldAbility.HasShieldDuration
                        ? endTime + shieldAbility.ShieldDuration
                        : Double.MaxValue;
                    break;
                case Types.Type.TELEPORT:
                    var teleportAbility = abilityData.Ability.GetExtension(TeleportAbility.Ext);
                    endTime += teleportAbility.TeleportDuration;
                    break;
                case Types.Type.CHANGE_ATTACK_TARGET:
                    var changeTargetAbilityEntry = abilityData.AbilityEntry.GetExtension(ChangeAttackTargetAbilityEntry.Ext);
                    endTime += changeTargetAbilityEntry.ChangeTargetDuration;
                    break;
                case Types.Type.SILENCE:
                    var silenceAbilityEntry = abilityData.AbilityEntry.GetExtension(SilenceAbilityEntry.Ext);
                    endTime += silenceAbilityEntry.SilenceDuration;
                    break;
                case Types.Type.INVERT_UNIT_SIDE:
                    var invertUnitSideAbilityEntry = abilityData.AbilityEntry.GetExtension(InvertUnitSideAbilityEntry.Ext);
                    endTime += invertUnitSideAbilityEntry.ControlDuration;
                    break;
                case Types.Type.SUBABILITY_CUSTOM_APPLY:
                    var subabilityCustomApplyAbilityEntry = abilityData.AbilityEntry.GetExtension(SubabilityCustomApplyAbilityEntry.Ext);
                    endTime += subabilityCustomApplyAbilityEntry.Duration;
                    break;
            }

            var effectAbility = new BattleEffectAbility(source, abilityData, dependedAbilityData, dependedValue, targets, endTime, context);

            // When the first run returns false, the effect is neither queued nor started.
            if (ProcessEffectAbility(effectAbility))
            {
                _effectAbilitiesToAdd.Add(effectAbility);
                effectAbility.BattleAbility.Start();
                return effectAbility;
            }

            return null;
        }

        /// <summary>
        /// While an ability is in progress, writes the next ability time into the ref argument, and
        /// returns true only if that ability is a REVIVE. Otherwise the ref value is left
        /// unchanged.
        /// </summary>
        public bool ShouldDelayTeleport(ref double abilityEndTime)
        {
            if (!AbilityInProgress())
                return false;

            abilityEndTime = _nextAbilityTime;
            return _curAbility != null && _curAbility.Ability != null && _curAbility.Ability.Type == Types.Type.REVIVE;
        }

        /// <summary>
        /// Maps each supported ability type to its handler and throws for any other type.
        /// </summary>
        protected override BattleAbility CreateBattleAbility(Types.Type battleAbilityType)
        {
            switch (battleAbilityType)
            {
                case Types.Type.EMPTY:
                    return new BattleAbilityEmpty();
                case Types.Type.CHANGE_HEALTH:
                    return new BattleAbilityChangeHealth();
                case Types.Type.BUFF:
                    return new BattleAbilityUnitBuff();
                case Types.Type.REVIVE:
                    return new BattleAbilityRevive();
                case Types.Type.DISABLE:
                    return new BattleAbilityDisable();
                case Types.Type.SUMMON:
                    return new BattleAbilitySummon();
                case Types.Type.SHIELD:
                    return new BattleAbilityShield();
                case Types.Type.TELEPORT:
                    return new BattleAbilityTeleport();
                case Types.Type.CHANGE_ATTACK_TARGET:
                    return new BattleAbilityChangeTarget();
                case Types.Type.STOP_EFFECTS:
                    return new BattleAbilityStopEffects();
                case Types.Type.REFUND_SPELL:
                    return new BattleAbilityRefundSpell();
                case Types.Type.SILENCE:
                    return new BattleAbilitySilence();
                case Types.Type.INVERT_UNIT_SIDE:
                    return new BattleAbilityInvertUnitSide();
                case Types.Type.SUBABILITY_WAVES:
                    return new BattleAbilitySubabilityWaves();
                case Types.Type.FATAL_BONDS:
                    return new BattleAbilityFatalBonds();
                case Types.Type.REVIVE_BAN:
                    return new BattleAbilityReviveBan();
                case Types.Type.SUBABILITY_CUSTOM_APPLY:
                    return new BattleAbilitySubabilityCustomApply();
                case Types.Type.INSTANT_COOLDOWN_SHIFT:
                    return new BattleAbilityInstantCooldownShift();
                default:
                    throw new Exception("Unit doesn't know how to handle ability type " + battleAbilityType); 
            }
        }

        protected override double GetAbilityCooldownMultiplier(int abilityId)
        {
            // Only the default attack cooldown is scaled by buffs here. Other abilities use the
            // base rule.
            if (_attackAbility != null && _attackAbility.ObjectAbilityId == abilityId)
                return GetAttackCooldownMultiplier();

            return base.GetAbilityCooldownMultiplier(abilityId);
        }

        /// <summary>
        /// Product of every active BUFF attack cooldown multiplier. For example, 0.8 and 0.5 give
        /// 0.4, and no such buffs give 1.0.
        /// </summary>
        private double GetAttackCooldownMultiplier()
        {
            double cooldownMultiplier = 1.0;
            InvokeForEachEffectAbilityOfType(Types.Type.BUFF, buff =>
            {
                var buffAbilityEntry = buff.AbilityData.AbilityEntry.GetExtension(BuffAbilityEntry.Ext);
                if (buffAbilityEntry.HasAttackCooldownMultiplier)
                {
                    var attackCooldownMultiplier = buffAbilityEntry.AttackCooldownMultiplier;
                    cooldownMultiplier *= attackCooldownMultiplier;
                }
            });
            return cooldownMultiplier;
        }

        protected override void ProcessEffectAbilities()
        {
            // Unit - Only

            if (_reviveBanEndTime != null && _reviveBanEndTime - BattleTime <= 0.01)
            {
                _reviveBanEndTime = null;
            }

            // GENERIC

            foreach (var effectAbility in _effectAbilitiesToAdd)
            {
                _effectAbilities.Add(effectAbility);
            }
            _effectAbilitiesToAdd.Clear();
            for (var i = 0; i < _effectAbilities.Count; i++)
            {
                ProcessEffectAbility(_effectAbilities[i]);
                // Stops once an effect has started death. BeginDeath has already stopped all
                // abilities by then.
                if (_isDying)
                {
                    break;
                }
            }
            // Cleanup runs before death is finished.
            StopCompletedAbilities();
            CompleteDeath();
        }

        /// <summary>
        /// Second phase of death. It does nothing unless the unit is dying and not yet Dead. It
        /// stops and aborts abilities again, forces health to 0, and enters Dead, which makes
        /// SetCurState report UnitDie.
        /// </summary>
        private void CompleteDeath()
        {
            if (!_isDying || _curState == BattleObjectState.Dead) { return; }
            _isDying = false;
            StopAllAbilities();
            AbortPendingAbilities();
            SetCurStat(UnitStat.HEALTH, 0);
            SetCurState(BattleObjectState.Dead);
        }

        /// <summary>
        /// Does not change current health, so Heal applies the new cap only from the next heal. A
        /// battle event announces the change.
        /// </summary>
        public void SetMaxHealth(int maxHealth)
        {
            MaxHealth = maxHealth;
            BattleCalculator.BattleEvents.UnitMaxHealthChanged(Id, MaxHealth);
        }

        public double GetAntiStat(UnitStat type)
        {
            UnitStatValue antiStat;
            if (!AntiStats.TryGetValue(type, out antiStat))
                return 0.0;

            return antiStat.Value;
        }

        public double GetCurStat(UnitStat type)
        {
            UnitStatValue curStat;
            if (!CurStats.TryGetValue(type, out curStat))
                return 0.0;

            return curStat.Value;
        }

        public double GetHiddenStat(UnitStat type)
        {
            UnitStatValue hideStat;
            if (!HiddenStats.TryGetValue(type, out hideStat))
                return 0.0;

            return hideStat.Value;
        }

        /// <summary>
        /// Current plus hidden value. For example, armor 10 with hidden armor 4 gives 14.
        /// </summary>
        public double GetFullStat(UnitStat type)
        {
            double value = GetCurStat(type);
            value += GetHiddenStat(type);
            return value;
        }

        public void SetHiddenStat(UnitStat type, double value)
        {
            // Negative values become 0, and HEALTH is never stored as a hidden stat.
            if (value < 0.0) value = 0.0;
            if (type == UnitStat.HEALTH)
                return;

            HiddenStats[type] = new UnitStatValue(type, (float)value);
        }

        /// <summary>
        /// Clamps to be non-negative and rounds HEALTH to a whole number and other stats to 3
        /// decimals, then returns the double before it is stored as float. For example, 2.34567
        /// becomes 2.346. Math.Round uses banker's rounding, so health 10.5 becomes 10.
        /// </summary>
        public double SetCurStat(UnitStat type, double value)
        {
            if (value < 0.0) value = 0.0;
            value = Math.Round(value, type != UnitStat.HEALTH ? 3 : 0);

            CurStats[type] = new UnitStatValue(type, (float)value);

            // A speed change takes effect on the ongoing move through the dirty flag read in
            // ProcessMove.
            if (type == UnitStat.SPEED)
            {
                _moveSpeedIsDirty = true;
                MoveSpeed = value;
            }
            return value;
        }

        public bool IsDying()
        {
            return _isDying;
        }

        /// <summary>
        /// Rounds the target to 4 decimals. A target within 0.1 of the stored _targetPos is
        /// ignored. While the unit is moving, it is redirected only if the new direction differs
        /// from the current one by more than 1.0 as returned by Vector2d.Angle.
        /// </summary>
        public void MoveTo(Vector2d targetPos)
        {
            targetPos = new Vector2d(Math.Round(targetPos.x, 4), Math.Round(targetPos.y, 4));
            if (targetPos == _targetPos && _curState == BattleObjectState.Move)
            {
                return;
            }

            Vector2d delta = _targetPos - targetPos;
            if (delta.magnitude > 0.1)
            {
                if (_curState == BattleObjectState.Move)
                {
                    var vTarget = (_targetPos - CurPos).normalized;
                    var vNew = (targetPos - CurPos).normalized;
                    var angle = Vector2d.Angle(vTarget, vNew);
                    if (angle > 1.0)
                    {
                        BeginMove((Vector3d)targetPos);
                    }
                }
                else
                {
                    BeginMove((Vector3d)targetPos);
                }
            }
        }

        /// <summary>
        /// Starts a straight move from the current position. Travel time is distance divided by
        /// MoveSpeed, so 6 units at speed 2 arrive 3 s later. Direction components are rounded to 4
        /// decimals and near-zero ones become 0.
        /// </summary>
        private void BeginMove(Vector3d targetPos)
        {
            _beginMoveTime = BattleTime;
            _targetPos = (Vector2d)targetPos;
            _beginMovePos = CurPos;
            _moveDir = (_targetPos - CurPos).normalized;
            _moveDir = new Vector2d(
                Math.Abs(_moveDir.x) > Single.Epsilon ? Math.Round(_moveDir.x, 4) : 0,
                Math.Abs(_moveDir.y) > Single.Epsilon ? Math.Round(_moveDir.y, 4) : 0);

            double dist = (_targetPos - CurPos).magnitude;

            double time = dist/MoveSpeed;
            _endMoveTime = _beginMoveTime + time;

            // Entering Move triggers the MoveBegin event in SetCurState.
            SetCurState(BattleObjectState.Move);
        }

        /// <summary>
        /// Runs every active SHIELD effect in turn on the damage. A matching relative entry cuts a
        /// fraction of the damage and never runs out: 100 with 0.25 becomes 75. A matching absolute
        /// entry soaks up damage up to its remaining capacity: 100 against 30 lets 70 through and
        /// leaves 0. Each effect's entry is rebuilt, so the remaining capacity carries over to
        /// later hits.
        /// </summary>
        private int AbsorbDamage(DamageType damageType, int damageValue)
        {
            InvokeForEachEffectAbilityOfType(Types.Type.SHIELD, effectAbility =>
            {
                var valueModifiers = new List<DamageValueModifier>();
                var shieldAbilityEntry = effectAbility.AbilityData.AbilityEntry.GetExtension(ShieldAbilityEntry.Ext);

                int damageListLength = shieldAbilityEntry.AbsorbDamageList.Count;
                foreach (var damageValueModifier in shieldAbilityEntry.AbsorbDamageList)
                {
                    var newDamageModifier = new ValueModifier(
                        damageValueModifier.DamageModifier.HasAbsolute ? (int?)damageValueModifier.DamageModifier.Absolute : null,
                        damageValueModifier.DamageModifier.HasRelative ? (float?)damageValueModifier.DamageModifier.Relative : null,
                        damageValueModifier.DamageModifier.AbsoluteRandom,
                        damageValueModifier.DamageModifier.HasDepended ? (bool?)damageValueModifier.DamageModifier.Depended : null,
                        damageValueModifier.DamageModifier.RelativeRandom);

                    if (damageType == damageValueModifier.Type)
                    {
                        // When an entry has both parts, only the relative one applies.
                        if (newDamageModifier.HasRelative)
                        {
                            damageValue = (int)Math.Round(damageValue * (1.0 - newDamageModifier.Relative));
                        }
                        else if (newDamageModifier.HasAbsolute)
                        {
                            var absoluteValue = newDamageModifier.Absolute;
                            var resultAbsorbedValue = damageValue <= absoluteValue ? damageValue : absoluteValue;
                            damageValue -= resultAbsorbedValue;
                            newDamageModifier = new ValueModifier(
                                absoluteValue - resultAbsorbedValue,
                                newDamageModifier.HasRelative ? (float?)newDamageModifier.Relative : null,
                                newDamageModifier.AbsoluteRandom,
                                newDamageModifier.HasDepended ? (bool?)newDamageModifier.Depended : null,
                                newDamageModifier.RelativeRandom);
                        }
                    }

                    // Counts entries whose absolute capacity is used up, whether or not they
                    // matched this damage type.
                    if (newDamageModifier.HasAbsolute && newDamageModifier.Absolute <= 0)
                    {
                        damageListLength--;
                    }

                    valueModifiers.Add(new DamageValueModifier(
                        damageValueModifier.Type,
                        newDamageModifier));
                }

                // The shield stops only when every entry is exhausted. An entry without an
                // absolute part never counts as exhausted.
                if (damageListLength == 0)
                {
                    effectAbility.BattleAbility.Stop();
                }

                var newShieldAbilityEntry = new ShieldAbilityEntry(valueModifiers);

                // Copies the id, sub-abilities and use chance, then swaps in the shield extension
                // with the reduced capacities.
                var newAbilityEntry= new AbilityEntry(
                    effectAbility.AbilityData.AbilityEntry.AbilityId,
                    effectAbility.AbilityData.AbilityEntry.SubAbilitiesList,
                    effectAbility.AbilityData.AbilityEntry.HasUseChance
                    ? (float?)effectAbility.AbilityData.AbilityEntry.UseChance
                    : null);
                newAbilityEntry.SetExtension(ShieldAbilityEntry.Ext, newShieldAbilityEntry);
                effectAbility.AbilityData.AbilityEntry = newAbilityEntry;
            });

            return damageValue;
        }

        public override bool DamageBypassesArmor()
        {
            return false;
        }

        /// <summary>
        /// Applies armor unless bypassed, then the global and side multipliers, a minimum of 1,
        /// mortal override, shields, a clamp to current health and reflection. It then lowers
        /// health, emits hit and absorb events, fires receive-damage triggers and starts death at
        /// 0. Returns the health actually removed.
        /// </summary>
        public int Damage(BattleObject source, BattleAbilityData abilityData, DamageEntry damageEntry)
        {
            int damageValue = damageEntry.Value;
            if (!damageEntry.BypassArmor)
            {
                damageValue = CorrectDamageByArmor(damageEntry.Type, damageValue, source as BattleUnit);
            }

            // Rounds to 4 decimals and then truncates through the int cast. For example, 37 × 1.2
            // × 0.9 = 39.96 becomes 39.
            damageValue = (int)Math.Round(damageValue * BattleCalculator.GetGlobalDamageMultiplier(damageEntry.Type) * BattleCalculator.GetDebuffMultiplier(Side, false), 4);
            // Ensures at least 1 damage before shields. Shields can still reduce it to 0.
            if (damageValue == 0)
            {
                damageValue = 1;
            }

            var changeHealthAbility = abilityData.Ability.GetExtension(ChangeHealthAbility.Ext);
            var abilityFeatures = changeHealthAbility != null ? (IList<ChangeHealthAbility.Types.Feature>) changeHealthAbility.FeaturesList : new List<ChangeHealthAbility.Types.Feature>();

            // Mortal damage equals current health and also bypasses shields.
            if (abilityFeatures.Contains(ChangeHealthAbility.Types.Feature.MORTAL_DAMAGE))
            {
                damageValue = (int) Math.Round(GetCurStat(UnitStat.HEALTH));
            }

            int correctedDamageValue = damageValue;
            if (!abilityFeatures.Contains(ChangeHealthAbility.Types.Feature.IGNORE_SHIELD_DAMAGE) &&
                !abilityFeatures.Contains(ChangeHealthAbility.Types.Feature.MORTAL_DAMAGE))
            {
                correctedDamageValue = AbsorbDamage(damageEntry.Type, damageValue);
            }

            // Amount taken by shields. It is computed before the clamp to health, so it is
            // unaffected by that clamp.
            int absorbedValue = damageValue - correctedDamageValue;
            int curHealth = (int)Math.Round(GetCurStat(UnitStat.HEALTH));

            // Cannot remove more than the remaining health. For example, health 30 hit for 50
            // loses 30.
            if (curHealth < correctedDamageValue)
            {
                correctedDamageValue = curHealth;
            }

            // Only nonzero, reflectable damage is passed to each FATAL_BONDS effect.
            if (correctedDamageValue > 0 && damageEntry.CanReflect)
            {
                InvokeForEachEffectAbilityOfType(Types.Type.FATAL_BONDS, effectAbility =>
                {
                    ((BattleAbilityFatalBonds)effectAbility.BattleAbility).ApplyDamage(source, damageEntry.Type, correctedDamageValue);
                });
            }

            curHealth -= correctedDamageValue;
            SetCurStat(UnitStat.HEALTH, curHealth);

            var resultDamageAction = new Damage(damageEntry.Type, correctedDamageValue, damageEntry.IsCritical);
            BattleCalculator.BattleEvents.ApplyDamageEffect(source.Id, Id, abilityData, AbilityResultAction.Types.Result.HIT, resultDamageAction);

            if (damageEntry.IsCharged)
            {
                BattleCalculator.BattleEvents.ShowCustomEffectOnTarget(this, CustomEffectType.CHARGED_ATTACK);
            }

            if (absorbedValue > 0)
            {
                var absorbedDamageAction = new Damage(damageEntry.Type, absorbedValue, damageEntry.IsCritical);
                BattleCalculator.BattleEvents.ApplyDamageEffect(source.Id, Id, abilityData, AbilityResultAction.Types.Result.ABSORB, absorbedDamageAction);
            }

            if (correctedDamageValue > 0)
            {
                BattleCalculator.CheckActivateAbilities(ActivateType.RECEIVE_DAMAGE, abilityData, source, this, correctedDamageValue);
            }

            // Zero health starts dying only once. The next ProcessEffectAbilities or an immediate
            // SuddenDeath completes it.
            if (curHealth == 0 && IsAlive() && !IsDying())
            {
                BeginDeath(source, abilityData);
            }

            return correctedDamageValue;
        }

        /// <summary>
        /// Scales damage by the attacker's anti stat divided by the target's full armor of the
        /// matching kind, but only when the anti stat is lower than the armor. For example, armor
        /// 20, anti 15 and damage 100 give 75. When anti is equal to or above the armor, damage is
        /// unchanged.
        /// </summary>
        private int CorrectDamageByArmor(DamageType damageType, int damageValue, BattleUnit curUnit)
        {
            var unitArmor = damageType == DamageType.PHYSICAL
                ? GetFullStat(UnitStat.PHYSICAL_ARMOR)
                : GetFullStat(UnitStat.MAGICAL_ARMOR);

            double antiStatArmor = 0;
            if (curUnit != null)
            {
                antiStatArmor = damageType == DamageType.PHYSICAL
                    ? curUnit.GetAntiStat(UnitStat.PHYSICAL_ARMOR)
                    : curUnit.GetAntiStat(UnitStat.MAGICAL_ARMOR);
            }

            int correctDamageValue = damageValue;

            if (antiStatArmor < unitArmor)
            {
                var damageMultiplier = antiStatArmor / unitArmor;
                correctDamageValue = (int)Math.Round(damageValue * damageMultiplier);
            }

            return correctDamageValue;
        }

        /// <summary>
        /// Scales the heal by the side debuff and heal multipliers and caps it so health does not
        /// exceed MaxHealth. For example, health 80 of 100 receiving 40 heals 20. The event is
        /// always emitted, but triggers fire only for a positive heal.
        /// </summary>
        public int Heal(BattleObject source, BattleAbilityData abilityData, int healValue)
        {
            healValue = (int) Math.Round(healValue * BattleCalculator.GetDebuffMultiplier(Side, true) * BattleCalculator.GetHealMultiplier(Side));
            int curHealth = (int) Math.Round(GetCurStat(UnitStat.HEALTH));
            if (curHealth + healValue > MaxHealth)
            {
                healValue = MaxHealth - curHealth;
            }
            curHealth += healValue;
            SetCurStat(UnitStat.HEALTH, curHealth);

            BattleCalculator.BattleEvents.ApplyHealEffect(source.Id, Id, abilityData, healValue);

            if (healValue > 0)
            {
                BattleCalculator.CheckActivateAbilities(ActivateType.RECEIVE_HEAL, abilityData, source, this, healValue);
            }
            return healValue;
        }

        /// <summary>
        /// Repositioning is needed when the target is out of attack range or the current spot fails
        /// the calculator's zone check.
        /// </summary>
        private bool NeedUpdateAttackPos()
        {
            return AttackTarget != null
                   && (
                       !CanReachObject(AttackTarget.TargetObject, AttackRange)
                       || !this.BattleCalculator.CanStayInZone(Id, CurPos, Radius, 1.25)
                   );
        }

        /// <summary>
        /// Asks the calculator for a spot from which the target is in range, remembers it and walks
        /// there.
        /// </summary>
        private void UpdateAttackPos()
        {
            if (!CanMove)
            {
                return;
            }

            if (AttackTarget == null || AttackTarget.TargetObject == null)
            {
                return;
            }

            _attackTargetPos = BattleCalculator.GetAttackPos(Id, Radius, AttackRange, CurPos, AttackTarget.TargetObject.CurPos,
                AttackTarget.TargetObject.Radius);
            MoveTo(_attackTargetPos.Value);
        }

        /// <summary>
        /// Honours a pending drop first. While moving toward a live, non-teleporting target, it
        /// switches to a closer candidate unless targeting is RANDOM. It then searches afresh
        /// whenever the target is missing, dead or teleporting. Both searches use the default
        /// attack's targeting.
        /// </summary>
        private void TryUpdateAttackTarget()
        {
            if (_dropAttackTarget)
            {
                _dropAttackTarget = false;
                AttackTarget = null;
                _attackTargetPos = null;
            }

            if (AttackTarget != null && AttackTarget.TargetObject.IsAlive() &&
                AttackTarget.TargetObject.IsTeleport() != true)
            {
                // Only the first target settings entry is consulted.
                var targetSettings = _attackAbility.Ability.TargetSettingsList[0];

                if (IsMoving() && targetSettings.Type != TargetType.RANDOM)
                {
                    var bestTarget = BattleTargetingHelper.FindTarget(
                        this.BattleCalculator,
                        this,
                        null,
                        _attackAbility.Ability,
                        _attackAbility.AbilityEntry
                    );

                    if (bestTarget != null && bestTarget != AttackTarget)
                    {
                        var distToAT = (AttackTarget.TargetObject.CurPos - CurPos).magnitude;
                        var distToBestEnemy = (bestTarget.TargetObject.CurPos - CurPos).magnitude;
                        // Switches only to a strictly closer candidate. For example, with the
                        // current target at 5 and the candidate at 3, the unit switches.
                        if (distToBestEnemy < distToAT)
                        {
                            SetNewAttackTarget(bestTarget);
                            if (AttackTarget != null)
                                return;
                        }
                    }
                }
            }

            // Also reached when the switch above left no target. FindTarget may return null, in
            // which case the unit has no target.
            if (AttackTarget == null ||
                AttackTarget.TargetObject.IsAlive() == false
                || AttackTarget.TargetObject.IsTeleport() == true)
            {
                var bestTarget = BattleTargetingHelper.FindTarget(
                    this.BattleCalculator,
                    this,
                    null,
                    _attackAbility.Ability,
                    _attackAbility.AbilityEntry
                );
                SetNewAttackTarget(bestTarget);
            }
        }

        /// <summary>
        /// Falls back to the default attack when the base logic picked nothing and the attack is
        /// off cooldown, aiming it at the current AttackTarget.
        /// </summary>
        protected override void InitAbility()
        {
            base.InitAbility();

            if (_curAbility == null && !IsAbilityOnCooldown(_attackAbility.ObjectAbilityId))
            {
                _curAbility = _attackAbility;
                AbilityTarget = AttackTarget;
            }
        }

        protected override bool ApplyAbilityEffectOnTarget(BattleObject targetObject, BattleAbilityData abilityData, BattleAbilityData dependedAbilityData, int dependedValue, List<int> targets, bool isMainTarget, AbilityCastContext context)
        {
            bool result = base.ApplyAbilityEffectOnTarget(targetObject, abilityData, dependedAbilityData, dependedValue, targets, isMainTarget, context);

            if (result)
            {
                // Each successful application also gives the resurrector logic a chance to act.
                TryApplyResurrector(abilityData, targetObject);
            }

            return result;
        }

        /// <summary>
        /// Compares a normalized random roll with a dodge chance equal to 1 minus the attacker's
        /// anti dodge divided by the target's hidden dodge plus a derived term. For example, with
        /// target anti dodge 0.4, anti crit 1 and dodge 1, the term is 0.4 × 0.5 = 0.2. Adding
        /// hidden dodge 0.3 gives 0.5, and attacker anti 0.25 then gives a chance of 0.5.
        /// </summary>
        protected override bool CheckAttackDodged(BattleUnit targetUnit)
        {
            var attackDodgeRandom = BattleCalculator.SyncedRandom.RangeNormalized();

            var hiddenDodgeStat = targetUnit.GetAntiStat(UnitStat.DODGE)
                            * (1.0 - targetUnit.GetAntiStat(UnitStat.CRITICAL_CHANCE) /
                                (targetUnit.GetAntiStat(UnitStat.CRITICAL_CHANCE) + targetUnit.GetCurStat(UnitStat.DODGE)));

            var antiDodge = GetAntiStat(UnitStat.DODGE);

            double curDodgeChance = 1.0 - antiDodge / ((targetUnit.GetHiddenStat(UnitStat.DODGE) + hiddenDodgeStat));
            // A chance of zero or below never dodges.
            return curDodgeChance > 0 ? attackDodgeRandom <= curDodgeChance : false;
        }

        /// <summary>
        /// The order of draws from SyncedRandom fixes which number each step gets: the crit roll
        /// first, then the base damage, then one roll per matching modifier. Reordering these draws
        /// changes the results.
        /// </summary>
        protected override int CalculateDamage(BattleUnit targetUnit, VariableDamage variableDamage, BattleAbilityData abilityData,  IList<BattleEffectAbility> sourceBuffs, out bool crit, out bool charged)
        {
            var critDamageRandom = BattleCalculator.SyncedRandom.RangeNormalized();
            var fullCritStat = GetFullStat(UnitStat.CRITICAL_CHANCE);
            var antiCritStat = targetUnit.GetAntiStat(UnitStat.CRITICAL_CHANCE);
            // For example, full crit 0.5 against target anti crit 0.1 gives a chance of 0.8. The
            // roll is drawn even when the chance is 0 or below, which can never crit.
            double curCritChance = 1.0 - antiCritStat / fullCritStat;
            crit = curCritChance > 0 ? critDamageRandom <= curCritChance : false;

            var curDamage =  BattleCalculator.SyncedRandom.Range(variableDamage.ValueRange.Min, variableDamage.ValueRange.Max);

            int damageModifierBonus = 0;
            foreach (var damageModifier in DamageModifiers)
            {
                if (damageModifier.Type != variableDamage.Type)
                    continue;

                damageModifierBonus += BattleCalculator.SyncedRandom.Range(damageModifier.ValueRange.Min, damageModifier.ValueRange.Max);
            }
            curDamage += damageModifierBonus;

            if (crit)
            {
                var defaultAttackAbility = _attackAbility.Ability.GetExtension(DefaultAttackAbility.Ext);
                var defaultAttackAbilityEntry = _attackAbility.AbilityEntry.GetExtension(DefaultAttackAbilityEntry.Ext);
                var critMul = BattleCalculator.DataProvider.AbilityData.GetDefaultAttackAbilityCriticalMultiplier(defaultAttackAbility, defaultAttackAbilityEntry);
                var buffCritMultiplierBonus = 0.0;
                InvokeForEachEffectAbilityOfType(Types.Type.BUFF, e =>
                {
                    var buffAbilityEntry = e.AbilityData.AbilityEntry.GetExtension(BuffAbilityEntry.Ext);
                    if (buffAbilityEntry.HasCritMultiplierBonus)
                    {
                        buffCritMultiplierBonus += buffAbilityEntry.CritMultiplierBonus;
                    }
                });
                // For example, 100 damage with a multiplier of 1.5 and a buff bonus of 0.25 gives
                // 175.
                curDamage = (int)Math.Round(curDamage * (critMul + buffCritMultiplierBonus));

            }

            curDamage = ApplyBuffDamageBonus(curDamage, targetUnit, sourceBuffs, out charged);

            if (variableDamage.Type == DamageType.MAGICAL)
            {
                // The magic bonus is added after the buffs, so buff multipliers do not scale it.
                curDamage += BattleHelper.GetCalculatedMagicBonus(abilityData.Ability, GetCurStat(UnitStat.MAGIC));
            }

            if (curDamage < 0)
                curDamage = 0;

            return curDamage;
        }

        /// <summary>
        /// Sums bonuses from the attacker's buffs and the target's hunter's marks. The damage is
        /// multiplied by 1 plus the relative bonuses, and the flat parts are added. For example,
        /// 100 with relative 0.2 and absolute 10 gives 130. When a buff has a DamageModifier, its
        /// DamageMultiplier is ignored.
        /// </summary>
        private int ApplyBuffDamageBonus(int curDamage, BattleUnit targetUnit, IEnumerable<BattleEffectAbility> sourceBuffs, out bool charged)
        {
            double damageMultiplierBonus = 1.0;
            double magicBonus = 0.0;
            double absoluteDamageBonus = 0.0;
            double huntersMarkBonus = 0;
            double targetHealthDependedDamageBonus = 0;
            charged = false;

            foreach (var buff in sourceBuffs)
            {
                var buffAbilityEntry = buff.AbilityData.AbilityEntry.GetExtension(BuffAbilityEntry.Ext);
                if (buffAbilityEntry.HasDamageModifier || buffAbilityEntry.HasDamageMultiplier)
                {
                    if (buffAbilityEntry.HasDamageModifier)
                    {
                        if (buffAbilityEntry.DamageModifier.HasRelative)
                        {
                            damageMultiplierBonus += buffAbilityEntry.DamageModifier.Relative;
                        }
                        if (buffAbilityEntry.DamageModifier.HasAbsolute)
                        {
                            absoluteDamageBonus += buffAbilityEntry.DamageModifier.Absolute;
                        }
                    }
                    else if (buffAbilityEntry.HasDamageMultiplier)
                    {
                        damageMultiplierBonus += buffAbilityEntry.DamageMultiplier;
                    }

                    // A caster's magic bonus counts only for buffs that carry a damage modifier or
                    // multiplier.
                    if (buff.AbilityData.Ability.HasMagicBonusModifier)
                    {
                        var unit = buff.Caster as BattleUnit;
                        if (unit != null)
                        {
                            magicBonus += BattleHelper.GetCalculatedMagicBonus(
                                buff.AbilityData.Ability,
                                unit.GetCurStat(UnitStat.MAGIC));
                        }
                    }
                }

                if (buffAbilityEntry.HasTargetHealthDependedDamageBonus)
                {
                    var minModifier = buffAbilityEntry.TargetHealthDependedDamageBonus.Min;
                    var maxModifier = buffAbilityEntry.TargetHealthDependedDamageBonus.Max;
                    // Each end of the range is either absolute or relative to the damage at this
                    // point.
                    double targetHealthDependedDamageBonusMin = minModifier.HasAbsolute ? minModifier.Absolute : minModifier.Relative * curDamage;
                    double targetHealthDependedDamageBonusMax = maxModifier.HasAbsolute ? maxModifier.Absolute : maxModifier.Relative * curDamage;

                    // Interpolates by the target's health fraction. For example, min 10, max 30
                    // and health 50 of 100 give 20. Full health gives the max.
                    double targetHealthNormalized = targetUnit.GetCurStat(UnitStat.HEALTH) / targetUnit.MaxHealth;
                    targetHealthDependedDamageBonus += targetHealthDependedDamageBonusMin + (targetHealthDependedDamageBonusMax - targetHealthDependedDamageBonusMin) * targetHealthNormalized;
                }

                if (buff.AbilityData.Ability.GetExtension(BuffAbility.Ext).ChargeAttack)
                {
                    charged = true;
                }
            }

            targetUnit.InvokeForEachEffectAbilityOfType(Types.Type.BUFF, effectAbility =>
            {
                var buffAbilityEntry = effectAbility.AbilityData.AbilityEntry.GetExtension(BuffAbilityEntry.Ext);
                if (buffAbilityEntry.HasHuntersMark)
                {
                    // The mark gives one value to its own caster and another to every other
                    // attacker.
                    var hunterMarkValue = this != effectAbility.Caster ? buffAbilityEntry.HuntersMark.Others : buffAbilityEntry.HuntersMark.Source;
                    if (hunterMarkValue.HasAbsolute)
                    {
                        huntersMarkBonus += hunterMarkValue.Absolute;
                    }
                    else if (hunterMarkValue.HasRelative)
                    {
                        huntersMarkBonus += curDamage * (double)hunterMarkValue.Relative;
                    }
                }
            });

            // Rounds to 4 decimals, then truncates through the int cast, as in Damage.
            return (int)Math.Round(curDamage * damageMultiplierBonus + absoluteDamageBonus + magicBonus + huntersMarkBonus + targetHealthDependedDamageBonus, 4);
        }

        /// <summary>
        /// Zeroes health and starts dying. With immediate, death also completes now instead of at
        /// the next ProcessEffectAbilities.
        /// </summary>
        public void SuddenDeath(BattleObject source = null, BattleAbilityData abilityData = null, bool immediate = false)
        {
            SetCurStat(UnitStat.HEALTH, 0);
            BeginDeath(source, abilityData);

            if (immediate)
            {
                CompleteDeath();
            }
        }

        /// <summary>
        /// First phase of death. It clears targets, the current ability and the attack position,
        /// stops and aborts abilities, and lets the calculator drop resurrectors. ON_DEATH triggers
        /// fire only when a source is known.
        /// </summary>
        private void BeginDeath(BattleObject source, BattleAbilityData abilityData)
        {
            _isDying = true;
            AttackTarget = null;
            AbilityTarget = null;
            _curAbility = null;
            _attackTargetPos = null;
            StopAllAbilities();
            AbortPendingAbilities();
            BattleCalculator.TryDropResurrectors();
            if (source != null)
                BattleCalculator.CheckActivateAbilities(ActivateType.ON_DEATH, abilityData, source, this, 0);
        }

        /// <summary>
        /// On entering Idle, applies a pending drop and requests a target refresh. On leaving Move,
        /// reports the final position and resets the movement fields. A first entry into Dead
        /// reports UnitDie, and Disabled drops resurrectors.
        /// </summary>
        public override void SetCurState(BattleObjectState state)
        {
            BattleObjectState prevState = _curState;
            base.SetCurState(state);

            if (_curState != prevState)
            {
                if (_curState == BattleObjectState.Idle)
                {
                    if (_dropAttackTarget)
                    {
                        _dropAttackTarget = false;
                        SetNewAttackTarget(null);
                    }
                    BattleCalculator.UpdateTargetsRequired();
                }

                if (prevState == BattleObjectState.Move)
                {
                    BattleCalculator.OnUnitMoveDone(Id, CurPos);
                    _beginMovePos = _targetPos = Vector2d.zero;
                    _endMoveTime = _beginMoveTime = 0;
                    _moveSpeedIsDirty = false;
                }
            }

            // This check sits outside the state-change test, so every BeginMove, including a
            // redirect while already moving, sends MoveBegin.
            if (_curState == BattleObjectState.Move)
            {
                BattleCalculator.BattleEvents.MoveBegin(Id, CurPos, _moveDir, MoveSpeed);
            }
            else if (_curState == BattleObjectState.Dead)
            {
                if (prevState != BattleObjectState.Dead)
                {
                    BattleCalculator.UnitDie(this);
                }
            }
            else if (_curState == BattleObjectState.Disabled)
            {
                BattleCalculator.TryDropResurrectors();
            }
        }

        /// <summary>
        /// Switching to a different target object stops buffs flagged to reset on target change.
        /// The stored attack position is cleared in every case.
        /// </summary>
        private void SetNewAttackTarget(BattleTarget attackTarget)
        {
            var prevTarget = AttackTarget == null ? null : AttackTarget.TargetObject;
            var newTarget = attackTarget == null ? null : attackTarget.TargetObject;
            if (newTarget != prevTarget)
            {
                InvokeForEachEffectAbilityOfType(Types.Type.BUFF, abil =>
                {
                    if (abil.AbilityData.Ability.GetExtension(BuffAbility.Ext).ResetOnTargetChange)
                    {
                        if (abil.BattleAbility != null)
                            StopEffectAbility(abil);
                    }
                });
            }
            AttackTarget = attackTarget;
            _attackTargetPos = null;
        }

        /// <summary>
        /// Only flags the drop. TryUpdateAttackTarget or the next Idle transition performs it.
        /// </summary>
        public void DropAttackTarget()
        {
            _dropAttackTarget = true;
        }

        public BattleAbilityData GetDefaultAttackAbility()
        {
            return _attackAbility;
        }

        /// <summary>
        /// Both this unit's target and every unit targeting it are dropped around the side flip.
        /// </summary>
        public void InverseSide()
        {
            DropAttackTarget();
            DropAttackersTargets();
            _sideWrapper.InverseSide();
        }

        public void RecoverSide()
        {
            _sideWrapper.RecoverSide();
            DropAttackersTargets();
            DropAttackTarget();
        }

        /// <summary>
        /// Checks units from both sides and flags a drop on each one currently targeting this unit.
        /// </summary>
        public void DropAttackersTargets()
        {
            var allEnemies = EnemyUnits();
            allEnemies.AddRange(TeammateUnits());
            foreach (var it in allEnemies)
            {
                if (it.AttackTarget != null && it.AttackTarget.TargetObject == this)
                {
                    it.DropAttackTarget();
                }
            }
        }

        public override bool ShouldInvalidateResurrector()
        {
            // Units that are dying, dead, disabled or teleporting invalidate a resurrector.
            return _isDying || IsDead() || IsDisabled() || IsTeleport();
        }

        /// <summary>
        /// Builds a trigger whose owner flag and team relation depend on the event: the receiver
        /// for receive and death events, the source for cause events, and either one for ability
        /// use depending on type. It then activates matching abilities. Dead units ignore the call,
        /// while dying ones still react.
        /// </summary>
        public void CheckActivateAbilities(ActivateType activateType, BattleAbilityData dependedAbilityData, BattleObject source, BattleObject target, int dependedValue, List<int> dependedAbilityTargets, AbilityCastContext context)
        {
            if (!IsAlive())
            {
                return;
            }

            // Defaults measure from the source. Only the branches below switch the measure to the
            // target.
            bool targerIsOwner = source.Id == Id;
            bool castedByCaster = (source.Id == 0);
            TargetTypeTeam teamType = (source.Side != Side ? TargetTypeTeam.OPPONENTS : TargetTypeTeam.ALLIES);

            Types.Type? dependedAbilityType = dependedAbilityData == null ? (Types.Type?)null : dependedAbilityData.Ability.Type;
            if (activateType == ActivateType.ON_DEATH)
            {
                // When the dead object was this unit's attack target, ON_TARGET_DEATH fires first,
                // with the relation measured from the killer.
                if (AttackTarget != null && AttackTarget.TargetObject == target)
                {
                    targerIsOwner = source.Id == Id;
                    teamType = source.Side != Side ? TargetTypeTeam.OPPONENTS : TargetTypeTeam.ALLIES;
                    ActivateAbilities(new ActivateAbilityTrigger(
                        ActivateType.ON_TARGET_DEATH,
                        null,
                        dependedAbilityType,
                        targerIsOwner,
                        teamType,
                        null,
                        castedByCaster,
                        null,
                        null
                    ), target, dependedAbilityData, dependedValue, dependedAbilityTargets, context);
                }

                targerIsOwner = target.Id == Id;
                teamType = target.Side != Side ? TargetTypeTeam.OPPONENTS : TargetTypeTeam.ALLIES;
            }
            else if (activateType == ActivateType.RECEIVE_DAMAGE ||
                     activateType == ActivateType.RECEIVE_HEAL)
            {
                targerIsOwner = target.Id == Id;
                teamType = target.Side != Side ? TargetTypeTeam.OPPONENTS : TargetTypeTeam.ALLIES;
            }
            else if (activateType == ActivateType.CAUSE_DEFAULT_ATTACK_DAMAGE ||
                     activateType == ActivateType.CAUSE_DAMAGE ||
                     activateType == ActivateType.CAUSE_HEAL)
            {
                targerIsOwner = source.Id == Id;
                teamType = source.Side != Side ? TargetTypeTeam.OPPONENTS : TargetTypeTeam.ALLIES;
            }
            else if (activateType == ActivateType.ON_ABILITY_USE)
            {
                if (dependedAbilityType == Types.Type.REVIVE || dependedAbilityType == Types.Type.DISABLE)
                {
                    targerIsOwner = target.Id == Id;
                    teamType = target.Side != Side ? TargetTypeTeam.OPPONENTS : TargetTypeTeam.ALLIES;
                }
                else if (dependedAbilityType == Types.Type.SUMMON)
                {
                    targerIsOwner = source.Id == Id;
                    teamType = source.Side != Side ? TargetTypeTeam.OPPONENTS : TargetTypeTeam.ALLIES;
                }
            }

            ActivateAbilities(new ActivateAbilityTrigger(
                activateType,
                null,
                dependedAbilityType,
                targerIsOwner,
                teamType,
                null,
                castedByCaster,
                null,
                null
            ), target, dependedAbilityData, dependedValue, dependedAbilityTargets, context);

        }
    }
}
