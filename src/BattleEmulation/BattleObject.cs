/*
 * Runs the per-tick combat logic of a battle object: ability cooldowns, timed effect abilities
 * placed on it, choosing and casting its own abilities, and spreading an ability's result to
 * targets, summons and sub-abilities. ProcessFight is the tick entry point; it expires cooldowns,
 * merges and processes effects, then moves the state machine from Idle to AbilityUse and back.
 * ApplyAbilityEffect collects targets and hands each one to ApplyAbilityEffectOnTarget, which
 * usually calls AddEffectAbility on the target; CheckSubAbilities can then call ApplyAbilityEffect
 * again for chained abilities. Effects added during a tick wait in a pending list and join the
 * active list at the start of the next ProcessEffectAbilities, so neither list changes while it is
 * being iterated. Random rolls go through BattleCalculator.SyncedRandom in a fixed order, so
 * reordering rolls or loops changes battle outcomes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Battle.BattleEmulation;
using Sh.ServerInteraction;
using Sh.Settings;
using Tag = Sh.Settings.Ability.Types.Tag;
using BattleObjectSide = Sh.ServerInteraction.BattleObject.Types.Side;
using ObjectAbility = Sh.ServerInteraction.BattleObject.Types.ObjectAbility;
using AbilityDropSettings = Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings;

namespace BattleEmulation
{
    /// <summary>
    /// Base for objects that take part in a battle. Init must run before the first tick, because it
    /// creates the side wrapper and the ability list that most members read.
    /// </summary>
    public abstract class BattleObject : IResurrector
    {
        public int Id { get; protected set; }
        public int SourceDataId { get; protected set; }
        public int SummonerId { get; protected set; }
        public int Wave { get; protected set; }

        /// <summary>
        /// Current side, which the wrapper may have inverted; DefaultSide keeps the side given to
        /// Init.
        /// </summary>
        public BattleObjectSide Side { get { return _sideWrapper.GetSide(); } }
        public BattleObjectSide DefaultSide { get { return _sideWrapper.GetDefaultSide(); } }

        public Vector2d CurPos
        {
            get { return _curPos; }
            // Each coordinate is rounded to 4 decimals, and any magnitude not above float.Epsilon
            // becomes exactly 0. For example, x = 1.23456789 is stored as 1.2346 and x = 1e-9 as
            // 0.
            protected set { _curPos = new Vector2d(Math.Abs(value.x) > float.Epsilon ? Math.Round(value.x, 4) : 0, Math.Abs(value.y) > float.Epsilon ? Math.Round(value.y, 4) : 0); }
        }

        public double Radius { get; protected set; }

        public BattleTarget AbilityTarget { get; protected set; }

        public IList<BattleAbilityData> AbilitiesData { get; protected set; }
        public IList<AbilityDropSettings> AbilitiesDropSettings { get; protected set; }

        /// <summary>
        /// Backing field for CurPos; writing it directly skips the rounding in the setter.
        /// </summary>
        protected Vector2d _curPos;

        /// <summary>
        /// State machine value. ProcessFight moves it between Idle and AbilityUse, and IsAlive,
        /// IsDead, IsTeleport and the other checks read it.
        /// </summary>
        protected BattleObjectState _curState;

        /// <summary>
        /// Time of the previous ProcessFight call. It starts at 0, so the first tick's delay equals
        /// the whole time passed in.
        /// </summary>
        protected double _lastFightProcessTime;

        /// <summary>
        /// Initial wait before the first ability, set in the constructor. ProcessFight takes the
        /// elapsed time off it while Idle until it drops to float.Epsilon or below.
        /// </summary>
        protected double _abilityRandomDelay;

        /// <summary>
        /// Battle time at which the current ability's effect is applied. TryCompleteCurAbility sets
        /// it to positive infinity so the effect is not applied twice.
        /// </summary>
        protected double _effectAbilityTime;
        /// <summary>
        /// Battle time at which the current cast ends and the object goes back to Idle; it also
        /// gates the next UseAbility.
        /// </summary>
        protected double _nextAbilityTime;

        /// <summary>
        /// Cooldowns keyed by ObjectAbilityId. x is the start time and y is the duration, with the
        /// multiplier already applied. A key that is present means the ability is on cooldown.
        /// </summary>
        private readonly Dictionary<int, Vector2d> _abilityCooldowns = new Dictionary<int, Vector2d>();
        /// <summary>
        /// Reused buffer for expired keys, because the dictionary cannot be changed while it is
        /// enumerated.
        /// </summary>
        private readonly List<int> _abilityCooldownsToRemove = new List<int>();

        /// <summary>
        /// Ability picked by InitAbility for the cast in progress, or null when none is picked.
        /// </summary>
        protected BattleAbilityData _curAbility;

        /// <summary>
        /// Active effects, processed each tick and removed once they have stopped or their end time
        /// is reached.
        /// </summary>
        protected readonly List<BattleEffectAbility> _effectAbilities = new List<BattleEffectAbility>();
        /// <summary>
        /// Effects added during a tick. They join _effectAbilities at the next
        /// ProcessEffectAbilities, so a list being iterated is not changed.
        /// </summary>
        protected readonly List<BattleEffectAbility> _effectAbilitiesToAdd = new List<BattleEffectAbility>();
        /// <summary>
        /// Reused buffer for the two-pass removal in StopCompletedAbilities.
        /// </summary>
        private readonly List<BattleEffectAbility> _tmpEffectAbilitiesToRemove = new List<BattleEffectAbility>();

        public double BattleTime { get; private set; }

        protected BattleObjectSideWrapper _sideWrapper;

        protected BattleCalculator BattleCalculator { get; private set; }

        /// <summary>
        /// Only the random start delay is set here. All identity, side and ability data comes from
        /// Init.
        /// </summary>
        protected BattleObject(BattleCalculator battleCalculator)
        {
            BattleCalculator = battleCalculator;
            // The draw is scaled by 0.2 to give the delay before this object first uses an
            // ability.
            _abilityRandomDelay = BattleCalculator.SyncedRandom.RangeNormalized() * 0.2;
        }

        /// <summary>
        /// The side wrapper must be created before the ability loop, because AddAbilityData sets
        /// start cooldowns whose multiplier reads Side.
        /// </summary>
        public void Init(int id, int sourceId, int summonerId, BattleObjectSide side, IEnumerable<ObjectAbility> abilities, int wave)
        {
            Id = id;
            SourceDataId = sourceId;
            SummonerId = summonerId;
            Wave = wave;

            _sideWrapper = new BattleObjectSideWrapper(side);
            // A new list replaces any earlier one, so calling Init again drops the previous
            // abilities, although their cooldown entries stay.
            AbilitiesData = new List<BattleAbilityData>();
            foreach (var ability in abilities)
            {
                AddAbilityData(ability);
            }
        }

        /// <summary>
        /// Pending effects are merged first, so effects added on the previous tick are processed in
        /// this one. Completed ones are then stopped and removed. The return value of
        /// ProcessEffectAbility is not used here; for effects already applied it is true.
        /// </summary>
        protected virtual void ProcessEffectAbilities()
        {
            foreach (var battleEffectAbility in _effectAbilitiesToAdd)
            {
                _effectAbilities.Add(battleEffectAbility);
            }
            _effectAbilitiesToAdd.Clear();
            
            // An index loop is used, and this tick does not add to _effectAbilities, because new
            // effects go to the pending list.
            for (var i = 0; i < _effectAbilities.Count; i++)
            {
                ProcessEffectAbility(_effectAbilities[i]);
            }

            StopCompletedAbilities();
        }

        /// <summary>
        /// An effect is removed when it is flagged Stopped or when its end time is no more than
        /// 0.01 past the current time. For example, EndTime 5.005 at BattleTime 5.0 gives 0.005,
        /// which is not above 0.01, so it is removed. Matches are collected first and removed
        /// afterwards, so removing does not shift indices during the scan.
        /// </summary>
        protected void StopCompletedAbilities()
        {
            _tmpEffectAbilitiesToRemove.Clear();
            for (var i = 0; i < _effectAbilities.Count; i++)
            {
                var battleEffectAbility = _effectAbilities[i];
                if (!battleEffectAbility.Stopped && battleEffectAbility.EndTime - BattleTime > 0.01)
                    continue;
                StopEffectAbility(battleEffectAbility);
                _tmpEffectAbilitiesToRemove.Add(battleEffectAbility);
            }
            for (var i = 0; i < _tmpEffectAbilitiesToRemove.Count; i++)
            {
                _effectAbilities.Remove(_tmpEffectAbilitiesToRemove[i]);
            }
            _tmpEffectAbilitiesToRemove.Clear();
        }

        /// <summary>
        /// Only active effects are stopped and cleared. Pending ones are left alone;
        /// AbortPendingAbilities handles those.
        /// </summary>
        public void StopAllAbilities()
        {
            foreach (var battleAbility in _effectAbilities)
            {
                battleAbility.BattleAbility.Stop();
            }

            _effectAbilities.Clear();
        }

        /// <summary>
        /// Pending effects are aborted rather than stopped and then dropped, so they never join the
        /// active list.
        /// </summary>
        public void AbortPendingAbilities()
        {
            foreach (var battleAbility in _effectAbilitiesToAdd)
            {
                battleAbility.BattleAbility.Abort();
            }

            _effectAbilitiesToAdd.Clear();
        }

        /// <summary>
        /// Stops the active effects flagged for zone changes but leaves them in the list, so
        /// StopCompletedAbilities removes them on the next step. Flagged pending effects are
        /// aborted and dropped from the queue; the others stay pending.
        /// </summary>
        public void StopAbilitiesOnZoneChange()
        {
            foreach (var effectAbility in _effectAbilities)
            {
                if(effectAbility.BattleAbility.ShouldStopOnZoneChange())
                    StopEffectAbility(effectAbility);
            }
            // The loop runs backwards so that RemoveAt does not shift entries that have not been
            // visited yet.
            for (var i = _effectAbilitiesToAdd.Count - 1; i >= 0; i--)
            {
                if (_effectAbilitiesToAdd[i].BattleAbility.ShouldStopOnZoneChange())
                {
                    _effectAbilitiesToAdd[i].BattleAbility.Abort();

                    _effectAbilitiesToAdd.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Wraps a server ability record in BattleAbilityData, with a fresh instance id from the
        /// calculator and its settings looked up by entry. A missing use limit means int.MaxValue.
        /// </summary>
        private void AddAbilityData(ObjectAbility ability)
        {
            // A parent id is kept only when the record has one; GetSubAbilityData uses it to find
            // sub-abilities of a given parent.
            var parentId = ability.HasParentAbilityId ? (int?) ability.ParentAbilityId : null;
            var abilityData = new BattleAbilityData(
                ability.Id,
                parentId,
                BattleCalculator.GetAbilityInstanceId(),
                ability.Ability,
                BattleCalculator.DataProvider.AbilityData.GetAbilityByEntry(ability.Ability),
                ability.SourceType,
                ability.HasUseLimit ? ability.UseLimit : int.MaxValue);

            // A random start delay takes precedence over a fixed one when both are set. The delay
            // is stored as a cooldown starting at time 0, so the ability stays unavailable until
            // the battle time passes delay times the multiplier. For example, a delay of 2 with
            // multiplier 1.5 blocks it until time 3.
            if (abilityData.Ability.HasStartDelayRandom)
            {
                var delay = BattleCalculator.SyncedRandom.Range(
                    (double)abilityData.Ability.StartDelayRandom.ValueRange.Min,
                    (double)abilityData.Ability.StartDelayRandom.ValueRange.Max);
                SetAbilityCooldown(abilityData.ObjectAbilityId, 0, delay);
            }
            else if(abilityData.Ability.HasStartDelay)
            {
                SetAbilityCooldown(abilityData.ObjectAbilityId, 0, abilityData.Ability.StartDelay);
            }

            AbilitiesData.Add(abilityData);
        }
        
        public void SetAbilitiesDropSettings(IList<AbilityDropSettings> abilitiesDropSettings)
        {
            AbilitiesDropSettings = abilitiesDropSettings;
        }

        /// <summary>
        /// The multiplier is taken once, when the cooldown is set. Buffs that appear or expire
        /// later do not change a cooldown that is already running.
        /// </summary>
        protected void SetAbilityCooldown(int abilityId, double time, double cooldown)
        {
            _abilityCooldowns[abilityId] = new Vector2d(time, cooldown * GetAbilityCooldownMultiplier(abilityId));
        }
        /// <summary>
        /// Shifts the remaining duration by an absolute amount, with no multiplier. For example,
        /// (10, 5) shifted by -2 becomes (10, 3) and expires near time 13. The indexer throws
        /// KeyNotFoundException when the ability is not on cooldown.
        /// </summary>
        public void ShiftAbilityCooldownAbsolute(int abilityId, double shift)
        {
            var current = _abilityCooldowns[abilityId];
            _abilityCooldowns[abilityId] = new Vector2d(current.x, current.y + shift);
        }

        /// <summary>
        /// Buff cooldown multipliers are added on top of 1 rather than multiplied, and pending
        /// buffs count too. For example, buffs of -0.2 and -0.1 give 0.7; with a side multiplier of
        /// 1, a cooldown of 10 becomes 7.
        /// </summary>
        protected virtual double GetAbilityCooldownMultiplier(int abilityId)
        {
            double cooldownMultiplier = 1;
            InvokeForEachEffectAbilityOfType(Ability.Types.Type.BUFF, buff =>
            {
                var exts = buff.AbilityData.AbilityEntry.GetExtension(BuffAbilityEntry.Ext);
                if(exts.HasCooldownMultiplier)
                {
                    var addMultiplier = exts.CooldownMultiplier;
                    cooldownMultiplier += addMultiplier;
                }
            });

            return cooldownMultiplier * BattleCalculator.GetAbilityCooldownMultiplier(Side);
        }

        /// <summary>
        /// Returns (start, duration), or the zero vector when the ability is not on cooldown.
        /// </summary>
        public Vector2d GetAbilityCooldown(int abilityId)
        {
            if (_abilityCooldowns.ContainsKey(abilityId))
                return _abilityCooldowns[abilityId];
            return Vector2d.zero;
        }

        /// <summary>
        /// Reach is measured from this object's center to the target's edge, with no allowance for
        /// this object's own radius, and a 1% tolerance. For example, a target 5.5 away with radius
        /// 0.5 is at 5, which is within a range of 4.96 because 4.96 × 1.01 = 5.0096. The object
        /// itself is always reachable, and a teleporting target never is.
        /// </summary>
        public bool CanReachObject(BattleObject targetObject, double distance)
        {
            if (targetObject.Id == Id)
                return true;
            if (targetObject.IsTeleport())
                return false;
            var dirUnitVector = targetObject.CurPos - CurPos;
            var dist = dirUnitVector.magnitude;
            dist -= targetObject.Radius;
            return dist <= distance * 1.01;
        }

        public void SetPos(Vector2d pos)
        {
            CurPos = pos;
        }

        public void SetCurTime(double time)
        {
            BattleTime = time;
        }

        public bool AbilityInProgress()
        {
            return _curState == BattleObjectState.AbilityUse;
        }

        /// <summary>
        /// Only Dead and Revive count as not alive, so Teleport, Disabled and Move states are
        /// alive.
        /// </summary>
        public bool IsAlive()
        {
            return _curState != BattleObjectState.Dead && _curState != BattleObjectState.Revive;
        }

        public bool IsTeleport()
        {
            return _curState == BattleObjectState.Teleport;
        }

        public bool IsDead()
        {
            return _curState == BattleObjectState.Dead;
        }

        public bool IsDisabled()
        {
            return _curState == BattleObjectState.Disabled;
        }

        public bool IsMoving()
        {
            return _curState == BattleObjectState.Move;
        }

        /// <summary>
        /// Pending effects count as well, so an effect added this tick already hides the object
        /// from targeting.
        /// </summary>
        public bool RemoveFromTargeting()
        {
            return _effectAbilities.Any(a => a.AbilityData.Ability.RemoveFromTargeting) ||
                   _effectAbilitiesToAdd.Any(a => a.AbilityData.Ability.RemoveFromTargeting);
        }

        /// <summary>
        /// A cooldown expires when start + duration is less than 0.01 past the current time. For
        /// example, (10, 5) is removed once BattleTime exceeds 14.99.
        /// </summary>
        protected void ProcessAbilityCooldowns()
        {
            if (_abilityCooldowns.Count == 0)
                return;
            
            foreach (var abilityCooldownPair in _abilityCooldowns)
            {
                var abilityCooldown = abilityCooldownPair.Value;
                if (abilityCooldown.x + abilityCooldownPair.Value.y - BattleTime < 0.01)
                {
                    _abilityCooldownsToRemove.Add(abilityCooldownPair.Key);
                }
            }

            if (_abilityCooldownsToRemove.Count == 0)
                return;

            foreach (var id in _abilityCooldownsToRemove)
            {
                _abilityCooldowns.Remove(id);
            }
            _abilityCooldownsToRemove.Clear();
        }

        /// <summary>
        /// Base version reports that the object is ready to act every tick. Subclasses can override
        /// it to move toward a target and return false while doing so.
        /// </summary>
        public virtual bool ProcessToAttackTarget(bool forceUpdatePos)
        {
            return true;
        }

        /// <summary>
        /// The order matters. Time is set first so cooldowns and effect end times compare against
        /// this tick, and effects are processed before a new ability is picked, so buffs and
        /// silences that just ended no longer apply.
        /// </summary>
        public void ProcessFight(double time)
        {
            SetCurTime(time);
            var delay = time - _lastFightProcessTime;
            _lastFightProcessTime = time;

            ProcessAbilityCooldowns();

            ProcessEffectAbilities();

            if (ProcessToAttackTarget(false))
            {
                // From Idle, an ability is tried only once the initial random delay is used up and
                // _nextAbilityTime is reached. If UseAbility finds nothing, _nextAbilityTime is
                // unchanged and it tries again next tick.
                if (_curState == BattleObjectState.Idle)
                {
                    if (_abilityRandomDelay <= float.Epsilon)
                    {
                        if (_nextAbilityTime - BattleTime < 0.01)
                        {
                            UseAbility();
                        }
                    }
                    else
                    {
                        _abilityRandomDelay -= delay;
                    }
                }

                // This is a separate if, not an else, so a cast started in this tick with no
                // effect delay applies its effect in the same tick.
                if (_curState == BattleObjectState.AbilityUse)
                {
                    // The effect time is checked only while in AbilityUse. If it falls after
                    // _nextAbilityTime, the state returns to Idle first and the effect is never
                    // applied.
                    if (_effectAbilityTime - BattleTime < 0.01)
                    {
                        // Passing null ignore objects and null depended targets is valid here
                        // unless the ability targets parent-ability subjects, where the depended
                        // targets list is read.
                        ApplyAbilityEffect(AbilityTarget, _curAbility, null, null, 0, null, AbilityCastContext.Default);
                    }
                    if (_nextAbilityTime - BattleTime < 0.01)
                    {
                        SetCurState(BattleObjectState.Idle);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the calculator for this object's enemies; includeNotAdded also returns units that
        /// are queued but not yet active.
        /// </summary>
        public List<BattleUnit> EnemyUnits(bool includeNotAdded = false)
        {
            return BattleCalculator.GetObjectForces(this, BattleCalculator.ForceType.Enemies, includeNotAdded);
        }

        public List<BattleUnit> TeammateUnits(bool includeNotAdded = false)
        {
            return BattleCalculator.GetObjectForces(this, BattleCalculator.ForceType.Teammates, includeNotAdded);
        }

        /// <summary>
        /// Picks an ability and schedules its effect and its end. A non-positive duration becomes 1
        /// and a non-positive effect delay becomes 0. For example, at time 10 with duration 1.2 and
        /// delay 0.4, the effect is applied at 10.4 and Idle returns at 11.2. The cooldown starts
        /// now, at the moment of the cast.
        /// </summary>
        protected virtual void UseAbility()
        {
            InitAbility();

            if (_curAbility == null)
            {
                return;
            }

            var abilityAnimationDuration = _curAbility.Ability.Duration > float.Epsilon
                ? _curAbility.Ability.Duration
                : 1;

            var effectDelay = _curAbility.Ability.EffectDelay > float.Epsilon
                ? _curAbility.Ability.EffectDelay
                : 0;

            _effectAbilityTime = BattleTime + effectDelay;
            _nextAbilityTime = BattleTime + abilityAnimationDuration;

            if (_effectAbilityTime > _nextAbilityTime)
            {
                PortableLog.Warning("Ability effect can't be applyed : " + _curAbility.ObjectAbilityId);
            }

            if (_curAbility.Ability.HasCooldown)
            {
                SetAbilityCooldown(_curAbility.ObjectAbilityId, BattleTime, _curAbility.Ability.Cooldown);
            }

            // The state is changed last, because SetCurState reports AbilityTarget and _curAbility
            // to the calculator, and both must be set by then.
            SetCurState(BattleObjectState.AbilityUse);
        }

        /// <summary>
        /// Collects target objects for one application of an ability and applies it to each; the
        /// summon type has its own path. The ignoreObjects list passed in can grow, because
        /// GetTargetsInArea adds the team it excludes to it.
        /// </summary>
        protected void ApplyAbilityEffect(BattleTarget target, BattleAbilityData abilityData, BattleAbilityData dependedAbilityData, List<BattleObject> ignoreObjects, int dependedValue, List<int> dependedAbilityTargets,  AbilityCastContext context)
        {
            BattleCalculator.BattleEvents.ApplyAbilityResultBegin(Id, target, abilityData);

            if (abilityData.Ability.HasUniqueGroupId)
            {
                BattleCalculator.RegisterUniqueAbilityUsage(this, abilityData);
            }

            var targetObjects = new List<BattleObject>();

            if (ignoreObjects == null)
            {
                ignoreObjects = new List<BattleObject>();
            }

            // Parent-ability subjects are the units, active or queued, whose ids appear in
            // dependedAbilityTargets, so that list must not be null here. With an area, the area
            // around each subject is gathered instead of the subject itself.
            if (target.TargetSettings.Type == TargetType.PARENT_ABILITY_SUBJECTS)
            {
                var existingTargets = (from unit in BattleCalculator.GetActiveBattleUnitList().Concat(BattleCalculator.GetUnitsToAddList())
                                        where dependedAbilityTargets.Contains(unit.Id)
                                        select unit as BattleObject).ToList();
                if (abilityData.Ability.HasArea)
                {
                    foreach (var battleObject in existingTargets)
                    {
                        targetObjects.AddRange(GetTargetsInArea(battleObject, target.TargetPos, target.TargetSettings, abilityData.Ability.Area, ignoreObjects));
                    }
                }
                else
                {
                    targetObjects.AddRange(existingTargets);
                }

                RemoveIgnored(targetObjects, ignoreObjects);
            }
            else
            {
                // Without an area the list stays empty, so only the main target below is used.
                // RemoveIgnored must run after GetTargetsInArea, because that call adds the
                // opposite team to ignoreObjects.
                if (abilityData.Ability.HasArea)
                {
                    targetObjects = GetTargetsInArea(target.TargetObject, target.TargetPos, target.TargetSettings, abilityData.Ability.Area, ignoreObjects);
                }

                RemoveIgnored(targetObjects, ignoreObjects);
                
                // The main target is removed and put back at index 0, so it appears once and comes
                // first. It is not put back if it is ignored. It is put back even when
                // teleporting, because only the ignore list is checked here.
                if (target.TargetObject != null)
                {
                    targetObjects.Remove(target.TargetObject);
                    if (!ignoreObjects.Contains(target.TargetObject))
                    {
                        targetObjects.Insert(0, target.TargetObject);
                    }
                }
            }

            if (abilityData.Ability.Type == Ability.Types.Type.SUMMON)
            {
                ApplySummonAbilityEffect(target, targetObjects, abilityData, context);
            }
            else
            {
                // The list of ids is built once, before the loop, so every target gets the same
                // list: living targets, plus the main target even if it is dead.
                var targetObjectIds = targetObjects.Where(u => u.IsAlive() || u == target.TargetObject).Select(bu => bu.Id).ToList();
                foreach (var battleObject in targetObjects)
                {
                    var battleObjectIsMainTarget = target.TargetObject != null && target.TargetObject == battleObject;
                    ApplyAbilityEffectOnTarget(battleObject, abilityData, dependedAbilityData, dependedValue, targetObjectIds, battleObjectIsMainTarget, context);
                }
            }

            // Sub-abilities applied through this method do not clear the current cast, because
            // TryCompleteCurAbility only reacts to _curAbility.
            TryCompleteCurAbility(abilityData);
        }

        /// <summary>
        /// Removal uses reference equality, and teleporting objects are dropped as well.
        /// </summary>
        private void RemoveIgnored(List<BattleObject> targets, List<BattleObject> ignoreObjects)
        {
            foreach (var ignoreUnit in ignoreObjects)
            {
                targets.RemoveAll(t => t == ignoreUnit);
            }
            targets.RemoveAll(t => t.IsTeleport());
        }

        /// <summary>
        /// The team setting is enforced by adding the other side, including queued units, to
        /// ignoreObjects rather than filtering here. The shape decides the center: AOE_CASTER uses
        /// targetObject, which must not be null; AOE_ZONE and RECT_ZONE use targetPos; other types
        /// use the object if there is one, otherwise the position.
        /// </summary>
        private List<BattleObject> GetTargetsInArea(BattleObject targetObject, Vector2d targetPos, TargetSettings targetSettings, double area, List<BattleObject> ignoreObjects)
        {
            var targets = new List<BattleObject>();

            List<BattleUnit> ignoredObjects;
            if (targetSettings.Team == TargetTypeTeam.ENEMY)
            {
                ignoredObjects = TeammateUnits(true);
            }
            else if (targetSettings.Team == TargetTypeTeam.TEAMMATES)
            {
                ignoredObjects = EnemyUnits(true);
            }
            else
            {
                ignoredObjects = new List<BattleUnit>();
            }

            List<BattleUnit> units;
            if (targetSettings.Type == TargetType.AOE_CASTER)
            {
                units = BattleCalculator.GetUnitsInCircle(targetObject.CurPos, area, 1);
            }
            else if(targetSettings.Type == TargetType.AOE_ZONE)
            {
                units = BattleCalculator.GetUnitsInCircle(targetPos, area, 1);
            }
            else if(targetSettings.Type == TargetType.RECT_ZONE)
            {
                units = BattleCalculator.GetUnitsInRect(targetPos, area, 10);
            }
            else
            {
                var center = targetObject == null ? targetPos : targetObject.CurPos;
                units = BattleCalculator.GetUnitsInCircle(center, area, 1);
            }
            ignoreObjects.AddRange(ignoredObjects.Cast<BattleObject>());
            targets.AddRange(units.Cast<BattleObject>());

            return targets;
        }

        /// <summary>
        /// Only clears state when the applied ability is the cast in progress. Setting the effect
        /// time to infinity stops ProcessFight from applying it again before the next UseAbility.
        /// </summary>
        private void TryCompleteCurAbility(BattleAbilityData abilityData)
        {
            if (abilityData != _curAbility)
            {
                return;
            }

            _curAbility = null;
            _effectAbilityTime = double.PositiveInfinity;
        }

        /// <summary>
        /// Every summon with weight 0 is returned, plus exactly one weighted summon chosen by a
        /// roll, if any weighted ones exist.
        /// </summary>
        private List<SummonInfo> DropSummons(SummonAbilityEntry summonAbilityEntry)
        {
            var zeroWeightSummons = new List<SummonInfo>();
            var weightedSummons = new List<SummonInfo>();
            foreach (var summonInfo in summonAbilityEntry.SummonInfoList)
            {
                if (summonInfo.SelectWeight == 0)
                {
                    zeroWeightSummons.Add(summonInfo);
                }
                else
                {
                    weightedSummons.Add(summonInfo);
                }
            }

            if (weightedSummons.Count > 0)
            {
                var totalWeight = weightedSummons.Sum(summonToDrop => summonToDrop.SelectWeight);
                var drop = BattleCalculator.SyncedRandom.Range(0, totalWeight);
                // The weighted entries take bands counted down from the total: the first entry
                // holds the top band. For example, with A=1 and B=3 (total 4), A holds [3,4] and B
                // holds [0,3]; a roll of 2.5 misses A and picks B, and a roll of exactly 3 picks
                // A. The index stops at the last entry, so a roll that matches no band picks the
                // last one.
                var prevWeight = totalWeight;
                var index = 0;
                foreach (var summonToDrop in weightedSummons)
                {
                    prevWeight -= summonToDrop.SelectWeight;
                    if (drop >= prevWeight && drop <= prevWeight + summonToDrop.SelectWeight)
                        break;

                    if (index < weightedSummons.Count - 1)
                    {
                        index++;
                    }
                }

                zeroWeightSummons.Add(weightedSummons[index]);
            }

            return zeroWeightSummons;
        }

        /// <summary>
        /// Spawns the mobs of each chosen summon entry, then records the summon as an effect on the
        /// caster, with the new mob ids as its targets, and runs sub-abilities from that effect.
        /// </summary>
        private void ApplySummonAbilityEffect(BattleTarget target, List<BattleObject> targets, BattleAbilityData abilityData, AbilityCastContext context)
        {
            var summonAbilityEntry = abilityData.AbilityEntry.GetExtension(SummonAbilityEntry.Ext);

            var summonsToDrop = DropSummons(summonAbilityEntry);

            var summonedIds = new List<int>();

            foreach (var summonToDrop in summonsToDrop)
            {
                // The target list is cut down to MobCount. This changes the shared list, so a
                // later summon entry starts from the shortened list.
                if (summonToDrop.MobCount < targets.Count)
                {
                    targets.RemoveRange(summonToDrop.MobCount, targets.Count - summonToDrop.MobCount);
                }

                // A plain target with a position spawns MobCount mobs at that point. Otherwise, an
                // area spawns one mob per remaining target, and without an area each target gets
                // MobCount mobs. For example, with MobCount 3 and an area over 5 targets, the list
                // is cut to 3 and three mobs spawn, one at each.
                if (target.TargetSettings.Type == TargetType.PLAIN && target.TargetSettings.HasPos)
                {
                    for (var i = 0; i < summonToDrop.MobCount; i++)
                    {
                        var summonedId = SummonMob(target.TargetPos, abilityData,  summonToDrop);
                        if (summonedId > 0)
                        {
                            summonedIds.Add(summonedId);
                        }
                    }
                }
                else
                {
                    foreach (var targetObject in targets)
                    {
                        if (abilityData.Ability.HasArea)
                        {
                            var summonedId = SummonMob(targetObject.CurPos, abilityData,  summonToDrop);
                            if (summonedId > 0)
                            {
                                summonedIds.Add(summonedId);
                            }
                        }
                        else
                        {
                            for (var i = 0; i < summonToDrop.MobCount; i++)
                            {
                                var summonedId = SummonMob(targetObject.CurPos, abilityData,  summonToDrop);
                                if (summonedId > 0)
                                {
                                    summonedIds.Add(summonedId);
                                }
                            }
                        }
                    }
                }
            }

            var effectAbility = AddEffectAbility(this, abilityData, null, 0, summonedIds, context);

            if(effectAbility != null)
                CheckSubAbilities(abilityData, effectAbility.ResultValue, target.TargetObject, true, effectAbility.Targets, context);
        }

        /// <summary>
        /// Returns the new unit's id, or -1 when the calculator gave no unit; callers keep only
        /// positive ids. The lifetime is set only when the summon entry has one.
        /// </summary>
        private int SummonMob(Vector2d summonPos, BattleAbilityData abilityData, SummonInfo summonInfo)
        {
            var unit = BattleCalculator.SummonMob(SummonerId, this, summonPos, abilityData, summonInfo);

            if (unit == null)
                return -1;
            if (summonInfo.HasMobLifetime)
            {
                unit.LifeTime = summonInfo.MobLifetime;
            }

            BattleCalculator.ApplyAbilityResult(Id, unit.Id, abilityData);
            return unit.Id;
        }

        /// <summary>
        /// Applies one ability to one target and returns whether it took effect. Default attacks
        /// and chain projectiles always report success. The effect types report success only when
        /// the target accepted the effect.
        /// </summary>
        protected virtual bool ApplyAbilityEffectOnTarget(BattleObject targetObject, BattleAbilityData abilityData, BattleAbilityData dependedAbilityData, int dependedValue, List<int> targets, bool isMainTarget, AbilityCastContext context)
        {
            switch (abilityData.Ability.Type)
            {
                case Ability.Types.Type.DEFAULT_ATTACK:
                    var battleUnit = targetObject as BattleUnit;
                    var defaultAttackAbility = abilityData.Ability.GetExtension(DefaultAttackAbility.Ext);
                    // With a projectile, only the main target gets one unless MultiProjectile is
                    // set. Without one, damage is dealt at once using the caster's current buffs.
                    if (defaultAttackAbility.Projectile != null)
                    {
                        if (isMainTarget || defaultAttackAbility.MultiProjectile)
                        {
                            BattleProjectileFactory.CreateDefaultAttackProjectile(BattleCalculator, this, battleUnit, abilityData);
                        }
                    }
                    else
                    {
                        ApplyAttackAbility(battleUnit, abilityData, GetEffectAbilitiesByType(Ability.Types.Type.BUFF));
                    }
                    // Stop triggers run even when no projectile was created for this target.
                    TriggerAbilityEffectStop(AbilityStopType.APPLY_DEFAULT_ATTACK);
                    return true;
                case Ability.Types.Type.CHAIN_PROJECTILE:
                    var firstTarget = targetObject as BattleUnit;
                    var chainProjectile = BattleProjectileFactory.CreateChainProjectile(BattleCalculator, this, this, firstTarget, abilityData);
                    // The first target is excluded so the chain does not come back to it.
                    chainProjectile.AddTargetExeption(firstTarget);

                    BattleCalculator.CheckActivateAbilities(ActivateType.CHAIN_PROJECTILE_CREATED, abilityData, this, firstTarget, 0, new List<int> { firstTarget.Id }, AbilityCastContext.Default);

                    return true;
                case Ability.Types.Type.TELEPORT:
                    // A teleport runs sub-abilities but does not report an ability result here.
                    var teleportEffectAbility = targetObject.AddEffectAbility(this, abilityData, dependedAbilityData, dependedValue, targets, context);
                    if (teleportEffectAbility != null)
                    {
                        CheckSubAbilities(abilityData, teleportEffectAbility.ResultValue, targetObject, isMainTarget, teleportEffectAbility.Targets, context);
                        return true;
                    }
                    break;
                case Ability.Types.Type.SUBABILITY_WAVES:
                case Ability.Types.Type.SUBABILITY_CUSTOM_APPLY:
                    // These types report the result but do not run sub-abilities from this method.
                    var subabilityCustomApplyEffectAbility =
                         targetObject.AddEffectAbility(this, abilityData, dependedAbilityData, dependedValue, targets, context);

                    if (subabilityCustomApplyEffectAbility != null)
                    {
                        BattleCalculator.ApplyAbilityResult(Id, targetObject.Id, abilityData);
                        return true;
                    }
                    break;
                default:
                    var effectAbility = targetObject.AddEffectAbility(this, abilityData, dependedAbilityData, dependedValue, targets, context);

                    if (effectAbility != null)
                    {
                        BattleCalculator.ApplyAbilityResult(Id, targetObject.Id, abilityData);
                        CheckSubAbilities(abilityData, effectAbility.ResultValue, targetObject, isMainTarget, effectAbility.Targets, context);
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Runs on the object that receives the effect, so BattleTime is the target's time. The end
        /// time is the current time plus a duration that depends on the type. Other types end now,
        /// which means StopCompletedAbilities removes them on the next pass unless something else
        /// keeps them.
        /// </summary>
        protected virtual BattleEffectAbility AddEffectAbility(BattleObject source, BattleAbilityData abilityData, BattleAbilityData dependedAbilityData, int dependedValue, List<int> targets, 
             AbilityCastContext context)
        {
            var curTime = BattleTime;
            if (abilityData.Ability.Type == Ability.Types.Type.EMPTY)
            {
                curTime += abilityData.Ability.Duration;
            }
            else if (abilityData.Ability.Type == Ability.Types.Type.BUFF)
            {
                var buffAbility = abilityData.Ability.GetExtension(BuffAbility.Ext);
                curTime += buffAbility.BuffDuration;
            }
            else if (abilityData.Ability.Type == Ability.Types.Type.SUBABILITY_CUSTOM_APPLY)
            {
                var subabilityCustomApplyAbilityEntry = abilityData.AbilityEntry.GetExtension(SubabilityCustomApplyAbilityEntry.Ext);
                curTime += subabilityCustomApplyAbilityEntry.Duration;
            }
            var battleEffectAbility = new BattleEffectAbility(source, abilityData, dependedAbilityData, dependedValue, targets, curTime, context);

            // The effect is processed once before it is stored. It is queued as pending and
            // started only when that first Process returns true; otherwise it is discarded and the
            // caller gets null.
            if (ProcessEffectAbility(battleEffectAbility))
            {
                _effectAbilitiesToAdd.Add(battleEffectAbility);

                battleEffectAbility.BattleAbility.Start();
 
                return battleEffectAbility;
            }
            return null;
        }

        public void StopEffectAbility(BattleEffectAbility battleEffectAbility)
        {
            battleEffectAbility.BattleAbility.Stop();
        }

        public List<BattleEffectAbility> GetEffectAbilitiesByType(Ability.Types.Type type)
        {
            var result = new List<BattleEffectAbility>();
            foreach (var effectAbility in _effectAbilities)
            {
                if (effectAbility.AbilityData.Ability.Type == type)
                    result.Add(effectAbility);
            }
            foreach (var effectAbility in _effectAbilitiesToAdd)
            {
                if (effectAbility.AbilityData.Ability.Type == type)
                    result.Add(effectAbility);
            }
            return result;
        }

        public void InvokeForEachEffectAbilityOfType(Ability.Types.Type type, Action<BattleEffectAbility> action)
        {
            foreach (var effectAbility in _effectAbilities)
            {
                if (type == effectAbility.AbilityData.Ability.Type)
                    action(effectAbility);
            }
            foreach (var effectAbility in _effectAbilitiesToAdd)
            {
                if (type == effectAbility.AbilityData.Ability.Type)
                    action(effectAbility);
            }
        }

        /// <summary>
        /// Only the five listed types can exist as effects on an object in this class; any other
        /// type throws.
        /// </summary>
        protected virtual BattleAbility CreateBattleAbility(Ability.Types.Type battleAbilityType)
        {
            switch (battleAbilityType)
            {
                case Ability.Types.Type.SUBABILITY_WAVES:
                    return new BattleAbilitySubabilityWaves();
                case Ability.Types.Type.SUBABILITY_CUSTOM_APPLY:
                    return new BattleAbilitySubabilityCustomApply();
                case Ability.Types.Type.INSTANT_COOLDOWN_SHIFT:
                    return new BattleAbilityInstantCooldownShift();
                case Ability.Types.Type.BUFF:
                    return new BattleAbilityBuff();
                case Ability.Types.Type.SUMMON:
                    return new BattleAbilitySummon();
                default:
                    throw new Exception("Can't add any ability on object except Buffs " + Id);
            }
        }

        /// <summary>
        /// The BattleAbility is created on the first call. Once the effect is marked Applied,
        /// Process is no longer called and the result is true.
        /// </summary>
        protected bool ProcessEffectAbility(BattleEffectAbility battleEffectAbility)
        {
            if (!battleEffectAbility.Applied)
            {
                if (battleEffectAbility.BattleAbility == null)
                {
                    var buff = CreateBattleAbility(battleEffectAbility.AbilityData.Ability.Type);
                    buff.Init(this, BattleCalculator, battleEffectAbility);
                    battleEffectAbility.BattleAbility = buff;
                }
                return battleEffectAbility.BattleAbility.Process();
            }
            return true;
        }

        /// <summary>
        /// A dead target takes nothing. Each damage entry is rolled separately: a dodge reports
        /// DODGE with zero damage, otherwise the amount returned by Damage is added to the total. A
        /// crit on any entry counts for the whole attack.
        /// </summary>
        public void ApplyAttackAbility(BattleUnit targetUnit, BattleAbilityData abilityData,
            IList<BattleEffectAbility> sourceBuffs)
        {
            if (!targetUnit.IsAlive())
                return;

            var totalDamageValue = 0;

            var defaultAttackEntry = abilityData.AbilityEntry.GetExtension(DefaultAttackAbilityEntry.Ext);
            var hasCrit = false;
            foreach (var variableDamage in defaultAttackEntry.DamageList)
            {
                if (CheckAttackDodged(targetUnit))
                {
                    BattleCalculator.BattleEvents.ApplyDamageEffect(Id, targetUnit.Id, abilityData, AbilityResultAction.Types.Result.DODGE, new Sh.ServerInteraction.Damage(variableDamage.Type, 0, false));
                    continue;
                }

                bool crit, charged;
                var damageValue = CalculateDamage(targetUnit, variableDamage, abilityData, sourceBuffs, out crit, out charged);
                hasCrit |= crit;
                totalDamageValue += targetUnit.Damage(this, abilityData, new DamageEntry(variableDamage.Type, damageValue, crit, DamageBypassesArmor(), true, charged));
            }

            // Follow-ups run only when some damage landed. Sub-abilities get the total as their
            // depended value, and the crit trigger runs in addition to the damage trigger.
            if (totalDamageValue > 0)
            {
                var curAbilityTarget = new List<int> { targetUnit.Id };
                CheckSubAbilities(abilityData, totalDamageValue, targetUnit, true, curAbilityTarget, AbilityCastContext.Default);


                BattleCalculator.CheckActivateAbilities(ActivateType.CAUSE_DEFAULT_ATTACK_DAMAGE, abilityData, this, targetUnit, totalDamageValue, null, AbilityCastContext.Default);

                if (hasCrit)
                {
                    BattleCalculator.CheckActivateAbilities(ActivateType.CAUSE_DEFAULT_ATTACK_DAMAGE_CRIT, abilityData, this, targetUnit, totalDamageValue, null, AbilityCastContext.Default);
                } 
            }
        }

        public virtual bool DamageBypassesArmor()
        {
            return true;
        }

        protected virtual bool CheckAttackDodged(BattleUnit targetUnit)
        {
            return false;
        }

        /// <summary>
        /// Base damage is a roll in the entry's range, raised to 0 if negative, with no crit or
        /// charge. Subclasses can override it.
        /// </summary>
        protected virtual int CalculateDamage(BattleUnit targetUnit, VariableDamage variableDamage,
            BattleAbilityData abilityData, IList<BattleEffectAbility> sourceBuffs, out bool crit, out bool charged)
        {
            crit = false;
            charged = false;

            var toDamage = BattleCalculator.SyncedRandom.Range(variableDamage.ValueRange.Min,
                variableDamage.ValueRange.Max);
            if (toDamage < 0)
                toDamage = 0;
            return toDamage;
        }

        /// <summary>
        /// Sub-abilities run in priority order, highest first, with ties broken by lower Id. For
        /// example, (priority 9, id 1), (5, 3), (5, 7) runs in that order. The fixed order keeps
        /// the random draws below in a repeatable sequence.
        /// </summary>
        public void CheckSubAbilities(BattleAbilityData abilityData, int dependedValue, BattleObject curAbilityTarget, 
            bool isMainTarget, List<int> dependedAbilityTargets, AbilityCastContext context)
        {
            var subAbilityList = abilityData.AbilityEntry.SubAbilitiesList.ToList();
            if (subAbilityList.Count > 1)
            {
                subAbilityList.Sort((x, y) =>
                    {
                        var xAbility = BattleCalculator.DataProvider.AbilityData.GetAbilityByEntry(x);
                        var yAbility = BattleCalculator.DataProvider.AbilityData.GetAbilityByEntry(y);
                        if (xAbility.Priority == yAbility.Priority)
                            return xAbility.Id.CompareTo(yAbility.Id);
                        return yAbility.Priority.CompareTo(xAbility.Priority);
                    }
                );
            }

            foreach (var subAbilityEntry in subAbilityList)
            {
                var subAbility = BattleCalculator.DataProvider.AbilityData.GetAbilityByEntry(subAbilityEntry);
                var subAbilityData = GetSubAbilityData(abilityData.ObjectAbilityId, subAbility.Id);
                // A missing sub-ability entry ends the whole loop, so the sub-abilities after it
                // are skipped as well.
                if (subAbilityData == null)
                {
                    PortableLog.Error("Can't find sub ability data for sub ability : " + subAbility.Id + " in " + abilityData.ObjectAbilityId);
                    return;
                }

                if (subAbilityData.Ability.HasUniqueGroupId)
                {
                    if (!BattleCalculator.CanUseUniqueAbility(this, subAbilityData))
                        continue;
                }

                // The roll is drawn only after the unique-group check passes. A use chance on the
                // entry overrides the one on the ability.
                var subAbilityRandom = BattleCalculator.SyncedRandom.RangeNormalized();
                var subAbilityUseChance = subAbilityData.AbilityEntry.HasUseChance
                    ? subAbilityData.AbilityEntry.UseChance
                    : subAbilityData.Ability.UseChance;
                if (subAbilityRandom <= subAbilityUseChance)
                {
                    var subAbilityTarget = BattleTargetingHelper.FindTarget(BattleCalculator, this, curAbilityTarget,
                        subAbility, subAbilityEntry, subAbility.Distance, false, dependedAbilityTargets);
                    if (subAbilityTarget != null)
                    {
                        var ignoreTargetObjects = new List<BattleObject>();
                        // The main target is excluded only when this call concerns the main target
                        // and the sub-ability asks for it.
                        if (isMainTarget && curAbilityTarget != null && subAbility.IgnoreMainTarget)
                        {
                            ignoreTargetObjects.Add(curAbilityTarget);
                        }
                        // This recursion applies the sub-ability with the parent ability as its
                        // depended data, and it can in turn run that sub-ability's own
                        // sub-abilities.
                        ApplyAbilityEffect(subAbilityTarget, subAbilityData, abilityData, ignoreTargetObjects, dependedValue, dependedAbilityTargets, context);
                    }
                }
            }
        }

        /// <summary>
        /// Only active effects are checked, not pending ones. Matching effects are stopped but stay
        /// in the list here.
        /// </summary>
        public void TriggerAbilityEffectStop(AbilityStopType activateType)
        {
            foreach (var effectAbility in _effectAbilities)
            {
                if (effectAbility.StopTriggers.Any(t => t.OnEventTriggered(activateType)))
                {
                    effectAbility.BattleAbility.Stop();
                }
            }
        }

        /// <summary>
        /// Finds the sub-ability instance whose ability id matches and whose parent id equals the
        /// parent's ObjectAbilityId; the first match wins.
        /// </summary>
        protected BattleAbilityData GetSubAbilityData(int parentId, int abilityId)
        {
            foreach (var abilityData in AbilitiesData)
            {
                if (abilityData.Ability.Id == abilityId)
                {
                    if (abilityData.ParentAbilityId != null)
                    {
                        if (parentId == abilityData.ParentAbilityId.Value)
                            return abilityData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the ability for the next cast, or leaves _curAbility null. Full silence blocks
        /// everything. Abilities that are on cooldown, that fire from a trigger, that are blocked
        /// by their unique group or that have a silenced tag are skipped.
        /// </summary>
        protected virtual void InitAbility()
        {
            _curAbility = null;
            IList<Tag> silencedTags;

            if (IsSilenced(out silencedTags))
                return;

            var data = new List<BattleAbilityData>();
            foreach (var battleAbilityData in AbilitiesData)
            {
                if (IsAbilityOnCooldown(battleAbilityData.ObjectAbilityId) ||
                    (battleAbilityData.Ability.HasActivateType && battleAbilityData.Ability.ActivateType != ActivateType.INVALID_ACT) ||
                    (battleAbilityData.Ability.HasActivateTrigger && battleAbilityData.Ability.ActivateTrigger.ActivateType != ActivateType.INVALID_ACT) ||
                    (battleAbilityData.Ability.HasUniqueGroupId && !BattleCalculator.CanUseUniqueAbility(this, battleAbilityData)) ||
                    IsAbilitySilenced(battleAbilityData.Ability, silencedTags))
                    continue;

                data.Add(battleAbilityData);
            }
            // The same order as CheckSubAbilities is used: higher priority first, then lower Id.
            if (data.Count > 1)
            {
                data.Sort((x, y) =>
                {
                    if (x.Ability.Priority == y.Ability.Priority)
                        return x.Ability.Id.CompareTo(y.Ability.Id);
                    return y.Ability.Priority.CompareTo(x.Ability.Priority);
                });
            }
            // A candidate needs a target before its chance is rolled. A failed roll moves on to
            // the next candidate, so a lower-priority ability can be picked in the same tick.
            foreach (var abilityData in data)
            {
                if (InitAbilityTarget(abilityData, false))
                {
                    var random = BattleCalculator.SyncedRandom.RangeNormalized();
                    var chance = abilityData.AbilityEntry.HasUseChance ? abilityData.AbilityEntry.UseChance : abilityData.Ability.UseChance;
                    if (random <= chance)
                    {
                        TryApplyResurrector(abilityData, AbilityTarget.TargetObject);

                        _curAbility = abilityData;
                        break;
                    }
                }
                if (_curAbility != null)
                {
                    break;
                }
            }
        }

        public bool IsAbilityOnCooldown(int id)
        {
            return _abilityCooldowns.ContainsKey(id);
        }

        /// <summary>
        /// AbilityTarget is overwritten even when no target is found, which leaves it null. An
        /// ability without a distance has unlimited range.
        /// </summary>
        protected bool InitAbilityTarget(BattleAbilityData abilityData, bool mirrorTargetPos)
        {
            if (abilityData == null)
                throw new ArgumentNullException("abilityData");

            var distance = abilityData.Ability.HasDistance ? abilityData.Ability.Distance : double.PositiveInfinity;

            AbilityTarget = BattleTargetingHelper.FindTarget(BattleCalculator, this, null, abilityData.Ability, abilityData.AbilityEntry, distance, mirrorTargetPos, null);

            return AbilityTarget != null;
        }
        /// <summary>
        /// For REVIVE, this object claims the target's Resurrector slot when the slot is empty. The
        /// cast requires the target to be a BattleUnit.
        /// </summary>
        protected void TryApplyResurrector(BattleAbilityData abilityData, BattleObject targetObject)
        {
            if (abilityData.Ability.Type == Ability.Types.Type.REVIVE)
            {
                if (targetObject != null)
                {
                    var target = (BattleUnit)targetObject;
                    if (target.Resurrector == null)
                        target.Resurrector = this;
                    else if (target.Resurrector != this)
                        PortableLog.Warning("Multiple Resurrector");
                }
            }
        }

        /// <summary>
        /// Entering AbilityUse reports the cast to the calculator with the current target and
        /// ability.
        /// </summary>
        public virtual void SetCurState(BattleObjectState state)
        {
            _curState = state;
            if (_curState == BattleObjectState.AbilityUse)
            {
                BattleCalculator.AbilityUse(this, AbilityTarget, _curAbility);
            }
        }

        /// <summary>
        /// Matches the object's abilities against a fired trigger. An ability with a plain activate
        /// type matches only its type and only when the trigger is Self. An ability with an
        /// activate trigger must pass every condition it sets; the type condition is checked only
        /// when both sides set a type.
        /// </summary>
        protected List<BattleAbilityData> GetAbilitiesByTrigger(ActivateAbilityTrigger trigger, int dependedAbilityId,
            int dependedValue)
        {
            var result = new List<BattleAbilityData>();

            foreach (var abilityData in AbilitiesData)
            {
                if (abilityData.Ability.HasActivateType)
                {
                    if (abilityData.Ability.ActivateType == trigger.ActivateType && trigger.Self)
                    {
                        result.Add(abilityData);
                    }
                }
                else if (abilityData.Ability.HasActivateTrigger)
                {
                    var activateTrigger = abilityData.Ability.ActivateTrigger;
                    if (activateTrigger.ActivateType != trigger.ActivateType)
                        continue;
                    // An empty ability id list accepts any depended ability.
                    if (activateTrigger.AbilityIdsList.Count > 0 && !activateTrigger.AbilityIdsList.Contains(dependedAbilityId))
                        continue;
                    if (activateTrigger.HasType && trigger.HasType)
                    {
                        if (activateTrigger.Type != trigger.Type)
                            continue;
                    }
                    if (activateTrigger.HasSelf && activateTrigger.Self != trigger.Self)
                        continue;
                    
                    if (activateTrigger.HasPlayer && activateTrigger.Player != trigger.Player)
                        continue;
                    
                    if (activateTrigger.HasTeam && activateTrigger.Team != trigger.Team)
                        continue;

                    if (activateTrigger.HasMinDependedValue && activateTrigger.MinDependedValue > dependedValue)
                        continue;

                    // For unit-count triggers the depended value is the count. For example,
                    // UnitCount 3 with LESS passes when dependedValue is 2.
                    if (activateTrigger.ActivateType == ActivateType.UNIT_COUNT_CHANGED)
                    {
                        if (!IsComparisonValid(dependedValue, activateTrigger.UnitCount, activateTrigger.UnitCountComparer))
                            continue;
                    }

                    result.Add(abilityData);
                }
            }

            return result;

        }

        /// <summary>
        /// Compares actual against compareTo; an unknown comparer throws.
        /// </summary>
        private bool IsComparisonValid(int actual, int compareTo, CompareType compareType)
        {
            switch (compareType)
            {
                case CompareType.EQUAL:
                    return actual.CompareTo(compareTo) == 0;
                case CompareType.LESS:
                    return actual.CompareTo(compareTo) < 0;
                case CompareType.LESS_OR_EQUAL:
                    return actual.CompareTo(compareTo) <= 0;
                case CompareType.MORE:
                    return actual.CompareTo(compareTo) > 0;
                case CompareType.MORE_OR_EQUAL:
                    return actual.CompareTo(compareTo) >= 0;
                default:
                    throw new ArgumentOutOfRangeException(); 
            }
        }

        /// <summary>
        /// Looks at silence effects that end more than 0.01 after the calculator's battle time. A
        /// silence without tags blocks everything; tagged silences add their tags. silencedTags
        /// stays null when no tagged silence is active.
        /// </summary>
        private bool IsSilenced(out IList<Tag> silencedTags)
        {
            var isSilenced = false;
            List<Tag> tags = null;
            InvokeForEachEffectAbilityOfType(Ability.Types.Type.SILENCE, ba =>
            {
                if (ba.EndTime - BattleCalculator.BattleTime > 0.01)
                {
                    var silenceAbility = ba.AbilityData.Ability.GetExtension(SilenceAbility.Ext);
                    if (silenceAbility.DisabledTagsNullOrEmpty)
                    {
                        isSilenced = true;
                    }
                    else
                    {
                        if (tags == null)
                            tags = new List<Tag>();
                        tags.AddRange(silenceAbility.DisabledTagsList);
                    }
                }
            });
            silencedTags = tags;
            return isSilenced;
        }

        /// <summary>
        /// An ability counts as silenced when it shares at least one tag with the silenced set.
        /// </summary>
        private bool IsAbilitySilenced(Ability abililty, IList<Tag> silencedTags)
        {
            if (silencedTags == null || abililty.TagsNullOrEmpty)
                return false;

            return silencedTags.Intersect(abililty.TagsList).Any();
        }

        /// <summary>
        /// Fires this object's triggered abilities for one event. Each ability must be off
        /// cooldown, allowed by its unique group, not silenced, win its chance roll and find a
        /// target. REFUND_SPELL needs a second roll against its refund chance.
        /// </summary>
        protected void ActivateAbilities(ActivateAbilityTrigger trigger, BattleObject target, BattleAbilityData dependedAbilityData, int dependedValue, List<int> dependedAbilityTargets, AbilityCastContext context)
        {
            IList<Tag> silencedTags;
            if (IsSilenced(out silencedTags))
                return;

            var dependedAbilityId = dependedAbilityData != null ? dependedAbilityData.Ability.Id : 0;
            var activatedAbilities = GetAbilitiesByTrigger(trigger, dependedAbilityId, dependedValue);
            foreach (var abilityData in activatedAbilities)
            {
                if (IsAbilityOnCooldown(abilityData.ObjectAbilityId))
                    continue;

                if (abilityData.Ability.HasUniqueGroupId)
                {
                    if (!BattleCalculator.CanUseUniqueAbility(this, abilityData))
                        continue;
                }

                if (IsAbilitySilenced(abilityData.Ability, silencedTags))
                    continue;

                var random = BattleCalculator.SyncedRandom.RangeNormalized();
                var chance = abilityData.AbilityEntry.HasUseChance ? abilityData.AbilityEntry.UseChance : abilityData.Ability.UseChance;
                if (random > chance)
                    continue;

                if(abilityData.Ability.Type == Ability.Types.Type.REFUND_SPELL)
                {
                    random = BattleCalculator.SyncedRandom.RangeNormalized();
                    chance = abilityData.AbilityEntry.GetExtension(RefundSpellAbilityEntry.Ext).RefundChance;
                    if (random > chance)
                        continue;
                }

                var target1 = BattleTargetingHelper.FindTarget(BattleCalculator, this, null, abilityData.Ability, abilityData.AbilityEntry, abilityData.Ability.Distance, false, dependedAbilityTargets);

                if (target1 == null)
                    continue;

                // The cooldown starts only after a target is found, so a failed roll or missing
                // target leaves the ability ready.
                if (abilityData.Ability.HasCooldown)
                {
                    SetAbilityCooldown(abilityData.ObjectAbilityId, BattleTime, abilityData.Ability.Cooldown);
                }

                var ignoreTargetObjects = new List<BattleObject>();
                // The event's main target is excluded only when the ability explicitly sets
                // IgnoreMainTarget to true.
                if (abilityData.Ability.HasIgnoreMainTarget && abilityData.Ability.IgnoreMainTarget && target != null)
                {
                    ignoreTargetObjects.Add(target);
                }
                ApplyAbilityEffect(target1, abilityData, dependedAbilityData, ignoreTargetObjects, dependedValue, dependedAbilityTargets, context);
            }
        }

        /// <summary>
        /// True when any CHANGE_HEALTH ability has a heal entry.
        /// </summary>
        public bool HasHealAbility()
        {
            foreach (var abilityData in AbilitiesData)
            {
                if (abilityData.Ability.Type == Ability.Types.Type.CHANGE_HEALTH)
                {
                    var extension = abilityData.AbilityEntry.GetExtension(ChangeHealthAbilityEntry.Ext);
                    if (extension.HasHeal)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller affect this object.
        /// </summary>
        public List<BattleEffectAbility> GetEffectAbilities()
        {
            return _effectAbilities;
        }

        public List<BattleEffectAbility> GetPendingEffectAbilities()
        {
            return _effectAbilitiesToAdd;
        }

        public virtual bool ShouldInvalidateResurrector()
        {
            return false;
        }

        /// <summary>
        /// Keeps the default side alongside the current one, so an inverted side can be restored.
        /// </summary>
        protected class BattleObjectSideWrapper
        {
            private readonly BattleObjectSide _defaultUnitSide;
            private BattleObjectSide _side;

            public BattleObjectSideWrapper(BattleObjectSide defaultSide)
            {
                _side = _defaultUnitSide = defaultSide;
            }

            /// <summary>
            /// Inverts the default side, not the current one, so calling it twice leaves the side
            /// inverted.
            /// </summary>
            public void InverseSide()
            {
                _side = _defaultUnitSide.Inverse();
            }

            public void RecoverSide()
            {
                _side = _defaultUnitSide;
            }

            public BattleObjectSide GetSide()
            {
                return _side;
            }

            public BattleObjectSide GetDefaultSide()
            {
                return _defaultUnitSide;
            }
        }
    }
}
