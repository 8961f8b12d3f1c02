/*
 * A moving unit that walks in a straight line toward the far edge of the current zone, casting
 * only buff abilities on the way, and dies when it arrives. Process drives it once per tick. It
 * updates the time, starts the move on the first tick, runs effects and cooldowns, moves the
 * position, and then casts every ready ability. Death has two phases: BeginDeath marks the unit
 * dying and can fire ON_DEATH triggers, and CompleteDeath later switches it to Dead. SetCurState
 * reports move begin, move done and death events to the calculator.
 */
using System;
using System.Collections.Generic;
using Sh;
using static Sh.ServerInteraction.BattleObject.Types;
using Sh.Settings;

namespace BattleEmulation
{
    public class SnailUnit : BattleObject, IBattleUnit
    {
        public double LifeTime { get; set; }
        public bool CanMove => true;

        /// <summary>
        /// Defaults to 1 and is replaced by the last SPEED stat found in Init.
        /// </summary>
        private double _moveSpeed;
        /// <summary>
        /// Null whenever the unit is not moving; BeginMove sets it and leaving the Move state
        /// clears it.
        /// </summary>
        private Vector2d? _targetPos;
        private Vector2d _beginMovePos;
        private Vector2d _moveDir;
        private double _beginMoveTime;
        private double _endMoveTime;
        /// <summary>
        /// Set by BeginDeath and cleared by CompleteDeath; while set, effect processing stops
        /// early.
        /// </summary>
        private bool _isDying;

        public SnailUnit(BattleCalculator battleCalculator) : base(battleCalculator) { }

        public void Init(int id, int sourceId, int summonerId, Side side, IEnumerable<ObjectAbility> abilities, int wave, IList<UnitStatValue> stats)
        {
            Init(id, sourceId, summonerId, side, abilities, wave);
            // Life time is unbounded, so the unit ends only by dying.
            LifeTime = double.PositiveInfinity;

            _moveSpeed = 1;
            foreach (var stat in stats)
            {
                if (stat.Type == UnitStat.SPEED)
                    _moveSpeed = stat.Value;
            }
        }

        protected override BattleEffectAbility AddEffectAbility(
            BattleObject source,
            BattleAbilityData abilityData,
            BattleAbilityData dependedAbilityData,
            int dependedValue,
            List<int> targets,
            AbilityCastContext context)
        {
            // Buff duration is absolute: the current battle time plus the buff's length.
            var duration = BattleTime;
            switch (abilityData.Ability.Type)
            {
                case Ability.Types.Type.BUFF:
                    var buffAbility = abilityData.Ability.GetExtension(BuffAbility.Ext);
                    duration += buffAbility.BuffDuration;
                    break;
                // Every ability type other than BUFF is ignored and nothing is added.
                default:
                    return null;
            }

            var effectAbility = new BattleEffectAbility(source, abilityData, dependedAbilityData, dependedValue, targets, duration, context);
            if (ProcessEffectAbility(effectAbility))
            {
                // The effect is queued and only joins the active list at the next
                // ProcessEffectAbilities.
                _effectAbilitiesToAdd.Add(effectAbility);
                effectAbility.BattleAbility.Start();

                return effectAbility;
            }

            return null;
        }

        protected override BattleAbility CreateBattleAbility(Ability.Types.Type battleAbilityType)
        {
            switch (battleAbilityType)
            {
                case Ability.Types.Type.BUFF:
                    return new BattleAbilityBuff();
                default:
                    // Reaching this branch is an error because only buffs are supported.
                    throw new Exception("Snail cannot process anythig except buff " + battleAbilityType);
            }
        }

        protected override void ProcessEffectAbilities()
        {
            // Effects queued since the last tick are merged in first, so they are processed this
            // tick.
            foreach (var effectAbility in _effectAbilitiesToAdd)
            {
                _effectAbilities.Add(effectAbility);
            }

            _effectAbilitiesToAdd.Clear();

            for (int i = 0; i < _effectAbilities.Count; i++)
            {
                ProcessEffectAbility(_effectAbilities[i]);
                // Once a death has begun, the rest of the effects are skipped this tick.
                if (_isDying)
                    break;
            }

            StopCompletedAbilities();

            // This completes a death begun earlier, such as the non-immediate SuddenDeath on
            // arrival, which is finalised during the next tick.
            CompleteDeath();
        }

        private void CompleteDeath()
        {
            // The guard makes repeat calls harmless once the unit is dead or not dying.
            if (!_isDying || _curState == BattleObjectState.Dead) return;

            _isDying = false;

            StopAllAbilities();
            AbortPendingAbilities();
            SetCurState(BattleObjectState.Dead);
        }

        private void MoveTo(Vector2d targetPos)
        {
            // The target is rounded to 4 decimals so tiny differences do not count as a new
            // destination.
            targetPos = new Vector2d(Math.Round(targetPos.x, 4),
                Math.Round(targetPos.y, 4));

            if (_targetPos != null && targetPos == _targetPos.Value && _curState == BattleObjectState.Move)
                return;

            if (_targetPos != null)
            {
                var diff = _targetPos.Value - targetPos;
                // A new target within 0.1 of the current one is ignored, whether or not the unit
                // is moving.
                if (diff.magnitude <= 0.1)
                    return;
            }

            if (_curState == BattleObjectState.Move)
            {
                // _targetPos is set whenever the state is Move, so reading Value here is fine.
                var curMoveDir = (_targetPos.Value - CurPos).normalized;
                var newMoveDir = (targetPos - CurPos).normalized;

                var diffAngle = Vector2d.Angle(curMoveDir, newMoveDir);
                // A heading change of 1 or less does not restart the move.
                if (diffAngle <= 1)
                    return;
            }

            BeginMove(targetPos);
        }

        private void BeginMove(Vector3d targetPos)
        {
            _beginMoveTime = BattleTime;

            _targetPos = (Vector2d) targetPos;
            _beginMovePos = CurPos;
            _moveDir = (_targetPos.Value - CurPos).normalized;
            // Direction components no larger than float.Epsilon become 0 and the rest are rounded
            // to 4 decimals. This rounded direction is what the MoveBegin event reports.
            _moveDir = new Vector2d(
                Math.Abs(_moveDir.x) > float.Epsilon ? Math.Round(_moveDir.x, 4) : 0,
                Math.Abs(_moveDir.y) > float.Epsilon ? Math.Round(_moveDir.y, 4) : 0);

            var distanceToTravel = (_targetPos.Value - CurPos).magnitude;
            // Example: distance 18 at speed 2 gives a move time of 9, so the move ends 9 time
            // units after it began. A speed of 0 makes the end time infinite.
            var moveTime = distanceToTravel / _moveSpeed;
            _endMoveTime = _beginMoveTime + moveTime;

            // The state is set last so the MoveBegin event sees the new direction and speed.
            SetCurState(BattleObjectState.Move);
        }

        protected override bool ApplyAbilityEffectOnTarget(BattleObject targetObject, BattleAbilityData abilityData, BattleAbilityData dependedAbilityData, int dependedValue, List<int> targets, bool isMainTarget, AbilityCastContext context)
        {
            var result = base.ApplyAbilityEffectOnTarget(targetObject, abilityData, dependedAbilityData, dependedValue, targets, isMainTarget, context);
            if (result)
            {
                // A resurrector is tried only for effects that the base class applied
                // successfully.
                TryApplyResurrector(abilityData, targetObject);
            }

            return result;
        }

        public void SuddenDeath(bool immediate = false)
        {
            // A non-immediate death fires ON_DEATH triggers and is finalised on a later tick. An
            // immediate death skips the triggers and becomes Dead right away.
            BeginDeath(immediate);
            if (immediate)
            {
                CompleteDeath();
            }
        }

        private void BeginDeath(bool immediate)
        {
            _isDying = true;
            // Clearing the current ability and target stops the cast loop in Process.
            _curAbility = null;
            AbilityTarget = null;

            StopAllAbilities();
            AbortPendingAbilities();

            if (!immediate)
            {
                var trigger = new ActivateAbilityTrigger(
                    ActivateType.ON_DEATH, null, null, null,
                    TargetTypeTeam.TEAMMATES, null, null, null, null);
                ActivateAbilities(trigger, this, null, 0, null, AbilityCastContext.Default);
            }
        }

        public override void SetCurState(BattleObjectState state)
        {
            var prevState = _curState;

            base.SetCurState(state);

            // Leaving Move reports the final position and resets all move fields. Because the
            // state must actually change, a restart from Move to Move keeps them.
            if (_curState != prevState && prevState == BattleObjectState.Move)
            {
                BattleCalculator.OnUnitMoveDone(Id, CurPos);
                _beginMovePos = Vector2d.zero;
                _targetPos = null;
                _endMoveTime = _beginMoveTime = 0;
            }

            if (_curState == BattleObjectState.Move)
            {
                // This also fires when BeginMove restarts a move that is already under way, so
                // each new heading is announced.
                BattleCalculator.BattleEvents.MoveBegin(Id, CurPos, _moveDir, _moveSpeed, false);
            }
            else if (_curState == BattleObjectState.Dead && prevState != BattleObjectState.Dead)
            {
                // The death event fires only on the transition into Dead, not on repeated sets.
                BattleCalculator.BattleEvents.UnitDie(this);
            }
        }

        /// <summary>
        /// A resurrector is invalidated as soon as the unit is dead.
        /// </summary>
        public override bool ShouldInvalidateResurrector() => IsDead();

        public void Process(double battleTime)
        {
            // The time must be set first, because BattleTime feeds the move progress and cooldowns
            // below.
            SetCurTime(battleTime);

            if (IsDead()) return;

            if (_curState == BattleObjectState.None)
            {
                var locationOffset = BattleCalculator.GetLocationOffset(BattleCalculator.GetZoneNum());
                // The zone-local destination is x 18 for attackers and x 0 for defenders, keeping
                // the current y. The zone's location offset then shifts it.
                var targetPos = Side == Side.ATTACKER
                    ? new Vector2d(18, CurPos.y)
                    : new Vector2d(0, CurPos.y);
                targetPos += locationOffset;

                MoveTo(targetPos);
            }

            ProcessEffectAbilities();
            ProcessAbilityCooldowns();

            if (_curState == BattleObjectState.Move)
            {
                // Within 0.01 of the end time, the unit snaps to the target and begins dying. The
                // return skips interpolation and casting for this tick.
                if (_endMoveTime - BattleTime <= 0.01)
                {
                    CurPos = _targetPos.Value;
                    SuddenDeath(false);
                    return;
                }

                // Example: a move from time 0 to time 9, checked at time 3, gives progress 1/3, so
                // the unit is one third of the way along.
                var progress = (BattleTime - _beginMoveTime) / (_endMoveTime - _beginMoveTime);
                CurPos = Vector2d.Lerp(_beginMovePos, _targetPos.Value, progress);

                // Casting repeats until InitAbility leaves no current ability, so several
                // abilities can fire in one tick.
                do
                {
                    InitAbility();

                    if (_curAbility != null)
                    {
                        if (_curAbility.Ability.HasCooldown)
                        {
                            // The cooldown starts at cast time, before the effect is applied.
                            SetAbilityCooldown(_curAbility.ObjectAbilityId, BattleTime, _curAbility.Ability.Cooldown);
                        }

                        ApplyAbilityEffect(AbilityTarget, _curAbility, null, null, 0, null, AbilityCastContext.Default);
                    }
                } while (_curAbility != null);
            }
        }

        protected override double GetAbilityCooldownMultiplier(int abilityId)
        {
            // Cooldowns are never scaled for this unit.
            return 1;
        }
    }
}
