/*
 * Records a battle as an ordered list of events, each stamped with the current time from the
 * IBattleTimeProvider. Every recording method builds one event of a matching type, initializes it
 * and passes it to AddEvent, which appends it and raises OnEventAdded for live listeners.
 * FinishBattle adds the battle-done event and then removes all subscribers, so events added after
 * it are stored but announced to no one. GenerateObjectTurns later replays the stored list,
 * turning events into object turns and picking out the battle-done event.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Settings;
using UnitStat = Sh.Settings.UnitStat;

namespace BattleEmulation {

    public class BattleEvents
    {
        /// <summary>
        /// Kept in insertion order; the indexer and Count read it directly, with no bounds handling
        /// beyond what List throws.
        /// </summary>
        private readonly List<BattleEvent> _events = new List<BattleEvent>();
        [PublicAPI]
        public event Action<BattleEvent> OnEventAdded;
        private readonly IBattleTimeProvider _battleTimeProvider;

        public BattleEvents(IBattleTimeProvider timeProvider)
        {
            _battleTimeProvider = timeProvider;
        }

        public BattleEvent this[int key]
        {
            get => _events[key];
        }

        public int Count => _events.Count;

        /// <summary>
        /// Walks every event in order, keeping each turn BattleHelper.GenerateObjectTurn produces.
        /// If no battle-done event is found, the error is logged and both the returned list and the
        /// out value are null, so callers must check for null before using either.
        /// </summary>
        public List<ObjectTurn> GenerateObjectTurns(out BattleEventBattleDone battleDoneEvent)
        {
            var bats = new List<ObjectTurn>();
            BattleEventBattleDone battleDone = null;
            foreach (BattleEvent e in _events)
            {
                ObjectTurn bat = BattleHelper.GenerateObjectTurn(e);
                if (bat != null)
                    bats.Add(bat);
                else
                {
                    // Runs for every event that yields no turn, so the last such event decides the
                    // result: a later non-turn event that is not a battle-done event resets this
                    // to null.
                    battleDone = e as BattleEventBattleDone;
                }
            }

            if (battleDone == null)
            {
                PortableLog.Error("No battleDoneEvent found!");
                battleDoneEvent = null;
                return null;
            }

            battleDoneEvent = battleDone;
            return bats;
        }

        /// <summary>
        /// Single path for storing events; because the handler runs after the add, an exception
        /// from a handler still leaves the event stored.
        /// </summary>
        private void AddEvent(BattleEvent evt)
        {
            _events.Add(evt);
            // The null check covers both having no subscribers and the state after FinishBattle
            // has cleared them.
            OnEventAdded?.Invoke(evt);
        }

        public void MoveBegin(int id, Vector2d curPos, Vector2d dir, double speed, bool teleport = false)
        {
            BattleEventMoveBegin e = new BattleEventMoveBegin();
            e.Init(BattleEventType.UnitMoveBegin, _battleTimeProvider.BattleTime, id, curPos, dir, speed, teleport);
            AddEvent(e);
        }

        public void MoveDone(int id, Vector2d curPos, bool teleport)
        {
            BattleEventMoveDone e = new BattleEventMoveDone();
            e.Init(BattleEventType.UnitMoveDone, _battleTimeProvider.BattleTime, id, curPos, teleport);
            AddEvent(e);
        }

        public void AddProjectile(BattleObject sourceObject, BattleObject emitterObject, BattleUnit targetUnit, BattleAbilityData abilityData)
        {
            BattleEventAbilityResult ev = new BattleEventAbilityResult();
            // Unlike ApplyAbilityResult, the emitter id fills the slot that method leaves null,
            // and the result is marked PROJECTILE for the target unit.
            ev.Init(sourceObject.Id, BattleEventType.AbilityResult, _battleTimeProvider.BattleTime, emitterObject.Id, targetUnit.Id, abilityData.ObjectAbilityId);
            ev.SetResult(AbilityResultAction.Types.Result.PROJECTILE, abilityData.AbilityInstanceId);
            AddEvent(ev);
        }
        public void ChangeZone(int zoneNum, Sh.ServerInteraction.BattleObject.Types.Side side)
        {
            BattleEventChangeZone e = new BattleEventChangeZone();
            // This Init takes the side before the time, unlike the other event types here.
            e.Init(BattleEventType.ChangeZone, side, _battleTimeProvider.BattleTime, zoneNum);
            AddEvent(e);
        }

        public void AbilityUse(BattleObject source, BattleTarget target, BattleAbilityData abilityData)
        {
            BattleEventAbilityUse e = new BattleEventAbilityUse();
            e.Init(BattleEventType.AbilityUse, _battleTimeProvider.BattleTime, source.Id, target, abilityData.ObjectAbilityId);
            AddEvent(e);
        }

        public void ApplyAbilityResultBegin(int id, BattleTarget target, BattleAbilityData abilityData)
        {
            BattleEventAbilityResultBegin e = new BattleEventAbilityResultBegin();
            // The id passed in comes first, followed by type, time, target and the object ability
            // id.
            e.Init(id, BattleEventType.AbilityResultBegin, _battleTimeProvider.BattleTime, target, abilityData.ObjectAbilityId);
            AddEvent(e);
        }

        public void ApplyAbilityResult(int id, int targetId, BattleAbilityData abilityData)
        {
            BattleEventAbilityResult e = new BattleEventAbilityResult();
            // The null slot is the emitter, which only projectiles set; the result is
            // APPLY_ON_TARGET for this ability instance.
            e.Init(id, BattleEventType.AbilityResult, _battleTimeProvider.BattleTime, null, targetId, abilityData.ObjectAbilityId);
            e.SetResult(AbilityResultAction.Types.Result.APPLY_ON_TARGET, abilityData.AbilityInstanceId);
            AddEvent(e);
        }

        public void AbilityResultEnd(int targetId, BattleAbilityData abilityData)
        {
            BattleEventAbilityResultEnd e = new BattleEventAbilityResultEnd();
            // The target id goes first here, and both the object ability id and the instance id
            // are recorded.
            e.Init(targetId, BattleEventType.AbilityResultEnd, _battleTimeProvider.BattleTime, abilityData.ObjectAbilityId, abilityData.AbilityInstanceId);
            AddEvent(e);
        }

        public void ApplyBuffEffect(int id, int targetId, BattleAbilityData abilityData, Dictionary<UnitStat, double> modifiers)
        {
            BattleEventAbilityBuff e = new BattleEventAbilityBuff();
            e.Init(BattleEventType.AbilityBuff, _battleTimeProvider.BattleTime, id, targetId, abilityData.ObjectAbilityId);
            // The per-stat modifier values are attached after Init rather than passed to it.
            e.SetModifiers(modifiers);
            AddEvent(e);
        }

        public void ApplyDamageEffect(int id, int targetId, BattleAbilityData abilityData, AbilityResultAction.Types.Result result, Damage damage)
        {
            BattleEventAbilityResult e = new BattleEventAbilityResult();
            e.Init(id, BattleEventType.AbilityResult, _battleTimeProvider.BattleTime, null, targetId, abilityData.ObjectAbilityId);
            e.SetResult(result, abilityData.AbilityInstanceId);
            // Damage results carry the damage and a heal of 0, while ApplyHealEffect passes null
            // damage and the heal amount.
            e.SetData(damage, 0);
            AddEvent(e);
        }

        public void ApplyHealEffect(int id, int targetId, BattleAbilityData abilityData, int heal)
        {
            BattleEventAbilityResult e = new BattleEventAbilityResult();
            e.Init(id, BattleEventType.AbilityResult, _battleTimeProvider.BattleTime, null, targetId, abilityData.ObjectAbilityId);
            e.SetResult(AbilityResultAction.Types.Result.HEAL, abilityData.AbilityInstanceId);
            e.SetData(null, heal);
            AddEvent(e);
        }

        public void UnitCreate(BattleUnit unit, Sh.ServerInteraction.BattleObject objectData, Vector2d pos)
        {
            BattleEventUnitCreate e = new BattleEventUnitCreate();
            // The null slot holds the summoner id, which SummonMob fills. The last argument is
            // true for units that cannot move.
            e.Init(BattleEventType.UnitCreate, _battleTimeProvider.BattleTime, unit.Id, objectData.Id, pos, objectData.Side, null, !unit.CanMove);
            AddEvent(e);
        }

        public void UnitDestroy(int id)
        {
            BattleEventUnitDestroy e = new BattleEventUnitDestroy();
            e.Init(BattleEventType.UnitDestroy, _battleTimeProvider.BattleTime, id);
            AddEvent(e);
        }

        public void UnitDie(IBattleUnit deadUnit)
        {
            BattleEventUnitDeath e = new BattleEventUnitDeath();
            e.Init(BattleEventType.UnitDeath, _battleTimeProvider.BattleTime, deadUnit.Id);
            AddEvent(e);
        }

        public void SetGlobalDebuff(Sh.ServerInteraction.BattleObject.Types.Side debuffedSide, double value)
        {
            BattleEventSetGlobalDebuff e = new BattleEventSetGlobalDebuff();
            e.Init(BattleEventType.SetGlobalDebuff, _battleTimeProvider.BattleTime, debuffedSide, value);
            AddEvent(e);
        }

        public void DropAbility(int unitId, int objectAbilityId)
        {
            BattleEventDropAbility e = new BattleEventDropAbility();
            // Init takes the ability id before the unit id, the reverse of this method's parameter
            // order.
            e.Init(BattleEventType.DropAbility, _battleTimeProvider.BattleTime, objectAbilityId, unitId);
            AddEvent(e);
        }
        
        public void BeginFight()
        {
            BattleEvent e = new BattleEvent();
            // A plain BattleEvent of type WaitAction marks the point where fighting begins.
            e.Init(BattleEventType.WaitAction, _battleTimeProvider.BattleTime);
            AddEvent(e);
        }
        
        public void FinishBattle(BattleResultType battleResult, Dictionary<int, KeyValuePair<int, int>> attackerHealths, Dictionary<int, KeyValuePair<int, int>> defenderHealths)
        {
            BattleEventBattleDone e = new BattleEventBattleDone();
            // Each health map is keyed by int and holds a pair of ints per entry, passed through
            // unchanged.
            e.Init(BattleEventType.BattleDone, _battleTimeProvider.BattleTime, battleResult, attackerHealths, defenderHealths);
            AddEvent(e);
            // Cleared only after the final event has been announced. Any later AddEvent call still
            // stores its event, but nothing is notified unless a listener subscribes again.
            OnEventAdded = null;
        }
        
        public void SummonMob(BattleInitialState.Types.Summon summonData, BattleObject summonerObject, IBattleUnit summonUnit, Vector2d summonPos)
        {
            BattleEventUnitCreate e = new BattleEventUnitCreate();
            // The side comes from the summoner rather than from the summon data, and the summoner
            // id fills the slot that UnitCreate leaves null.
            e.Init(BattleEventType.UnitCreate, _battleTimeProvider.BattleTime, summonUnit.Id, summonData.Object.Id, summonPos, summonerObject.Side, summonerObject.Id, !summonUnit.CanMove);
            AddEvent(e);
        }

        public void UnitMaxHealthChanged(int unitId, int maxHealth)
        {
            BattleEventUnitMaxHealthChanged e = new BattleEventUnitMaxHealthChanged();
            // Records the new maximum health for the unit at the current battle time.
            e.Init(BattleEventType.UnitMaxHealthChanged, _battleTimeProvider.BattleTime, unitId, maxHealth);
            AddEvent(e);
        }

        public void ShowCustomEffectOnTarget(BattleObject target, CustomEffectType effectType)
        {
            BattleEventShowCustomEffect e = new BattleEventShowCustomEffect();
            // Only the target's id and the effect type are recorded; no ability is attached.
            e.Init(BattleEventType.ShowCustomEffect, _battleTimeProvider.BattleTime, target.Id, effectType);
            AddEvent(e);
        }
    }
}
