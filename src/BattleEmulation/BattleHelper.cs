/*
 * Converts the battle emulator's in-memory events into the protocol messages it uses, and derives
 * a few numbers from battle data. GenerateObjectTurn dispatches each BattleEvent by its Type to
 * one private factory. That factory downcasts the event, copies its fields into a typed action,
 * attaches the action as an extension of a BaseAction and wraps it in an ObjectTurn stamped with
 * the event time. PrepareInitialState rebuilds a starting state with each unit's abilities
 * filtered and reordered, and SwitchSides mirrors a finished result. The wave helpers scan turns
 * or objects for the highest wave. The class is static and has no fields, so its methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using BattleEmulation;
using AbilityType = Sh.Settings.Ability.Types.Type;

namespace BattleEmulation
{
    /// <summary>
    /// Stateless helpers; every method builds new protocol objects from its arguments.
    /// </summary>
    public static class BattleHelper
    {
        /// <summary>
        /// Scales curMagic by the ability's MagicBonusModifier and rounds the product to the given
        /// number of decimal places. Above 20000 only the excess is compressed, by raising it to
        /// 0.97. For example, 30000 becomes 20000 + 10000^0.97 ≈ 27586, and with a modifier of 0.5
        /// the result is about 13793.
        /// </summary>
        public static double GetCalculatedMagicBonus(Ability ability, double curMagic, int digits)
        {
            // Modifiers at or below float.Epsilon give no bonus; this includes zero and negative
            // modifiers.
            if (ability.MagicBonusModifier <= float.Epsilon)
                return 0.0;

            // Below this threshold magic counts linearly. Because 0^0.97 is 0, the curve joins at
            // the threshold without a jump and still rises after it, only more slowly.
            var magicCap = 20000;
            if (curMagic > magicCap)
                curMagic = magicCap + Math.Pow(curMagic - magicCap, 0.97);

            var bonus = curMagic * ability.MagicBonusModifier;
            // Math.Round without a MidpointRounding argument rounds halves to even, so 2.5 becomes
            // 2 and 3.5 becomes 4.
            return Math.Round(bonus, digits);
        }

        /// <summary>
        /// Whole-number variant. It rounds with zero digits through the overload above, so the
        /// outer Round only acts on an already integral double before the cast to int.
        /// </summary>
        public static int GetCalculatedMagicBonus(Ability ability, double curMagic)
        {
            return (int) Math.Round(GetCalculatedMagicBonus(ability, curMagic, 0));
        }

        /// <summary>
        /// Wraps the client-reported outcome, turn list, stats and unit health around the given
        /// initial state. No attacker or defender change records are supplied; both are passed as
        /// null.
        /// </summary>
        public static BattleResult BuildBattleResult(BattleInitialState initialState, ClientBattleResult clientBattleResult)
        {
            var battleResult = new BattleResult(
                _initialState: initialState,
                _result: clientBattleResult.Result,
                _turns: clientBattleResult.TurnsList,
                _defenderChanges: null,
                _attackerChanges: null,
                _stats: clientBattleResult.Stats,
                _unitsHealth: clientBattleResult.UnitsHealthList);

            return battleResult;
        }

        /// <summary>
        /// Returns the highest wave number recorded by CHANGE_ZONE turns, or 0 when there are none.
        /// Other action types are skipped before their extension is read.
        /// </summary>
        public static int GetLastPassedWave(IList<ObjectTurn> turnsList)
        {
            var lastWave = 0;

            foreach (var turn in turnsList)
            {
                if (turn.Action.Type != BaseAction.Types.Type.CHANGE_ZONE)
                    continue;

                var changeZone = turn.Action.GetExtension(ChangeZoneAction.Ext);
                // The zone number is taken as an absolute value, so a turn carrying -3 counts as
                // wave 3.
                var num = Math.Abs(changeZone.ZoneNum);
                if (num > lastWave)
                    lastWave = num;
            }

            return lastWave;
        }

        /// <summary>
        /// Returns the highest WaveNum over the given objects. Because the scan starts from 0, an
        /// empty list, or one with only non-positive wave numbers, yields 0.
        /// </summary>
        public static int GetLastWaveNum(IList<Sh.ServerInteraction.BattleObject> objectsList)
        {
            var lastWave = 0;
            foreach (var battleObject in objectsList)
            {
                if (battleObject.WaveNum > lastWave)
                    lastWave = battleObject.WaveNum;
            }

            return lastWave;
        }


        /// <summary>
        /// Copies a battle object with a rebuilt ability list. Abilities the data provider cannot
        /// resolve by entry are dropped. The DEFAULT_ATTACK ability is moved to the end, and the
        /// others keep their original order. If several abilities resolve to DEFAULT_ATTACK, only
        /// the last one seen is kept. All other fields are copied as they are.
        /// </summary>
        private static Sh.ServerInteraction.BattleObject PrepareBattleUnit(Sh.ServerInteraction.BattleObject battleObjectData, IBattleDataProvider battleDataProvider)
        {
            var abilitiesList = new List<Sh.ServerInteraction.BattleObject.Types.ObjectAbility>();
            Sh.ServerInteraction.BattleObject.Types.ObjectAbility defaultAbility = null;
            foreach (var battleObjectAbility in battleObjectData.AbilitiesList)
            {
                // The lookup uses the object's ability entry; a null result means the ability is
                // left out of the copy entirely.
                var ability = battleDataProvider.AbilityData.GetAbilityByEntry(battleObjectAbility.Ability);
                if (ability == null)
                    continue;

                if (ability.Type == AbilityType.DEFAULT_ATTACK)
                {
                    // Held back instead of added, so it can be appended after every other ability.
                    defaultAbility = battleObjectAbility;
                    continue;
                }

                abilitiesList.Add(battleObjectAbility);
            }

            // Appended last; objects without a default attack end up with only their other
            // resolved abilities.
            if (defaultAbility != null)
                abilitiesList.Add(defaultAbility);

            // Optional fields are passed as null when absent, so the copy keeps whether the wave
            // and the summoner were set.
            var battleUnit = new Sh.ServerInteraction.BattleObject(
                _id: battleObjectData.Id,
                _side: battleObjectData.Side,
                _abilities: abilitiesList,
                _waveNum: battleObjectData.HasWaveNum ? battleObjectData.WaveNum : default(int?),
                _abilitiesDropSettings: battleObjectData.AbilitiesDropSettingsList,
                _summonerId: battleObjectData.HasSummonerId ? battleObjectData.SummonerId : default(int?),
                _unit: battleObjectData.Unit,
                _defence: battleObjectData.Defence);

            return battleUnit;
        }

        /// <summary>
        /// Builds the same battle seen from the other side. Every object's side is swapped,
        /// attacker and defender are exchanged, and the outcome is flipped with FlipBattleResult.
        /// Ability lists are carried over as they are, without the filtering that
        /// PrepareInitialState applies.
        /// </summary>
        public static BattleResult SwitchSides(BattleResult battleResult)
        {
            var list = new List<Sh.ServerInteraction.BattleObject>();
            foreach (var battleObject in battleResult.InitialState.ObjectsList)
            {
                // ATTACKER becomes side value 2, and any other side, not only the defender,
                // becomes side value 1.
                var switchedUnit = new Sh.ServerInteraction.BattleObject(
                    battleObject.Id,
                    (Sh.ServerInteraction.BattleObject.Types.Side) (battleObject.Side == Sh.ServerInteraction.BattleObject.Types.Side.ATTACKER ? 2 : 1),
                    battleObject.AbilitiesList,
                    battleObject.HasWaveNum ? battleObject.WaveNum : default(int?),
                    battleObject.AbilitiesDropSettingsList,
                    battleObject.HasSummonerId ? battleObject.SummonerId : default(int?),
                    battleObject.Unit,
                    battleObject.Defence);

                list.Add(switchedUnit);
            }

            // The remaining initial-state fields are carried over. Travel point, random seed, sync
            // flag, tourney settings and clan war slots go through their Has flags, so absent
            // values stay unset.
            var initialState = new BattleInitialState(
                _battleType: battleResult.InitialState.BattleType,
                _attacker: battleResult.InitialState.Defender,
                _defender: battleResult.InitialState.Attacker,
                _travelPointId: battleResult.InitialState.HasTravelPointId ? battleResult.InitialState.TravelPointId : default(int?),
                _objects: list,
                _summons: battleResult.InitialState.SummonsList,
                _randomSeed: battleResult.InitialState.HasRandomSeed ? battleResult.InitialState.RandomSeed : default(int?),
                _syncRequired: battleResult.InitialState.HasSyncRequired ? battleResult.InitialState.SyncRequired : default(bool?),
                _backgroundId: battleResult.InitialState.BackgroundId,
                _tourneySettings: !battleResult.InitialState.HasTourneySettings ? null : battleResult.InitialState.TourneySettings,
                _modifiers: battleResult.InitialState.ModifiersList,
                _clanWarBattleSlots: battleResult.InitialState.HasClanWarBattleSlots ? battleResult.InitialState.ClanWarBattleSlots : default(int?),
                _customizeItems: battleResult.InitialState.CustomizeItems);

            // Turns, stats and health are reused unchanged. The initial state, the outcome and the
            // attacker/defender change records are mirrored.
            var result = new BattleResult(
                _initialState: initialState,
                _result: FlipBattleResult(battleResult.Result),
                _turns: battleResult.TurnsList,
                _defenderChanges: battleResult.AttackerChanges,
                _attackerChanges: battleResult.DefenderChanges,
                _stats: battleResult.Stats,
                _unitsHealth: battleResult.UnitsHealthList);

            return result;
        }

        /// <summary>
        /// Maps an outcome to the opposite side's view. WIN and ALL_DEFEAT both map to DEFEAT, and
        /// DEFEAT maps to WIN. Any other value is logged as an error and also treated as DEFEAT.
        /// </summary>
        private static BattleResultType FlipBattleResult(BattleResultType result)
        {
            switch (result)
            {
                case BattleResultType.WIN:
                case BattleResultType.ALL_DEFEAT:
                    return BattleResultType.DEFEAT;
                case BattleResultType.DEFEAT:
                    return BattleResultType.WIN;
                default:
                    PortableLog.Error("Unhandled battleResultType: " + result);
                    return BattleResultType.DEFEAT;
            }
        }


        /// <summary>
        /// Rebuilds the initial state, passing every object and the object inside every summon
        /// through PrepareBattleUnit. Each summon keeps its summoner id and summoner ability id.
        /// The remaining fields are copied, and the optional travel point, random seed and sync
        /// flag stay unset when absent.
        /// </summary>
        public static BattleInitialState PrepareInitialState(BattleInitialState initialState, IBattleDataProvider battleDataProvider)
        {
            var list = new List<Sh.ServerInteraction.BattleObject>();
            foreach (var battleObject in initialState.ObjectsList)
            {
                var unit = PrepareBattleUnit(battleObject, battleDataProvider);
                list.Add(unit);
            }

            var summonList = new List<BattleInitialState.Types.Summon>();
            foreach (var summon in initialState.SummonsList)
            {
                // Summoned units get the same ability filtering and reordering as the units
                // present at the start.
                var unit = PrepareBattleUnit(summon.Object, battleDataProvider);
                var battleSummon = new BattleInitialState.Types.Summon(summon.SummonerId, summon.SummonerAbilityId, unit);
                summonList.Add(battleSummon);
            }

            var eventsDescription = new BattleInitialState(
                _battleType: initialState.BattleType,
                _attacker: initialState.Attacker,
                _defender: initialState.Defender,
                _travelPointId: initialState.HasTravelPointId ? initialState.TravelPointId : default(int?),
                _objects: list,
                _summons: summonList,
                _randomSeed: initialState.HasRandomSeed ? initialState.RandomSeed : default(int?),
                _syncRequired: initialState.HasSyncRequired ? initialState.SyncRequired : default(bool?),
                _backgroundId: initialState.BackgroundId,
                _tourneySettings: initialState.TourneySettings,
                _modifiers: initialState.ModifiersList,
                _clanWarBattleSlots: initialState.ClanWarBattleSlots,
                _customizeItems: initialState.CustomizeItems
            );

            return eventsDescription;
        }

        /// <summary>
        /// Converts one emulator event into a protocol turn. BattleDone, and any type without a
        /// case here, returns null, so callers must skip null results. Each factory throws
        /// InvalidCastException if the event object is not of the class its Type requires.
        /// </summary>
        public static ObjectTurn GenerateObjectTurn(BattleEvent battleEvent)
        {
            ObjectTurn result = null;
            switch (battleEvent.Type)
            {
                case BattleEventType.UnitCreate:
                    result = CreateUnitCreateTurn(battleEvent);
                    break;
                case BattleEventType.UnitMoveBegin:
                    result = CreateMoveBeginTurn(battleEvent);
                    break;
                case BattleEventType.UnitMoveDone:
                    result = CreateMoveDoneTurn(battleEvent);
                    break;
                case BattleEventType.BattleDone:
                    break;
                case BattleEventType.UnitDeath:
                    result = CreateUnitDeathTurn(battleEvent);
                    break;
                case BattleEventType.AbilityUse:
                    result = CreateAbilityUseTurn(battleEvent);
                    break;
                case BattleEventType.AbilityBuff:
                    result = CreateAbilityBuffTurn(battleEvent);
                    break;
                case BattleEventType.AbilityResult:
                    result = CreateAbilityResultTurn(battleEvent);
                    break;
                case BattleEventType.AbilityResultBegin:
                    result = CreateAbilityResultBeginTurn(battleEvent);
                    break;
                case BattleEventType.WaitAction:
                    result = CreateWaitTurn(battleEvent);
                    break;
                case BattleEventType.ChangeZone:
                    result = CreateChangeZoneTurn(battleEvent);
                    break;
                case BattleEventType.DropAbility:
                    result = CreateDropAbilityTurn(battleEvent);
                    break;
                case BattleEventType.AbilityResultEnd:
                    result = CreateAbilityResultEndTurn(battleEvent);
                    break;
                case BattleEventType.UnitDestroy:
                    result = CreateUnitDestroyTurn(battleEvent);
                    break;
                case BattleEventType.SetGlobalDebuff:
                    result = CreateSetGlobalDebuffTurn(battleEvent);
                    break;
                case BattleEventType.UnitMaxHealthChanged:
                    result = CreateUnitMaxHealthChangedTurn(battleEvent);
                    break;
                case BattleEventType.ShowCustomEffect:
                    result = CreateShowCustomEffectTurn(battleEvent);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds an ABILITY_RESULT turn attributed to the acting unit; the target and emitter ids
        /// travel inside the action.
        /// </summary>
        private static ObjectTurn CreateAbilityResultTurn(BattleEvent curEvent)
        {
            var eventResult = curEvent as BattleEventAbilityResult;
            if (eventResult == null)
                throw new InvalidCastException("curEvent not BattleEventAbilityResult event");

            // Damage is wrapped in a one-element list, or passed as null when absent. Heal is sent
            // only when it is positive, so a heal of 0 or less is left unset.
            var action = new AbilityResultAction(eventResult.TargetId,
                eventResult.AbilityId,
                eventResult.Result,
                eventResult.Damage != null ? new List<Damage> { eventResult.Damage } : null,
                eventResult.Heal > 0 ? eventResult.Heal : default(int?),
                eventResult.AbilityInstanceId,
                eventResult.EmitterId);

            var unitAction = new BaseAction(BaseAction.Types.Type.ABILITY_RESULT);
            unitAction.SetExtension(AbilityResultAction.Ext, action);
            return new ObjectTurn(eventResult.UnitId, unitAction, (float)eventResult.Time);
        }

        /// <summary>
        /// Builds a USE_ABILITY turn. A target object takes precedence over a target position.
        /// </summary>
        private static ObjectTurn CreateAbilityUseTurn(BattleEvent curEvent)
        {
            var eventUse = curEvent as BattleEventAbilityUse;
            if (eventUse == null)
                throw new InvalidCastException("curEvent not BattleEventAbilityUse event");

            UseAbilityAction action;
            if (eventUse.Target.TargetObject != null)
            {
                action = new UseAbilityAction(eventUse.AbilityId, eventUse.Target.TargetObject.Id, null);
            }
            else if (eventUse.Target.TargetPos != Vector2d.zero)
            {
                // Coordinates are rounded half to even before the int cast, so (3.6, -1.5) becomes
                // (4, -2). A position exactly at zero counts as no position.
                var targetPos = new Pair((int)Math.Round(eventUse.Target.TargetPos.x),
                    (int)Math.Round(eventUse.Target.TargetPos.y));
                action = new UseAbilityAction(eventUse.AbilityId, null, targetPos);
            }
            else
            {
                // With neither a target object nor a non-zero position, Pair.DefaultInstance is
                // sent as the position instead of null.
                action = new UseAbilityAction(eventUse.AbilityId, null, Pair.DefaultInstance);
            }

            var unitAction = new BaseAction(BaseAction.Types.Type.USE_ABILITY);
            unitAction.SetExtension(UseAbilityAction.Ext, action);
            return new ObjectTurn(eventUse.UnitId, unitAction, (float)eventUse.Time);
        }

        /// <summary>
        /// Builds a BUFF turn listing each modifier key with its value narrowed to float.
        /// </summary>
        private static ObjectTurn CreateAbilityBuffTurn(BattleEvent curEvent)
        {
            var eventBuff = curEvent as BattleEventAbilityBuff;
            if (eventBuff == null)
                throw new InvalidCastException("curEvent not BattleEventAbilityBuff event");

            var buffList = new List<BuffModifier>();
            foreach (var buffEntry in eventBuff.Modifiers)
            {
                buffList.Add(new BuffModifier(buffEntry.Key, (float)buffEntry.Value));
            }

            // An event with no modifiers sends null instead of an empty list.
            var action = new BuffAbilityAction(eventBuff.TargetId, eventBuff.AbilityId, buffList.Count == 0 ? null : buffList);
            var unitAction = new BaseAction(BaseAction.Types.Type.BUFF);
            unitAction.SetExtension(BuffAbilityAction.Ext, action);
            return new ObjectTurn(eventBuff.UnitId, unitAction, (float)eventBuff.Time);
        }

        /// <summary>
        /// Builds a UNIT_CREATE turn. It carries the spawn position, narrowed from double to float,
        /// with the prototype, side, caster and static flag.
        /// </summary>
        private static ObjectTurn CreateUnitCreateTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventUnitCreate;
            if (eventClass == null)
                throw new InvalidCastException("curEvent not BattleEventUnitCreate event");
            
            var action = new UnitCreateAction((float) eventClass.CurPos.x, (float) eventClass.CurPos.y, eventClass.ProtoId, eventClass.Side, eventClass.CasterId, eventClass.IsStatic);
            var unitAction = new BaseAction(BaseAction.Types.Type.UNIT_CREATE);
            unitAction.SetExtension(UnitCreateAction.Ext, action);

            return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
        }

        /// <summary>
        /// Builds a MOVE_BEGIN turn. Position, direction and speed are narrowed from double to
        /// float, and the teleport flag is passed through.
        /// </summary>
        private static ObjectTurn CreateMoveBeginTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventMoveBegin;
            if (eventClass == null)
                throw new InvalidCastException("curEvent not BattleEventMoveBegin event");

            var action = new MoveBeginAction((float) eventClass.CurPos.x, (float) eventClass.CurPos.y, (float) eventClass.Dir.x, (float) eventClass.Dir.y, (float) eventClass.Speed, eventClass.Teleport);
            var unitAction = new BaseAction(BaseAction.Types.Type.MOVE_BEGIN);
            unitAction.SetExtension(MoveBeginAction.Ext, action);

            return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
        }

        /// <summary>
        /// Builds a MOVE_DONE turn holding the final position as floats and the teleport flag.
        /// </summary>
        private static ObjectTurn CreateMoveDoneTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventMoveDone;
            if (eventClass == null)
                throw new InvalidCastException("curEvent not BattleEventMoveDone event");

            var action = new MoveDoneAction((float) eventClass.CurPos.x, (float) eventClass.CurPos.y, eventClass.Teleport);
            var unitAction = new BaseAction(BaseAction.Types.Type.MOVE_DONE);
            unitAction.SetExtension(MoveDoneAction.Ext, action);

            return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
        }

        /// <summary>
        /// Builds a UNIT_DEATH turn with no extension; the unit id and time on the turn are its
        /// only data.
        /// </summary>
        private static ObjectTurn CreateUnitDeathTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventUnitDeath;
            if (eventClass == null)
                throw new InvalidCastException("curEvent not BattleEventUnitDeath event");

            var unitAction = new BaseAction(BaseAction.Types.Type.UNIT_DEATH);
            return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
        }
        
        /// <summary>
        /// Builds a UNIT_MAX_HEALTH turn that carries the unit's new maximum health in its
        /// extension.
        /// </summary>
        private static ObjectTurn CreateUnitMaxHealthChangedTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventUnitMaxHealthChanged;
            if (eventClass == null)
                throw new InvalidCastException("curEvent not BattleEventUnitMaxHealthChanged event");

            var unitAction = new BaseAction(BaseAction.Types.Type.UNIT_MAX_HEALTH);
            var healthChangedAction = new UnitMaxHealthChangedAction(eventClass.MaxHealth);
            unitAction.SetExtension(UnitMaxHealthChangedAction.Ext, healthChangedAction);
            
            return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
        }

        /// <summary>
        /// Builds a SHOW_CUSTOM_EFFECT turn. The unit id appears both on the turn and inside the
        /// action, next to the effect type.
        /// </summary>
        private static ObjectTurn CreateShowCustomEffectTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventShowCustomEffect;
            if (eventClass == null)
            {
                throw new InvalidCastException("curEvent not BattleEventShowCustomEffect event");
            }

            var unitAction = new BaseAction(BaseAction.Types.Type.SHOW_CUSTOM_EFFECT);
            var effectAction = new ShowCustomEffectAction(eventClass.UnitId, eventClass.EffectType);
            unitAction.SetExtension(ShowCustomEffectAction.Ext, effectAction);

            return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
        }

        /// <summary>
        /// WAIT_ACTION belongs to no unit, so the turn uses object id -1. Only the time is read
        /// from the event; there is no downcast, so this factory never throws.
        /// </summary>
        private static ObjectTurn CreateWaitTurn(BattleEvent curEvent)
        {
            var action = new BaseAction(BaseAction.Types.Type.WAIT_ACTION);
            return new ObjectTurn(-1, action, (float) curEvent.Time);
        }

		/// <summary>
		/// Builds a UNIT_DESTROY turn with no extension, carrying only the unit id and the time.
		/// </summary>
		private static ObjectTurn CreateUnitDestroyTurn(BattleEvent curEvent)
		{
		    var eventClass = curEvent as BattleEventUnitDestroy;
		    if (eventClass == null)
		    {
		        throw new InvalidCastException("curEvent not BattleEventUnitDeath event");
		    }

		    var unitAction = new BaseAction(BaseAction.Types.Type.UNIT_DESTROY);
		    return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
		}
		
	    /// <summary>
	    /// A global debuff applies to a side rather than to a unit, so the turn uses object id -1.
	    /// </summary>
	    private static ObjectTurn CreateSetGlobalDebuffTurn(BattleEvent curEvent)
	    {
	        var eventClass = curEvent as BattleEventSetGlobalDebuff;
	        if (eventClass == null)
	        {
	            throw new InvalidCastException("curEvent not BattleEventSetGlobalDebuff event");
	        }
	        
	        // The multiplier is narrowed from the event's numeric type to float for the action.
	        var action = new SetGlobalDebuffAction(eventClass.DebuffedSide, (float)eventClass.Multiplier);
	        var unitAction = new BaseAction(BaseAction.Types.Type.SET_GLOBAL_DEBUFF);
	        unitAction.SetExtension(SetGlobalDebuffAction.Ext, action);
             
            return new ObjectTurn(-1, unitAction, (float) eventClass.Time);
	    }

		/// <summary>
		/// Builds a CHANGE_ZONE turn with object id -1 holding the wave number and side.
		/// GetLastPassedWave reads these turns back to find the highest wave.
		/// </summary>
		private static ObjectTurn CreateChangeZoneTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventChangeZone;
            if (eventClass == null)
            {
                throw new InvalidCastException("curEvent not BattleEventChangeZone event");
            }

            var action = new ChangeZoneAction(eventClass.WaveNum, eventClass.Side);
            var unitAction = new BaseAction(BaseAction.Types.Type.CHANGE_ZONE);
            unitAction.SetExtension(ChangeZoneAction.Ext, action);
             
            return new ObjectTurn(-1, unitAction, (float) eventClass.Time);
        }

		/// <summary>
		/// Builds a DROP_ABILITY turn. The unit id travels inside the action with the object
		/// ability id, while the turn itself uses object id 0.
		/// </summary>
		private static ObjectTurn CreateDropAbilityTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventDropAbility;
            if (eventClass == null)
            {
                throw new InvalidCastException("curEvent not BattleEventDropAbility event");
            }

            var action = new DropAbilityAction(eventClass.ObjectAbilityId, eventClass.UnitId);
            var unitAction = new BaseAction(BaseAction.Types.Type.DROP_ABILITY);
            unitAction.SetExtension(DropAbilityAction.Ext, action);
             
            return new ObjectTurn(0, unitAction, (float) eventClass.Time);
        }

		/// <summary>
		/// Builds an ABILITY_RESULT_BEGIN turn. It chooses the target the same way as
		/// CreateAbilityUseTurn: a target object first, then a non-zero position rounded half to
		/// even. When neither is present, both are left null instead of sending a default position.
		/// </summary>
		private static ObjectTurn CreateAbilityResultBeginTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventAbilityResultBegin;
            if (eventClass == null)
            {
                throw new InvalidCastException("curEvent not BattleEventAbilityResultBegin event");
            }

            int? targetObjectId = null;
            Pair targetPos = null;
            
            if (eventClass.Target.TargetObject != null)
            {
                targetObjectId = eventClass.Target.TargetObject.Id;
            }
            else if (eventClass.Target.TargetPos != Vector2d.zero)
            {
                targetPos = new Pair((int)Math.Round(eventClass.Target.TargetPos.x),(int)Math.Round(eventClass.Target.TargetPos.y));
            }

            var action = new AbilityResultBeginAction(eventClass.AbilityId, targetObjectId, targetPos);
            var unitAction = new BaseAction(BaseAction.Types.Type.ABILITY_RESULT_BEGIN);
            unitAction.SetExtension(AbilityResultBeginAction.Ext, action);
             
            return new ObjectTurn(eventClass.UnitId, unitAction, (float) eventClass.Time);
        }

		/// <summary>
		/// Builds an ABILITY_RESULT_END turn. Unlike the other ability turns here, it is attributed
		/// to the target id rather than the acting unit. The ability id and ability instance id are
		/// carried in the action.
		/// </summary>
		private static ObjectTurn CreateAbilityResultEndTurn(BattleEvent curEvent)
        {
            var eventClass = curEvent as BattleEventAbilityResultEnd;
            if (eventClass == null)
            {
                throw new InvalidCastException("curEvent not BattleEventAbilityResultDone event");
            }

            var action = new AbilityResultEndAction(eventClass.TargetId, eventClass.AbilityId, eventClass.AbilityInstanceId);
            var unitAction = new BaseAction(BaseAction.Types.Type.ABILITY_RESULT_END);
            unitAction.SetExtension(AbilityResultEndAction.Ext, action);
             
            return new ObjectTurn(eventClass.TargetId, unitAction, (float) eventClass.Time);
        }
    }
}
