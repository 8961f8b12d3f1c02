/*
 * Moves a battle unit to a free spot beside a chosen target, and can bring it back to where it
 * started after a wait. BattleAbilityTeleport picks one of two strategies in Init and forwards
 * Process, Stop and Abort to it. Both strategies share the target search, the begin and landing
 * steps and the delay check from their base class. Each one runs a small state machine that moves
 * to its next phase once the effect's EndTime is reached, and pushes EndTime forward for that
 * phase. Init must run before Process, because the strategy is created there.
 */
using System;
using Sh.Settings;

namespace BattleEmulation
{
    public class BattleAbilityTeleport : BattleUnitAbility
    {
        #region Variables

        private TeleportProcessorStrategy _teleportProcessor;

        #endregion

        #region BaseClass

        public override void Init(BattleObject battleObject, BattleCalculator battleCalculator,
            BattleEffectAbility battleEffectAbility)
        {
            base.Init(battleObject, battleCalculator, battleEffectAbility);

            var abilityEntry = _battleEffectAbility.AbilityData.AbilityEntry;
            var teleportAbilityEntry = abilityEntry.GetExtension<TeleportAbilityEntry>(TeleportAbilityEntry.Ext);
            // A ReturnDuration on the entry selects the round-trip strategy. Without one, the unit
            // is teleported once and stays there.
            if (teleportAbilityEntry.HasReturnDuration)
            {
                _teleportProcessor = new ReturningTeleportProcessorStrategy(this);
            }
            else
            {
                _teleportProcessor = new RegularTeleportProcessorStrategy(this);
            }
        }

        public override bool Process()
        {
            return _teleportProcessor.Process();
        }

        /// <summary>
        /// The Stopped check keeps a second Stop, or an Abort after Stop, from landing the unit and
        /// applying the effect twice. The unit is placed before Apply and before the end time is
        /// cut to now.
        /// </summary>
        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
            {
                return;
            }

            _teleportProcessor.Stop();
            _battleEffectAbility.Apply();
            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }

        /// <summary>
        /// Unlike Stop, this leaves the unit where it currently stands instead of landing it near
        /// the target or its start point.
        /// </summary>
        public override void Abort()
        {
            if (_battleEffectAbility.Stopped)
            {
                return;
            }

            _teleportProcessor.Abort();
            _battleEffectAbility.Apply();
            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Abort();
        }

        #endregion

        /// <summary>
        /// Holds the steps both strategies share. The captured duration and target position are
        /// read by the subclasses when they schedule and finish each phase.
        /// </summary>
        private abstract class TeleportProcessorStrategy
        {
            #region Variables

            protected readonly BattleAbilityTeleport _teleport;
            protected readonly TeleportAbility _teleportAbility;
            protected readonly double _teleportDuration;
            /// <summary>
            /// Written by TryStartTeleport through the out parameter of TryGetFreePosAround and
            /// later used as the landing point. It keeps its value between phases.
            /// </summary>
            protected Vector2d _targetTeleportPos;

            #endregion

            #region ClassMethods

            protected TeleportProcessorStrategy(BattleAbilityTeleport teleport)
            {
                _teleport = teleport;
                _teleportAbility = _teleport._battleEffectAbility.AbilityData.Ability.GetExtension<TeleportAbility>(TeleportAbility.Ext);
                _teleportDuration = _teleportAbility.TeleportDuration;
            }

            /// <summary>
            /// Tries the ability's target settings in list order and uses the first one that yields
            /// a target. It returns false without changing the unit's state when no setting yields
            /// a target or no free spot is found. On success the teleport begins and ON_ABILITY_USE
            /// activations are checked.
            /// </summary>
            protected bool TryStartTeleport()
            {
                BattleTarget target = null;
                var ability = _teleport._battleEffectAbility.AbilityData.Ability;
                var abilityEntry = _teleport._battleEffectAbility.AbilityData.AbilityEntry;
                var teleportAbility = ability.GetExtension<TeleportAbility>(TeleportAbility.Ext);
                foreach (var targetSettings in teleportAbility.TargetSettingsList)
                {
                    target = BattleTargetingHelper.FindTargetByTargetSettings(_teleport._battleCalculator, targetSettings, _teleport._unit, null,
                        ability.Distance, ability, abilityEntry, false);
                    if (target != null)
                        break;
                }

                if (target == null)
                    return false;

                if (target.TargetObject != null)
                {
                    // The angle is 0 when the unit is at or left of the target's x and 180
                    // otherwise. For example, a unit at x 2 and a target at x 5 give 0.
                    var angle = _teleport._unit.CurPos.x <= target.TargetObject.CurPos.x ? 0 : 180;
                    if (!_teleport._battleCalculator.TryGetFreePosAround(_teleport._unit.Id, target.TargetObject.CurPos,
                                                                        _teleport._unit.Radius, teleportAbility.TargetArea, angle, out _targetTeleportPos))
                    {
                        return false;
                    }
                }
                else
                {
                    // A target that has only a position and no object always uses angle 0.
                    if (!_teleport._battleCalculator.TryGetFreePosAround(_teleport._unit.Id, target.TargetPos,
                                                                        _teleport._unit.Radius, teleportAbility.TargetArea, 0, out _targetTeleportPos))
                    {
                        return false;
                    }
                }

                TeleportBegin();
                _teleport._battleCalculator.CheckActivateAbilities(ActivateType.ON_ABILITY_USE, _teleport._battleEffectAbility.AbilityData,
                                                                   _teleport._battleEffectAbility.Caster, _teleport._unit, _teleport._battleEffectAbility.ResultValue,
                                                                   _teleport._battleEffectAbility.Targets, AbilityCastContext.Default);
                return true;
            }

            /// <summary>
            /// Applies the ability result to the unit, marks it Teleport and reports a move begin
            /// with zero velocity. The unit's position changes only later, in TeleportDone.
            /// </summary>
            protected void TeleportBegin()
            {
                _teleport._battleCalculator.ApplyAbilityResult(_teleport._battleEffectAbility.Caster.Id, _teleport._unit.Id, _teleport._battleEffectAbility.AbilityData);
                _teleport._unit.SetCurState(BattleObjectState.Teleport);
                _teleport._battleCalculator.BattleEvents.MoveBegin(_teleport._unit.Id, _teleport._unit.CurPos, Vector2d.zero, 0, true);
            }

            /// <summary>
            /// Searches for the final spot around pos within a fixed area of 18. The out value
            /// replaces pos whether or not the search reports success.
            /// </summary>
            protected void TeleportDoneNear(Vector2d pos)
            {
                _teleport._battleCalculator.TryGetFreePosAround(_teleport._unit.Id, pos,
                    _teleport._unit.Radius, 18d, 0, out pos);
                TeleportDone(pos);
            }

            private void TeleportDone(Vector2d pos)
            {
                _teleport._unit.SetPos(pos);
                // Any active DISABLE effect leaves the unit Disabled rather than Idle once it
                // lands. OnUnitMoveDone is reported after the state is set.
                if (_teleport._unit.GetEffectAbilitiesByType(Ability.Types.Type.DISABLE).Count > 0)
                {
                    _teleport._unit.SetCurState(BattleObjectState.Disabled);
                }
                else
                {
                    _teleport._unit.SetCurState(BattleObjectState.Idle);
                }

                _teleport._battleCalculator.OnUnitMoveDone(_teleport._unit.Id, _teleport._unit.CurPos, true);
            }

            public virtual void Stop()
            {
                TeleportDoneNear(_targetTeleportPos);
            }

            /// <summary>
            /// Lands the unit at its current position, so an aborted teleport ends the Teleport
            /// state without moving it.
            /// </summary>
            public virtual void Abort()
            {
                TeleportDone(_teleport._unit.CurPos);
            }

            #endregion

            #region Delay

            /// <summary>
            /// Returns true when the unit asks for a delay. The value ShouldDelayTeleport wrote
            /// into delay is passed unchanged to ChangeEndTime, and the caller then waits for that
            /// EndTime.
            /// </summary>
            protected bool TryDelayTeleport()
            {
                var delay = 0d;
                if (!_teleport._unit.ShouldDelayTeleport(ref delay))
                {
                    return false;
                }

                _teleport._battleEffectAbility.ChangeEndTime(delay);
                return true;
            }

            #endregion

            public abstract bool Process();
        }

        /// <summary>
        /// Handles a one-way teleport. In None it either delays or teleports at once; after a
        /// delay, DelayedTeleport waits for EndTime and then teleports.
        /// </summary>
        private class RegularTeleportProcessorStrategy : TeleportProcessorStrategy
        {
            #region Enums
            private enum RegularTeleportState
            {
                None,
                DelayedTeleport
            }
            #endregion
            #region Variables

            private RegularTeleportState _teleportState = RegularTeleportState.None;

            #endregion

            #region ClassMethods
            public RegularTeleportProcessorStrategy(BattleAbilityTeleport teleport)
                : base(teleport) { }

            public override bool Process()
            {
                switch (_teleportState)
                {
                    case RegularTeleportState.None:
                        // When the teleport is delayed, Process returns true through the break at
                        // the end, which keeps the ability running until EndTime.
                        if (TryDelayTeleport())
                        {
                            _teleportState = RegularTeleportState.DelayedTeleport;
                        }
                        else
                        {
                            // The immediate path applies the effect and returns the start result
                            // without setting EndTime to the teleport duration.
                            var ret = TryStartTeleport();
                            _teleport._battleEffectAbility.Apply();
                            return ret;
                        }

                        break;
                    case RegularTeleportState.DelayedTeleport:
                        // Times within 0.01 of EndTime count as reached. For example, EndTime 5.0
                        // and BattleTime 4.995 leave 0.005, so the teleport starts.
                        if (_teleport._battleEffectAbility.EndTime - _teleport._battleCalculator.BattleTime > 0.01)
                        {
                            break;
                        }

                        var successTp = TryStartTeleport();
                        if (successTp)
                        {
                            // Only a successful start gets a new EndTime of now plus the teleport
                            // duration. The effect is applied either way.
                            _teleport._battleEffectAbility.ChangeEndTime(_teleport._battleCalculator.BattleTime + _teleportDuration);
                        }

                        _teleport._battleEffectAbility.Apply();
                        return successTp;
                }

                return true;
            }
            #endregion
        }

        /// <summary>
        /// Handles a round trip: an initial teleport that may be delayed, landing near the target,
        /// a wait of ReturnDuration, then a return teleport that may also be delayed. Stop finishes
        /// the return at the start position.
        /// </summary>
        private class ReturningTeleportProcessorStrategy : TeleportProcessorStrategy
        {
            #region Enums
            private enum ReturnTeleportState
            {
                None,
                DelayedInitialTeleport,
                InitialTeleport,
                WaitReturn,
                DelayedReturnTeleport,
                ReturnTeleport
            }
            #endregion
            #region Variables
            private readonly double _returnDuration;
            private ReturnTeleportState _returnTeleportState = ReturnTeleportState.None;
            /// <summary>
            /// Position at the moment the initial teleport starts. Stop lands the unit near it.
            /// </summary>
            private Vector2d _beginTeleportPos;
            #endregion

            #region ClassMethods

            public ReturningTeleportProcessorStrategy(BattleAbilityTeleport teleport)
                : base(teleport)
            {
                var abilityData = _teleport._battleEffectAbility.AbilityData;
                _returnDuration = abilityData.AbilityEntry.GetExtension<TeleportAbilityEntry>(TeleportAbilityEntry.Ext).ReturnDuration;
            }

            public override bool Process()
            {
                switch (_returnTeleportState)
                {
                    case ReturnTeleportState.None:
                        if (TryDelayTeleport())
                        {
                            _returnTeleportState = ReturnTeleportState.DelayedInitialTeleport;
                        }
                        else
                        {
                            return StartInitialTeleport();
                        }

                        break;
                    case ReturnTeleportState.DelayedInitialTeleport:
                        if (_teleport._battleEffectAbility.EndTime - _teleport._battleCalculator.BattleTime > 0.01)
                        {
                            break;
                        }

                        var successInitialTp = StartInitialTeleport();
                        if (successInitialTp)
                        {
                            // On success EndTime moves to now plus the teleport duration. On
                            // failure the effect is applied at once and false is returned.
                            _teleport._battleEffectAbility.ChangeEndTime(_teleport._battleCalculator.BattleTime + _teleportDuration);
                        }
                        else
                        {
                            _teleport._battleEffectAbility.Apply();
                        }

                        return successInitialTp;
                    case ReturnTeleportState.InitialTeleport:
                        if (_teleport._battleEffectAbility.EndTime - _teleport._battleCalculator.BattleTime > 0.01)
                        {
                            break;
                        }

                        // Lands near the target and schedules the return. For example, BattleTime
                        // 10 with ReturnDuration 3 sets EndTime to 13.
                        TeleportDoneNear(_targetTeleportPos);
                        _returnTeleportState = ReturnTeleportState.WaitReturn;
                        _teleport._battleEffectAbility.ChangeEndTime(_teleport._battleCalculator.BattleTime + _returnDuration);
                        break;
                    case ReturnTeleportState.WaitReturn:
                        if (_teleport._battleEffectAbility.EndTime - _teleport._battleCalculator.BattleTime > 0.01)
                        {
                            break;
                        }

                        // The return can be delayed too; this is checked at the moment the wait
                        // ends.
                        if (TryDelayTeleport())
                        {
                            _returnTeleportState = ReturnTeleportState.DelayedReturnTeleport;
                        }
                        else
                        {
                            StartReturnTeleport();
                        }

                        break;
                    case ReturnTeleportState.DelayedReturnTeleport:
                        if (_teleport._battleEffectAbility.EndTime - _teleport._battleCalculator.BattleTime > 0.01)
                        {
                            break;
                        }

                        StartReturnTeleport();
                        break;
                    // In ReturnTeleport the effect is applied on every call. Landing back at the
                    // start is left to Stop.
                    case ReturnTeleportState.ReturnTeleport:
                        _teleport._battleEffectAbility.Apply();
                        break;
                }

                return true;
            }

            /// <summary>
            /// Records the start point and switches to InitialTeleport before trying. The state is
            /// therefore InitialTeleport even when TryStartTeleport fails and false is returned.
            /// </summary>
            private bool StartInitialTeleport()
            {
                _beginTeleportPos = _teleport._unit.CurPos;
                _returnTeleportState = ReturnTeleportState.InitialTeleport;
                return TryStartTeleport();
            }

            /// <summary>
            /// Sets EndTime to now plus the teleport duration and begins the move. There is no new
            /// target search and no ON_ABILITY_USE check for the return.
            /// </summary>
            private void StartReturnTeleport()
            {
                _returnTeleportState = ReturnTeleportState.ReturnTeleport;
                _teleport._battleEffectAbility.ChangeEndTime(_teleport._battleCalculator.BattleTime + _teleportDuration);
                TeleportBegin();
            }

            /// <summary>
            /// Overrides the base landing so Stop brings the unit back near its start position.
            /// Abort still uses the base and leaves the unit in place.
            /// </summary>
            public override void Stop()
            {
                TeleportDoneNear(_beginTeleportPos);
            }

            #endregion
        }
    }
}
