/*
 * Replays a sequence of battle turns once to build per-unit statistics for both sides, plus the
 * list of spells the player object used. The public Calculate entry creates a Calculator. Its
 * GetBattleStatistics runs ResetCalculator to index the initial objects and summon templates,
 * feeds every turn through ProcessTurn into per-object UnitStats, and then converts those into
 * client statistic entries. Turns must arrive in battle order: a unit's stats exist only after its
 * UNIT_CREATE turn, and last-hit credit depends on the hits seen before its UNIT_DEATH turn. The
 * result is cached, so the turn sequence is enumerated on the first call only.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units.Power;
using Sh.Utils;

namespace BattleEmulation
{
public static class BattleStatistics
{
    public static ClientBattleStatistic Calculate(BattleInitialState initialState, IBattleDataProvider dataProvider, IEnumerable<ObjectTurn> turns)
    {
        // A fresh Calculator per call means no counters or indexes are shared between battles.
        return new Calculator(initialState, dataProvider, turns).GetBattleStatistics();
    }

    private class Calculator
    {
        private readonly BattleInitialState _initialState;
        private readonly IBattleDataProvider _dataProvider;
        private readonly IEnumerable<ObjectTurn> _turns;

        /// <summary>
        /// Null until the first GetBattleStatistics call finishes Calculate; afterwards it is
        /// returned as is.
        /// </summary>
        private ClientBattleStatistic _result;

        // Temp property, we must collect stats in class UnitStats until we pass information about death battle object.
        // It is required for know last hit source
        private Dictionary<int, UnitStats> _tmpUnitStats;
        /// <summary>
        /// Ability slot ids from USE_ABILITY turns of object 0, in turn order with repeats kept;
        /// they become the attacker's spell usages.
        /// </summary>
        private List<int> _playerAbilityUsages;  
        /// <summary>
        /// Initial objects keyed by id; if an id repeats, the last object in the list wins.
        /// </summary>
        private Dictionary<int, Sh.ServerInteraction.BattleObject> _initialObjectsIndex;
        /// <summary>
        /// Summon templates keyed by their own object id, which a create action refers to through
        /// its ProtoId.
        /// </summary>
        private Dictionary<int, Sh.ServerInteraction.BattleObject> _summonsObjectIndex;
        /// <summary>
        /// Maps a summoned object's runtime id to its template, so ability lookups and final stats
        /// for summons use the template's data.
        /// </summary>
        private Dictionary<int, Sh.ServerInteraction.BattleObject> _summonsProto;
        /// <summary>
        /// Wave number of the latest initial object created on each side; summons take their side's
        /// wave at the moment they appear.
        /// </summary>
        private Dictionary<Sh.ServerInteraction.BattleObject.Types.Side, int> _waveNumbers;

        public Calculator(BattleInitialState initialState, IBattleDataProvider dataProvider, IEnumerable<ObjectTurn> turns)
        {
            _initialState = initialState;
            _dataProvider = dataProvider;
            _turns = turns;
        }

        public ClientBattleStatistic GetBattleStatistics()
        {
            // Caching keeps _turns from being enumerated a second time.
            if (_result != null)
            {
                return _result;
            }

            Calculate();

            return _result;
        }

        private void Calculate()
        {
            // Rebuilds every index and counter, so Calculate always starts from empty state.
            ResetCalculator();

            foreach (var turn in _turns)
            {
                ProcessTurn(turn);
            }

            var unitsStatsIndex = CollectUnitsStats();
            // Only the attacker entry carries spell usages; the defender always gets null.
            var attackerStats = new ClientBattleStatistic.Types.BattleStatisticCharacterEntry(
                unitsStatsIndex[Sh.ServerInteraction.BattleObject.Types.Side.ATTACKER],
                GetSpellUsages()
            );
            var defenderStats = new ClientBattleStatistic.Types.BattleStatisticCharacterEntry(
                unitsStatsIndex[Sh.ServerInteraction.BattleObject.Types.Side.DEFENDER],
                null
            );
            _result = new ClientBattleStatistic(attackerStats, defenderStats);
        }

        private void ProcessTurn(ObjectTurn turn)
        {
            // Turn types not listed here change nothing.
            switch (turn.Action.Type)
            {
                case BaseAction.Types.Type.UNIT_CREATE:
                    ProcessUnitCreateTurn(turn.Action.GetExtension(UnitCreateAction.Ext), turn.ObjectId);
                    break;

                case BaseAction.Types.Type.ABILITY_RESULT:
                    ProcessAbilityResultTurn(turn.Action.GetExtension(AbilityResultAction.Ext), turn.ObjectId);
                    break;

                case BaseAction.Types.Type.UNIT_DEATH:
                    ProcessUnitDeathTurn(turn.ObjectId);
                    break;

                case BaseAction.Types.Type.USE_ABILITY:
                    // Object id 0 is treated as the player object, matching the lookup in
                    // GetSpellUsages.
                    if (turn.ObjectId == 0)
                    {
                        _playerAbilityUsages.Add(turn.Action.GetExtension(UseAbilityAction.Ext).AbilityId);
                    }
                    break;
            }
        }

        private void ProcessUnitDeathTurn(int objectId)
        {
            // Deaths of objects that never had a UNIT_CREATE turn are ignored.
            if (!_tmpUnitStats.ContainsKey(objectId)) return;

            if (_tmpUnitStats[objectId].LastHitSource != null)
            {
                var lastHitSource = _tmpUnitStats[objectId].LastHitSource.Value;
                // The last hitter is credited only if it is tracked itself.
                if (_tmpUnitStats.ContainsKey(lastHitSource))
                {
                    _tmpUnitStats[lastHitSource].LastHitCount++;
                }
            }

            // Clearing the source stops the same hit from being credited again on a later death
            // turn, unless the unit is hit anew, for example after a revive.
            _tmpUnitStats[objectId].LastHitSource = null;
        }

        private void ProcessAbilityResultTurn(AbilityResultAction ext, int objectId)
        {
            if (ext.DamagesList != null)
            {
                foreach (var damage in ext.DamagesList)
                {
                    // Entries with no damage type or a non-positive value change no counter.
                    if (damage.Type == DamageType.NONE || damage.Value <= 0) continue;

                    UnitStats hitTargetStats = null;
                    if (_tmpUnitStats.ContainsKey(ext.TargetId))
                    {
                        hitTargetStats = _tmpUnitStats[ext.TargetId];
                        _tmpUnitStats[ext.TargetId].DamageReceived[damage.Type] += damage.Value;

                        // An absorbed hit still adds to damage received, but it does not make its
                        // source the last hitter.
                        if (ext.Result != AbilityResultAction.Types.Result.ABSORB)
                        {
                            _tmpUnitStats[ext.TargetId].LastHitSource = objectId;
                        }
                    }

                    if (_tmpUnitStats.ContainsKey(objectId))
                    {
                        // Damage counts as dealt only against an untracked target or one on the
                        // other side. Example: an attacker hits a defender for 40 physical, so the
                        // defender receives 40 and the attacker deals 40. If the attacker hits a
                        // teammate instead, only the teammate's damage received grows.
                        if (hitTargetStats == null || _tmpUnitStats[objectId].Side != hitTargetStats.Side)
                        {
                            _tmpUnitStats[objectId].DamageDealt[damage.Type] += damage.Value;
                            if (damage.Critical && ext.Result != AbilityResultAction.Types.Result.ABSORB)
                            {
                                _tmpUnitStats[objectId].CriticalCount++;
                            }
                        }
                    }
                }
            }

            // Healing is credited to the acting object, not the target, and only once per result
            // however many damage entries it held.
            if (ext.HealValue > 0 && _tmpUnitStats.ContainsKey(objectId))
            {
                _tmpUnitStats[objectId].HealthRestored += ext.HealValue;
            }

            // A dodge is credited to the target, not the acting object.
            if (ext.Result == AbilityResultAction.Types.Result.DODGE && _tmpUnitStats.ContainsKey(ext.TargetId))
            {
                _tmpUnitStats[ext.TargetId].DodgeCount++;
            }

            Sh.ServerInteraction.BattleObject.Types.ObjectAbility objAbility = null;
            // Summons resolve the ability slot against their template, because their runtime id is
            // not in the initial object index.
            if (_summonsProto.ContainsKey(objectId))
            {
                objAbility = _summonsProto[objectId].AbilitiesList.FirstOrDefault(a => a.Id == ext.AbilityId);
            }
            else if (_initialObjectsIndex.ContainsKey(objectId))
            {
                objAbility = _initialObjectsIndex[objectId].AbilitiesList.FirstOrDefault(a => a.Id == ext.AbilityId);
            }
            if (objAbility != null && objAbility.Ability != null)
            {
                var ability = _dataProvider.AbilityData.GetAbilityById(objAbility.Ability.AbilityId);
                // A REVIVE ability adds to the caster's count only when the result is NONE; any
                // other result value adds nothing.
                if (ability.Type == Sh.Settings.Ability.Types.Type.REVIVE && ext.Result == AbilityResultAction.Types.Result.NONE && _tmpUnitStats.ContainsKey(objectId))
                {
                    _tmpUnitStats[objectId].ReviveCount++;
                }
            }
        }

        private void ProcessUnitCreateTurn(UnitCreateAction ext, int objectId)
        {
            // A unit created again under the same id gets fresh stats that replace the old ones.
            var unitStats = new UnitStats {Side = ext.Side};

            if (_initialObjectsIndex.ContainsKey(objectId))
            {
                var obj = _initialObjectsIndex[objectId];
                var waveNum = obj.WaveNum;
                // The side used here is read from the object, not from the action.
                _waveNumbers[obj.Side] = waveNum;
                unitStats.WaveNum = waveNum;
            }

            if (ext.HasCasterId)
            {
                // A caster id marks a summon; the dictionary indexer throws if ProtoId has no
                // template in the initial state.
                _summonsProto[objectId] = _summonsObjectIndex[ext.ProtoId];
                unitStats.IsSummon = true;
                // Example: once a defender with WaveNum 2 has been created, a later defender
                // summon also gets WaveNum 2.
                unitStats.WaveNum = _waveNumbers[ext.Side];
            }

            _tmpUnitStats[objectId] = unitStats;
        }
        
        private void ResetCalculator()
        {
            // Both sides start at wave 0, so a summon created before any initial object of its
            // side reports wave 0.
            _waveNumbers = new Dictionary<Sh.ServerInteraction.BattleObject.Types.Side, int>
            {
                { Sh.ServerInteraction.BattleObject.Types.Side.ATTACKER, 0 },
                { Sh.ServerInteraction.BattleObject.Types.Side.DEFENDER, 0 }
            };
            _initialObjectsIndex = new Dictionary<int, Sh.ServerInteraction.BattleObject>();
            foreach (var obj in _initialState.ObjectsList)
            {
                _initialObjectsIndex[obj.Id] = obj;
            }
            _summonsObjectIndex = new Dictionary<int, Sh.ServerInteraction.BattleObject>();
            foreach (var summon in _initialState.SummonsList)
            {
                _summonsObjectIndex[summon.Object.Id] = summon.Object;
            }
            _summonsProto = new Dictionary<int, Sh.ServerInteraction.BattleObject>();
            _tmpUnitStats = new Dictionary<int, UnitStats>();
            _playerAbilityUsages = new List<int>();
        }

        private Dictionary<Sh.ServerInteraction.BattleObject.Types.Side, List<ClientBattleStatistic.Types.BattleStatisticUnit>> CollectUnitsStats()
        {
            var result = new Dictionary<Sh.ServerInteraction.BattleObject.Types.Side, List<ClientBattleStatistic.Types.BattleStatisticUnit>>
            {
                { Sh.ServerInteraction.BattleObject.Types.Side.ATTACKER, new List<ClientBattleStatistic.Types.BattleStatisticUnit>() },
                { Sh.ServerInteraction.BattleObject.Types.Side.DEFENDER, new List<ClientBattleStatistic.Types.BattleStatisticUnit>() }
            };

            foreach (var kv in _tmpUnitStats)
            {
                var objectId = kv.Key;
                Sh.ServerInteraction.BattleObject obj = null; 
                // Summons are resolved through their template first, so the id reported for a
                // summon is the template's id, and several summons of one template share it.
                if (_summonsProto.ContainsKey(objectId))
                    obj = _summonsProto[objectId];
                else if (_initialObjectsIndex.ContainsKey(objectId))
                    obj = _initialObjectsIndex[objectId];
                
                // Objects without unit data are left out of the statistics.
                if (obj == null || !obj.HasUnit || !_tmpUnitStats.ContainsKey(objectId)) continue;

                var power = new BattleObjectPowerCalculator(obj, _dataProvider).Calculate();
                var fighter = 0;
                if (obj.Unit.Type == Sh.ServerInteraction.BattleUnit.Types.Type.UNIT)
                {
                    UnitStatValue statFighter = obj.Unit.BaseStatsList.FirstOrDefault(s => s.Type == UnitStat.FIGHTER);
                    if (statFighter != null)
                    {
                        // The cast truncates toward zero, so 3.7 becomes 3; non-UNIT types and
                        // units without the stat report 0.
                        fighter = (int) statFighter.Value;
                    }
                }

                var tmp = _tmpUnitStats[kv.Key];
                // Each unit is added to the list for the side recorded when it was created.
                result[tmp.Side].Add(
                    new ClientBattleStatistic.Types.BattleStatisticUnit(
                        obj.Id,
                        power,
                        fighter,
                        tmp.DamageDealt[DamageType.PHYSICAL], tmp.DamageDealt[DamageType.MAGICAL],
                        tmp.DamageReceived[DamageType.PHYSICAL], tmp.DamageReceived[DamageType.MAGICAL],
                        tmp.HealthRestored,
                        tmp.DodgeCount,
                        tmp.CriticalCount,
                        tmp.LastHitCount,
                        tmp.ReviveCount,
                        tmp.IsSummon,
                        tmp.WaveNum
                    )
                );
            }

            return result;
        }
        
        private IList<ClientBattleStatistic.Types.BattleStatisticSpellUsage> GetSpellUsages()
        {
            // Without an object 0 in the initial state, no spell usage list is produced, even if
            // usages were recorded.
            if (!_initialObjectsIndex.ContainsKey(0))
            {
                return null;
            }

            var playerObj = _initialObjectsIndex[0];
            var result = new List<ClientBattleStatistic.Types.BattleStatisticSpellUsage>();
            foreach (var abilityId in _playerAbilityUsages)
            {
                // Each recorded use yields one entry, so a spell cast three times appears three
                // times; ids without a matching slot are skipped.
                var objAbility = playerObj.AbilitiesList.FirstOrDefault(a => a.Id == abilityId);
                if (objAbility != null)
                {
                    result.Add(new ClientBattleStatistic.Types.BattleStatisticSpellUsage(
                        objAbility.Ability.AbilityId,
                        objAbility.SourceType
                    ));
                }
            }
            return result;
        }

        /// <summary>
        /// Mutable counters for one tracked object, filled while the turns are replayed.
        /// </summary>
        private class UnitStats
        {
            /// <summary>
            /// Only the physical and magical keys are preset, and these two are the ones read when
            /// the final unit entries are built.
            /// </summary>
            public readonly Dictionary<DamageType, int> DamageDealt = new Dictionary<DamageType, int> {{ DamageType.PHYSICAL, 0 }, { DamageType.MAGICAL, 0 }};
            public readonly Dictionary<DamageType, int> DamageReceived = new Dictionary<DamageType, int> {{ DamageType.PHYSICAL, 0 }, { DamageType.MAGICAL, 0 }}; 

            public bool IsSummon;
            public Sh.ServerInteraction.BattleObject.Types.Side Side;
            public int HealthRestored;
            public int DodgeCount;
            public int CriticalCount;
            public int LastHitCount;
            public int ReviveCount;
            /// <summary>
            /// Id of the object whose last non-absorbed damage hit this unit; it is cleared when
            /// the unit dies.
            /// </summary>
            public int? LastHitSource;
            public int WaveNum;
        }
    }
}
}
