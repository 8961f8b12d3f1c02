/*
 * Turns each action of a battle turn into a visualizer object that plays it back, choosing by the
 * action's Type and reading the matching typed extension. The factory holds the battle controller
 * and the battle object and summon data it was built with, and passes them to the visualizers that
 * need them. Several branches also act at once on the controller or UI, such as showing cast
 * effects, switching zones or setting debuffs, so those effects happen when the visualizer is
 * created, not when it is run. When there is nothing to play, one of the shared EmptyVisualizer
 * instances is returned in place of null.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Battle.Visualizers
{
    public class VisualizersFactory
    {
        private readonly BattleController _battleController;
        private readonly IList<BattleObject> _battleObjectsData;
        /// <summary>
        /// Summon data from the initial battle state; only the unit creation branch uses it,
        /// together with the battle objects list.
        /// </summary>
        private readonly IList<BattleInitialState.Types.Summon> _summonsData;

        public VisualizersFactory(BattleController battleController, IList<BattleObject> battleObjectsData, IList<BattleInitialState.Types.Summon> summonsData)
        {
            _battleController = battleController;
            _battleObjectsData = battleObjectsData;
            _summonsData = summonsData;
        }

        public TurnVisualizer CreateForTurn(BattleTurn turn)
        {
            return new TurnVisualizer(turn, this);
        }

        /// <summary>
        /// Returns a visualizer for one action of the given turn; the turn supplies the acting
        /// object's id and its time. Unknown types are logged as errors and, like NO_ACTION, yield
        /// the warning empty visualizer. Branches that cast a looked-up object to IVisualizerTarget
        /// or BattleUnit yield the silent one when the cast fails.
        /// </summary>
        public IBattleVisualizer CreateForAction(BaseAction action, BattleTurn turn)
        {
            switch (action.Type)
            {
                case BaseAction.Types.Type.UNIT_CREATE:
                    var extension1 = action.GetExtension(UnitCreateAction.Ext);
                    return new UnitCreateVisualizer(_battleController, _battleObjectsData, _summonsData, extension1, turn._data.ObjectId);
                // Move begin and move done share MoveVisualizer: the begin extension goes in the
                // second argument and the done extension in the third, with the other left null.
                case BaseAction.Types.Type.MOVE_BEGIN:
                    var extension2 = action.GetExtension(MoveBeginAction.Ext);
                    return new MoveVisualizer(_battleController.GetUnitById(turn._data.ObjectId), extension2, null);
                case BaseAction.Types.Type.MOVE_DONE:
                    var extension3 = action.GetExtension(MoveDoneAction.Ext);
                    return new MoveVisualizer(_battleController.GetUnitById(turn._data.ObjectId), null, extension3);
                case BaseAction.Types.Type.NO_ACTION:
                    return EmptyVisualizer.WithWarningInstance;
                case BaseAction.Types.Type.WAIT_ACTION:
                    return new WaitActionVisualizer(_battleController);
                // The cast effect is shown immediately at a logic point computed from the current
                // zone number, x = 20 * ZoneNum + 9 and y = 0, so zone 2 gives x = 49 before
                // conversion to physical coordinates.
                case BaseAction.Types.Type.USE_ABILITY:
                    var battleObject = _battleController.GetObjectById(turn._data.ObjectId);
                    var extension4 = action.GetExtension(UseAbilityAction.Ext);
                    var ability1 = battleObject.GetAbility(extension4.AbilityId);
                    if (ability1.Ability.CastEffectPrefab != null)
                    {
                        var xPos = 20f * _battleController.UI.ZoneNum + 9f;
                        Battle.View.BattleFxHelper.ShowEffectOnTarget(new PointTarget(CoordinatesConverter.LogicToPhysical(xPos, 0), _battleController.GetEffectsParent()), ability1.Ability.CastEffectPrefab, false, battleObject.IsDefender);
                    }
                    // The target is the object named by TargetId when the extension has one,
                    // otherwise a fixed point at TargetPos; an object that is not an
                    // IVisualizerTarget leaves target null, and the silent empty visualizer is
                    // returned.
                    IVisualizerTarget target;
                    if (extension4.HasTargetId)
                        target = _battleController.GetObjectById(extension4.TargetId) as IVisualizerTarget;
                    else
                        target = new PointTarget(CoordinatesConverter.LogicToPhysical(extension4.TargetPos.X, extension4.TargetPos.Y), _battleController.GetEffectsParent());

                    if (target != null)
                        return new UseAbilityVisualizer(target, battleObject, extension4);
                    return EmptyVisualizer.SilentInstance;
                // The artifact effect and the result prefab are shown right away, and the returned
                // visualizer only plays sound and vibration. Without an ability, the sound stays
                // empty and the vibration stays null.
                case BaseAction.Types.Type.ABILITY_RESULT_BEGIN:
                    var ownerObject =  _battleController.GetObjectById(turn._data.ObjectId);
                    var extension5 = action.GetExtension(AbilityResultBeginAction.Ext);
                    var ability2 = ownerObject.GetAbility(extension5.AbilityId);
                    string sound = ability2 == null ? string.Empty : ability2.GetRandomLandSound();
                    VibroPattern? vibroPattern = ability2?.GetVibroPattern();

                    if (ability2 != null)
                    {
                        if (ability2.ArtifactIconId != null)
                            Battle.View.BattleFxHelper.ShowArtifactEffect(ownerObject as BattleUnit, ability2.ArtifactIconId, ability2.ArtifactRarity);

                        if (ability2.Ability.AbilityResultPrefab != null)
                        {
                            // Unlike USE_ABILITY, a target object is cast to BattleUnit here, and
                            // when neither a target id nor a position is present no result effect
                            // is shown.
                            IVisualizerTarget resultTarget = null;
                            if (extension5.HasTargetId)
                                resultTarget = _battleController.GetObjectById(extension5.TargetId) as BattleUnit;
                            else if (extension5.HasTargetPos)
                                resultTarget = new PointTarget(CoordinatesConverter.LogicToPhysical(extension5.TargetPos.X, extension5.TargetPos.Y), _battleController.GetEffectsParent());

                            if (resultTarget != null)
                                Battle.View.BattleFxHelper.ShowEffectOnTarget(resultTarget, ability2.Ability.AbilityResultPrefab, false, false);
                        }
                    }

                    // Four outcomes: sound and vibration play together through a SpawnVisualizer,
                    // either one alone gets its own visualizer, and neither gives the silent empty
                    // visualizer.
                    if (!string.IsNullOrEmpty(sound) && vibroPattern != null)
                    {
                        var spawnVisualizer = new SpawnVisualizer();
                        spawnVisualizer.Add(new PlaySoundVisualizer(sound));
                        spawnVisualizer.Add(new VibroVisualizer(vibroPattern.Value));
                        return spawnVisualizer;
                    }
                    if (vibroPattern != null)
                        return new VibroVisualizer(vibroPattern.Value);
                    if (!string.IsNullOrEmpty(sound))
                        return new PlaySoundVisualizer(sound);

                    return EmptyVisualizer.SilentInstance;
                // The acting object is the turn's object; the emitter is looked up only when the
                // extension carries EmitterId and stays null otherwise.
                case BaseAction.Types.Type.ABILITY_RESULT:
                    var visualizedBattleObject1 = _battleController.GetObjectById(turn._data.ObjectId);
                    var extension6 = action.GetExtension(AbilityResultAction.Ext);
                    IVisualizedBattleObject emitterObject = null;
                    if (extension6.HasEmitterId)
                        emitterObject = _battleController.GetObjectById(extension6.EmitterId);
                    var battleBattleObject = _battleController.GetObjectById(extension6.TargetId);
                    var visualizerTarget1 = battleBattleObject as IVisualizerTarget;
                    if (visualizerTarget1 != null)
                        return new AbilityResultVisualizer(visualizerTarget1, visualizedBattleObject1, emitterObject, extension6);
                    return EmptyVisualizer.SilentInstance;
                case BaseAction.Types.Type.UNIT_DEATH:
                    var unitDeath = _battleController.GetUnitById(turn._data.ObjectId);
                    return new UnitDeathVisualizer(unitDeath);
                // A buff is only visualized on a BattleUnit target; other objects get the silent
                // empty visualizer.
                case BaseAction.Types.Type.BUFF:
                    var extension7 = action.GetExtension(BuffAbilityAction.Ext);
                    var visualizedObject = _battleController.GetObjectById(extension7.TargetId);
                    var unit = visualizedObject as BattleUnit;
                    if (unit != null)
                        return new BuffVisualizer(unit, extension7);
                    return EmptyVisualizer.SilentInstance;
                // The zone switch happens now, in the factory. With a side given, max health is
                // dropped for the opposite side only, so Side = ATTACKER drops it for DEFENDER,
                // and a ChangeZoneVisualizer is returned; with NOBODY both sides are dropped and
                // nothing is played.
                case BaseAction.Types.Type.CHANGE_ZONE:
                    var extension8 = action.GetExtension(ChangeZoneAction.Ext);
                    _battleController.ChangeZone(extension8.ZoneNum);
                    if (extension8.Side != BattleObject.Types.Side.NOBODY)
                    {
                        var side = extension8.Side == BattleObject.Types.Side.ATTACKER ? BattleObject.Types.Side.DEFENDER : BattleObject.Types.Side.ATTACKER;
                        _battleController.UI.DropMaxHealth(side);

                        return new ChangeZoneVisualizer(extension8.ZoneNum, turn._data.Time);
                    }
                    _battleController.UI.DropMaxHealth(BattleObject.Types.Side.ATTACKER);
                    _battleController.UI.DropMaxHealth(BattleObject.Types.Side.DEFENDER);
                    return EmptyVisualizer.SilentInstance;
                // The ability is read from the object with id 0, not from the unit, using
                // ObjectAbilityId. Its spell icon comes from the portal spell table when the
                // source type is PORTAL and from the regular spell table otherwise.
                case BaseAction.Types.Type.DROP_ABILITY:
                    var extension9 = action.GetExtension(DropAbilityAction.Ext);
                    var unitById = _battleController.GetObjectById(extension9.UnitId) as BattleUnit;
                    var abilityId = extension9.ObjectAbilityId;
                    var objectById = _battleController.GetObjectById(0);
                    var ability3 = objectById.GetAbility(abilityId);
                    var spellIconName = (ability3.SourceType != BattleObject.Types.AbilitySourceType.PORTAL) ? DataHelper.Spells.GetSpellByAbilityId(ability3.Ability.Id).Icon : DataHelper.Spells.GetPortalSpellByAbilityId(ability3.Ability.Id).Icon;
                    return new DropAbilityVisualizer(abilityId, unitById, spellIconName, _battleController.UI);
                case BaseAction.Types.Type.ABILITY_RESULT_END:
                    var extension10 = action.GetExtension(AbilityResultEndAction.Ext);
                    var battleObject2 = _battleController.GetObjectById(extension10.TargetId);
                    var visualizerTarget2 = battleObject2 as IVisualizerTarget;
                    if (visualizerTarget2 != null)
                        return new AbilityEndVisualizer(visualizerTarget2, extension10);
                    return EmptyVisualizer.SilentInstance;
                case BaseAction.Types.Type.UNIT_DESTROY:
                    var unitById2 = _battleController.GetUnitById(turn._data.ObjectId);
                    return new UnitDestroyVisualizer(unitById2);
                // Sets the global debuff on the UI immediately; the returned visualizer plays
                // nothing.
                case BaseAction.Types.Type.SET_GLOBAL_DEBUFF:
                    var extension11 = action.GetExtension(SetGlobalDebuffAction.Ext);
                    _battleController.UI.SetGlobalDebuff(extension11.DebuffedSide, extension11.Multiplier);
                    return EmptyVisualizer.SilentInstance;
                case BaseAction.Types.Type.UNIT_MAX_HEALTH:
                    var extension12 = action.GetExtension(UnitMaxHealthChangedAction.Ext);
                    var unitById3 = _battleController.GetUnitById(turn._data.ObjectId);
                    return new UnitMaxHealthChangedVisualizer(unitById3, extension12.MaxHealth);
                case BaseAction.Types.Type.SHOW_CUSTOM_EFFECT:
                    var extension13 = action.GetExtension(ShowCustomEffectAction.Ext);
                    var unitById4 = _battleController.GetUnitById(turn._data.ObjectId);
                    return new ShowCustomEffectVisualizer(unitById4, extension13.Type);
                default:
                    Logger.Error("unknown action type : " + action.Type);
                    return EmptyVisualizer.WithWarningInstance;
            }
        }

        /// <summary>
        /// Builds a log line for an action, starting from a generic time, object and type line and
        /// replacing it with a detailed one for ability use and ability results. For BUFF it logs
        /// one extra line per modifier before the generic line.
        /// </summary>
        private void LogVisualizer(BaseAction action, BattleTurn turn)
        {
            var str = string.Format("{0}: Object {1} action {2}", turn._data.Time, turn._data.ObjectId, action.Type);
            switch (action.Type)
            {
                case BaseAction.Types.Type.USE_ABILITY:
                    var battleObject = _battleController.GetObjectById(turn._data.ObjectId);
                    var extension1 = action.GetExtension(UseAbilityAction.Ext);
                    var ability = battleObject.GetAbility(extension1.AbilityId);
                    str = string.Format("{0}: Object {1} use ability id {2} with type {3} on target {4}", turn._data.Time, turn._data.ObjectId, ability.Ability.Id, ability.Ability.Type, extension1.HasTargetId ? extension1.TargetId.ToString() : extension1.TargetPos.ToString());
                    break;
                case BaseAction.Types.Type.ABILITY_RESULT:
                    var extension2 = action.GetExtension(AbilityResultAction.Ext);
                    var visualizedBattleObject = _battleController.GetObjectById(turn._data.ObjectId);
                    var visualizedBattleObject2 = _battleController.GetObjectById(extension2.TargetId);
                    var unit = visualizedBattleObject2 as BattleUnit;
                    var battleUnitAbility = visualizedBattleObject.GetAbility(extension2.AbilityId);
                    // When the target is not a BattleUnit, its health is taken as int.MaxValue for
                    // the HP figures below.
                    var health = unit == null ? int.MaxValue : unit.Health;
                    string str2;
                    if (extension2.Result == AbilityResultAction.Types.Result.HEAL)
                    {
                        // Heal text gets a plus sign only for positive values: a heal of 15 on 40
                        // health gives "+15HP. Target HP : 55".
                        str2 = (extension2.HealValue <= 0 ? string.Empty : "+") + extension2.HealValue + "HP. Target HP : " + (health + extension2.HealValue);
                    }
                    else
                    {
                        // Damage entries are summed, and the critical flag is set if any entry is
                        // critical. For example, 30 and 20 with the second critical and target
                        // health 100 give "-50HP(crit). Target HP : 50".
                        var num = 0;
                        var flag = false;
                        foreach (var damage in extension2.DamagesList)
                        {
                            num += damage.Value;
                            if (damage.Critical && !flag)
                                flag = true;
                        }

                        str2 = (num <= 0 ? string.Empty : "-") + num + "HP";
                        if (flag)
                            str2 += "(crit)";
                        str2 = str2 + ". Target HP : " + (health - num);
                    }
                    str = string.Format("{0}: Object {1} apply ability id {2} with type {3} on target {4} with result {5}: {6}", turn._data.Time, turn._data.ObjectId, battleUnitAbility.Ability.Id, battleUnitAbility.Ability.Type, extension2.TargetId, extension2.Result, str2);
                    break;
                case BaseAction.Types.Type.BUFF:
                    var extension3 = action.GetExtension(BuffAbilityAction.Ext);
                    foreach (var modifiers in extension3.ModifiersList)
                    {
                        var str3 = string.Format("{0}: Object {1} set buff for stat {2}:{3} on unit {4}", turn._data.Time, turn._data.ObjectId, modifiers.Stat, modifiers.Value, extension3.TargetId);
                        Logger.Log(str3);
                    }
                    break;
            }
            Logger.Log(str);
        }
    }
}
