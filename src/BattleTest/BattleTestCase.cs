#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BattleEmulation;
using Sh;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using AbilityResultAction =
    Sh.ServerInteraction.AbilityResultAction;
using BaseAction =
    Sh.ServerInteraction.BaseAction;
using UseAbilityAction =
    Sh.ServerInteraction.UseAbilityAction;
using Logger =
    Sh.Utils.Log.Logger;
using BattleObject =
    BattleEmulation.BattleObject;
using BattleUnit =
    BattleEmulation.BattleUnit;

#endregion

namespace BattleTest
{
    /// <summary>
    /// Base for one battle test case. Subclasses fill the unit lists, then react to each battle
    /// event in ExecuteTest and end the case through Finish or an Assert helper.
    /// </summary>
    public abstract class BattleTestCase
    {
        /// <summary>
        /// Tolerance for the float and double AssertEqual and AssertNotEqual overloads. Values
        /// closer than 0.001 count as equal, so 1.0004 equals 1.0 and 1.002 does not.
        /// </summary>
        private const double _floatingPointTolerance = 0.001;

        private bool _isTestDataSet;
        private bool _hasFailed;
        private BattleCalculator _battleCalculator;
        private FieldInfo _defencesListField;
        private FieldInfo _snailsListField;
        private List<BattleObject> _battleObjects = new List<BattleObject>();
        private Action _onCaseCompleted;
        protected List<StartCustomBattleRequest.Types.CustomBattleUnit> AttackerUnits;
        protected List<StartCustomBattleRequest.Types.CustomBattleUnit> DefenderUnits;
        protected BattleEvent CurrentBattleEvent;
        protected bool IsPassedOnTimeOut;
        /// <summary>
        /// Starts as a relative limit in battle seconds. On the first event, Execute adds the
        /// battle time at that moment, so 25 means 25 seconds after the first event seen.
        /// </summary>
        protected double TestTimeOut = 25;
        protected string TimeOutDescription = "Test timed out on execution";

        public bool IsPassed { get; protected set; }

        public string FailReason { get; protected set; }

        public string TestDescription { get; protected set; }

        protected abstract void SetBattleUnits();

        protected abstract void SetTestDescription();

        protected abstract void ExecuteTest();

        protected virtual void SetAdditionalData()
        {
        }

        protected virtual void OnTimeOut()
        {
        }

        /// <summary>
        /// Инициализирует поля, параметры боя и запускает бой
        /// </summary>
        public void Init(Action action)
        {
            SetTestDescription();
            AttackerUnits = new List<StartCustomBattleRequest.Types.CustomBattleUnit>();
            DefenderUnits = new List<StartCustomBattleRequest.Types.CustomBattleUnit>();
            SetBattleUnits();
            _onCaseCompleted += action;
            if (!CheckUnitSetup())
            {
                return;
            }

            var settings = new BattleTestSettings(AttackerUnits, DefenderUnits);

            BattleTestHelper.StartBattle(settings, StartBattle);
        }

        private void StartBattle(AttackResultResponse response)
        {
            // The full battle response is written to persistentDataPath each run, overwriting the
            // file from the previous case.
            File.WriteAllBytes(Application.persistentDataPath + "/battle.bytes", response.ToByteArray());
            var battle = response.Battle;

            _battleCalculator = BattleCalculator.InitBattleCalculator(battle, DataHelper.BattleDataProvider, null);
            // The handler is subscribed before AutoCalculateFight, so that every event the
            // calculation produces reaches Execute.
            _battleCalculator.BattleEvents.OnEventAdded += Execute;
            _battleCalculator.AutoCalculateFight();
        }

        private bool CheckUnitSetup()
        {
            if (IsUnitsCountExceedLimit(AttackerUnits) || IsUnitsCountExceedLimit(DefenderUnits))
            {
                // The message says "more than 6 units", but the limit is counted per wave. One
                // side may hold more than 6 units in total if they are spread over several waves.
                Finish(false, "Attacker or Defender side has more than 6 units");
                return false;
            }

            // The empty check runs after the wave limit check, so an empty side reports the "Not
            // enough units" reason.
            if (AttackerUnits.Count == 0 || DefenderUnits.Count == 0)
            {
                Finish(false, "Not enough units for run. Use SetBattleUnits() to set up combatants.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// True as soon as any single WaveNum holds a seventh unit. Example: 6 units in wave 0 and
        /// 6 in wave 1 pass, but 7 in wave 0 fail.
        /// </summary>
        private bool IsUnitsCountExceedLimit(List<StartCustomBattleRequest.Types.CustomBattleUnit> units)
        {
            var waveCount = new Dictionary<int, int>();

            foreach (var unit in units)
            {
                if (waveCount.ContainsKey(unit.WaveNum))
                {
                    if (waveCount[unit.WaveNum] + 1 > 6)
                    {
                        return true;
                    }

                    waveCount[unit.WaveNum] += 1;
                }
                else
                {
                    waveCount.Add(unit.WaveNum, 1);
                }
            }

            return false;
        }

        /// <summary>
        /// Выполняет текущую битву. Вызывается после получения ивентов боя с сервера
        /// </summary>
        public void Execute(BattleEvent battleEvent)
        {
            // Set before any checks, so that GetTurn-based helpers and ExecuteTest see the event
            // that is being handled.
            CurrentBattleEvent = battleEvent;

            if (_battleCalculator == null)
            {
                Finish(false, "BattleCalculator is null!");
                return;
            }

            // One-time setup on the first event. It turns TestTimeOut into an absolute battle time
            // and lets a subclass read live battle state through SetAdditionalData.
            if (!_isTestDataSet)
            {
                TestTimeOut = GetBattleTime() + TestTimeOut;
                SetAdditionalData();
                _isTestDataSet = true;
            }

            // Exact type comparison, so a subclass of BattleEventBattleDone would not end the case
            // here.
            if (CurrentBattleEvent.GetType() == typeof(BattleEventBattleDone))
            {
                // A battle that ends without an earlier Finish counts as a pass only for cases
                // that set IsPassedOnTimeOut.
                if (IsPassedOnTimeOut)
                {
                    Finish(true);
                }
                else
                {
                    Finish(false, "Бой закончился, проверки не отработали по какой-то причине.");
                }

                return;
            }

            if (GetBattleTime() >= TestTimeOut)
            {
                // OnTimeOut may finish the case itself. If it passed, the default handling is
                // skipped. If it failed, the code falls through and Finish runs again, which only
                // adds to FailReason and logs a warning.
                OnTimeOut();
                if (IsPassed)
                {
                    return;
                }

                if (IsPassedOnTimeOut)
                {
                    Finish(true);
                }
                else
                {
                    Finish(false, TimeOutDescription);
                }

                return;
            }

            // Checks run only during the Fight state, or on a CHANGE_ZONE turn.
            if (_battleCalculator.CurBattleState == BattleCalculator.BattleState.Fight ||
                CheckCurrentBattleActionType(BaseAction.Types.Type.CHANGE_ZONE))
            {
                ExecuteTest();
            }
        }

        /// <summary>
        /// Завершает текущую батлтест-проверку вместе с объяснением неудачи.
        /// Code inspector suggests to mark this method virtual, but that is not a valid solution here. 
        /// Override method from correspond class instead.
        /// </summary>
        /// <param name="isPassed"> успешно ли была пройдена проверка </param>
        /// <param name="failReason"> причина неудачи проверки </param>
        protected void Finish(bool isPassed, string failReason)
        {
            // An empty reason is replaced, so a failed case never reports a blank FailReason.
            if (string.IsNullOrEmpty(failReason))
            {
                failReason += "No failReason specified! Tests should specify failReason!";
            }

            // Reasons accumulate, because FailReason is appended to rather than replaced.
            FailReason += failReason;
            Finish(isPassed);
        }

        /// <summary>
        /// Успешно/неуспешно завершает текущую батлтест-проверку.
        /// </summary>
        /// <param name="isPassed"> успешно ли была пройдена проверка </param> 
        /// Code inspector suggests to mark this method virtual, but that is not a valid solution here. 
        /// Override method from correspond class instead.
        protected void Finish(bool isPassed)
        {
            IsPassed = isPassed && !_hasFailed;
            _hasFailed |= !isPassed;

            // Unsubscribing stops further events from reaching Execute after the result is
            // decided. The calculator is null when unit setup failed before the battle started.
            if (_battleCalculator != null)
            {
                _battleCalculator.BattleEvents.OnEventAdded -= Execute;
            }

            // The completion callback fires at most once. Any later Finish call only updates
            // IsPassed, which never returns to passed after a failure, and logs a warning.
            if (_onCaseCompleted != null)
            {
                _onCaseCompleted.Invoke();
                _onCaseCompleted = null;
            }
            else
            {
                Logger.Warning("Called Finish multiple times");
            }
        }

        // MOBS AND UNITS CREATION METHODS //

        /// <summary>
        /// Добавляет на указанную сторону моба с указанным ID и заданным уровнем.
        /// </summary>
        /// <param name="side"> Сторона, на которую добавляем моба </param>
        /// <param name="mobId"> ID моба для добавления </param>
        /// <param name="mobLevel"> Уровень моба для добавления </param>
        /// <param name="waveNum"> Этап боя в который моб появится </param>
        protected void AddMob(Side side, int mobId, int mobLevel, int waveNum = 0)
        {
            if (side == Side.ATTACKER)
            {
                AttackerUnits.Add(BattleTestHelper.CreateMob(mobId, mobLevel, waveNum));
            }
            else
            {
                DefenderUnits.Add(BattleTestHelper.CreateMob(mobId, mobLevel, waveNum));
            }
        }

        /// <summary>
        /// Добавляет на указанную сторону моба с указанным ID и заданным уровнем.
        /// </summary>
        /// <param name="side"> Сторона, на которую добавляем юнита </param>
        /// <param name="stat"> Характиристики юнита (Уровень и интеллект и т.д.) </param>
        /// <param name="itmes"> Лист с предметами юнита</param>
        /// <param name="abilities"> Лист со способностями юнита </param>
        /// <param name="waveNum"> Этап боя в который юнит появится </param>
        protected void AddUnit(Side side, string stat, string itmes, string abilities, int waveNum = 0)
        {
            if (side == Side.ATTACKER)
            {
                AttackerUnits.Add(BattleTestHelper.CreateUnit(stat, itmes, abilities, waveNum));
            }
            else
            {
                DefenderUnits.Add(BattleTestHelper.CreateUnit(stat, itmes, abilities, waveNum));
            }
        }

        // BATTLE ACCESS METHODS //

        /// <summary>
        /// Возвращает все объекты боя(враги, юниты, башни).
        /// </summary>
        protected List<BattleObject> GetAllBattleObjects()
        {
            // The same list instance is cleared and refilled on every call. A list returned
            // earlier changes with the next call, so callers must not keep it.
            _battleObjects.Clear();
            if (_defencesListField == null)
            {
                // Reads private calculator fields by name through reflection, caching the
                // FieldInfo. If the field is renamed, GetField returns null and the GetValue call
                // below throws.
                _defencesListField = _battleCalculator.GetType().GetField("_defenceObjectsList",
                    BindingFlags.NonPublic | BindingFlags.Instance);
            }

            if (_snailsListField == null)
            {
                _snailsListField = _battleCalculator.GetType().GetField("_snailsList",
                    BindingFlags.NonPublic | BindingFlags.Instance);
            }

            var enemyList = (List<BattleDefenceObject>) _defencesListField.GetValue(_battleCalculator);
            var snailsList = (List<SnailUnit>) _snailsListField.GetValue(_battleCalculator);

            _battleObjects.AddRange(enemyList.Cast<BattleObject>().ToList());
            _battleObjects.AddRange(snailsList.Cast<BattleObject>().ToList());
            // Both player objects are included, so player spells and abilities are found by Id
            // lookups and by ability validation.
            _battleObjects.Add(_battleCalculator.PlayerBattleObject);
            _battleObjects.Add(_battleCalculator.DefenderPlayerBattleObject);
            _battleObjects.AddRange(_battleCalculator.GetActiveBattleUnitList().Cast<BattleObject>().ToList());
            return _battleObjects;
        }

        // UNIT ACCESS METHODS //

        /// <summary>
        /// Возвращает, добавлен ли юнит в бой.
        /// </summary>
        /// <param name="unitId"> ID проверяемого юнита </param>
        protected bool UnitExist(int unitId)
        {
            return !(GetActiveUnit(unitId) == null);
        }

        /// <summary>
        /// Возвращает, жив ли юнит.
        /// </summary>
        /// <param name="unitId"> ID проверяемого юнита </param>
        protected bool UnitAliveAndActive(int unitId)
        {
            // Looks the unit up twice. This costs one extra scan of the active list.
            return GetActiveUnit(unitId) != null && GetActiveUnit(unitId).IsAlive();
        }

        /// <summary>
        /// Получает время боя.
        /// </summary>
        protected double GetBattleTime()
        {
            return _battleCalculator.BattleTime;
        }

        /// <summary>
        /// Возвращает юнита по id из списка юнитов для добавления.
        /// </summary>
        /// <param name="unitId"> ID искомого юнита </param>
        protected BattleUnit GetUnitToAdd(int unitId)
        {
            return _battleCalculator.GetUnitsToAddList().Find(u => u.Id == unitId);
        }

        /// <summary>
        /// Возвращает список активных юнитов.
        /// </summary>
        protected List<BattleUnit> GetActiveUnits()
        {
            return _battleCalculator.GetActiveBattleUnitList();
        }

        /// <summary>
        /// Возвращает активного юнита по ID
        /// </summary>
        /// <param name="unitId"> ID искомого юнита </param>
        protected BattleUnit GetActiveUnit(int unitId)
        {
            return _battleCalculator.GetActiveBattleUnitList().Find(u => u.Id == unitId);
        }

        /// <summary>
        /// Возвращает множитель урона юнита.
        /// </summary>
        /// <param name="unitId"> ID искомого юнита </param>
        protected double GetUnitDamageMultipler(int unitId)
        {
            //Проверяем, что юнит, моб или здание защиты есть 
            ValidateParameters(unitId, -1, -1);

            var unit = GetActiveUnit(unitId);

            // When the unit is missing, validation has already failed the case. PositiveInfinity
            // is returned so no ordinary multiplier comparison can pass by accident.
            return unit == null ? double.PositiveInfinity : GetBuffDamageMultiplier(unit);
        }

        private double GetBuffDamageMultiplier(BattleUnit unit)
        {
            // The multiplier is additive. A base of 1 plus buffs of 0.2 and 0.3 gives 1.5.
            var multiplier = 1d; // if no multiplier buff found - multiplier = 1
            unit.InvokeForEachEffectAbilityOfType(Sh.Settings.Ability.Types.Type.BUFF, effectAbility =>
            {
                var entry = effectAbility.AbilityData.AbilityEntry.GetExtension(BuffAbilityEntry.Ext);
                if (entry.HasDamageMultiplier)
                {
                    multiplier += entry.DamageMultiplier;
                }
            });

            return multiplier;
        }

        /// <summary>
        /// Возвращает характеристики юнита.
        /// </summary>
        /// <param name="unitId"> ID искомого юнита </param>
        /// <param name="stat"> Характиристика, которую ищем (Здоровье, базовый урон и тд.) </param>
        protected double GetUnitCurStat(int unitId, UnitStat stat)
        {
            // Проверяем, что юнит, моб или здание защиты есть 
            if (!ValidateParameters(unitId, -1, -1))
            {
                // A return of 0 only means the case has already been failed with a "not found"
                // reason. It is not a real stat value.
                return 0;
            }

            return GetActiveUnit(unitId).GetCurStat(stat);
        }

        protected double GetUnitFullStat(int unitId, UnitStat stat)
        {
            // Проверяем, что юнит, моб или здание защиты есть 
            if (!ValidateParameters(unitId, -1, -1))
            {
                return 0;
            }

            return GetActiveUnit(unitId).GetFullStat(stat);
        }

        /// <summary>
        /// Возвращает результат отработки способности. Лечение - просто количество вылеченных хп.
        /// Атака - сумма всех дамагов, которые эта атака нанесла.
        /// </summary>
        protected bool GetAbilityResult(int abilityId, out int value)
        {
            // -1 means "any" for the caster and the target throughout the ability helpers.
            return GetUnitAbilityResultOnTarget(-1, abilityId, -1, out value);
        }

        /// <summary>
        /// Возвращает результат отработки способности на цели. Лечение - просто количество вылеченных хп.
        /// Атака - сумма всех дамагов, которые эта атака нанесла этой цели.
        /// </summary>
        protected bool GetAbilityResultOnTarget(int abilityId, int targetId, out int value)
        {
            return GetUnitAbilityResultOnTarget(-1, abilityId, targetId, out value);
        }

        /// <summary>
        /// Возвращает результат отработки способности. Лечение - просто количество вылеченных хп.
        /// Атака - сумма всех дамагов, которые эта атака нанесла.
        /// </summary>
        protected bool GetUnitAbilityResultOnTarget(int unitId, int abilityId, int targetId, out int value)
        {
            // Stays 0 whenever the method returns false.
            value = 0;
            if (!CheckAbility(BaseAction.Types.Type.ABILITY_RESULT, unitId, abilityId, targetId))
            {
                return false;
            }

            var turn = GetTurn();
            var result = turn.Action.GetExtension(AbilityResultAction.Ext);
            if (result == null)
            {
                return false;
            }

            if (result.Result == AbilityResultAction.Types.Result.HEAL)
            {
                value = result.HealValue;
                return true;
            }

            if (result.Result == AbilityResultAction.Types.Result.HIT)
            {
                foreach (var damage in result.DamagesList)
                {
                    // Sums all damage entries of the hit. Damages of 10, 15 and 5 give 30.
                    value = value + damage.Value;
                }

                return true;
            }

            // Results other than HEAL and HIT yield false with a value of 0.
            return false;
        }

        protected bool UseSpell(int spellId, bool failOnNoSpell = true)
        {
            // Spells are matched by the ability Id from settings, but they are cast by the
            // per-object ObjectAbilityId.
            foreach (var spell in _battleCalculator.PlayerBattleObject.AbilitiesData)
            {
                if (spell.Ability.Id == spellId)
                {
                    return _battleCalculator.PlayerBattleObject.UseAbility(spell.ObjectAbilityId);
                }
            }

            if (failOnNoSpell)
            {
                // Failing here ends the case. Pass failOnNoSpell as false to probe for a spell
                // without failing.
                Finish(false, string.Format("No spell with {0} for player, should be added in portalSpells.json", spellId));
            }

            return false;
        }

        protected List<BattleEffectAbility> GetAbilitiesOnUnit(int unitId)
        {
            // Проверяем, что юнит, моб или здание защиты есть,
            var unit = GetActiveUnit(unitId);
            // The unit is fetched before validation, but it is used only after validation confirms
            // it exists.
            if (!ValidateParameters(unitId, -1, -1))
            {
                return null;
            }

            // Active effects come first, then pending ones, so an ability that is not yet applied
            // still counts.
            return unit.GetEffectAbilities().Concat(unit.GetPendingEffectAbilities()).ToList();
        }

        protected ObjectTurn GetObjectTurn(BattleEvent battleEvent)
        {
            return BattleHelper.GenerateObjectTurn(battleEvent);
        }

        protected ObjectTurn GetTurn()
        {
            // The current turn is always built from the last event in the calculator log, not from
            // the event argument.
            return GetObjectTurn(_battleCalculator.BattleEvents[_battleCalculator.BattleEvents.Count - 1]);
        }

        /// <summary>
        /// Возвращает, является ли текущий ход объекта ходом с заданным действием.
        /// </summary>
        protected bool ObjectPerformsAction(int objectId, BaseAction.Types.Type action)
        {
            var turn = GetTurn();
            return turn.ObjectId == objectId && turn.Action.Type == action;
        }

        /// <summary>
        /// Возвращает, является ли текущий ход хода являющегося заданным действием
        /// Например: CHANGE_ZONE
        /// </summary>
        protected bool CheckCurrentBattleActionType(BaseAction.Types.Type actionType)
        {
            return GetTurn().Action.Type == actionType;
        }

        /// <summary>
        /// Возвращает, делает ли юнит ход. Возвращает true также, если юнит мертв.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        protected bool UnitDoesSomething(int unitId)
        {
            // Death and creation turns count as "doing something" for every unit Id.
            if (GetTurn().Action.Type == BaseAction.Types.Type.UNIT_DEATH ||
                GetTurn().Action.Type == BaseAction.Types.Type.UNIT_CREATE)
            {
                return true;
            }

            return GetTurn().ObjectId == unitId;
        }

        /// <summary>
        /// Возвращает, применила ли способность на самого юнита.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// /// <param name="abilityId"> ID способности </param>
        protected bool UnitAppliedAbility(int unidId, int abilityId)
        {
            return UnitAppliedAbilityOnUnit(unidId, abilityId, -1);
        }

        /// <summary>
        /// Возвращает, применила ли способность на юнита.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// /// <param name="abilityId"> ID способности </param>
        protected bool AbilityAppliedOnUnit(int abilityId, int targetId)
        {
            return UnitAppliedAbilityOnUnit(-1, abilityId, targetId);
        }

        protected bool IsAbilityOnUnit(int unitId, int abilityid)
        {
            bool aboi = false; //аbilityIsOnUnit
            ValidateParameters(-1, abilityid, -1);

            // The effect list is rebuilt on each loop pass. A missing unit fails the case in
            // validation, and the ability is then reported as not on it.
            if (!ValidateParameters(unitId, -1, -1))
            {
                return false;
            }

            for (int i = 0; i <= GetAbilitiesOnUnit(unitId).Count - 1; i++)
            {
                // смотрим есть ли все способности юнита, а не только постоянные 
                if (GetAbilitiesOnUnit(unitId)[i].AbilityData.Ability.Id == abilityid)
                {
                    aboi = true; // Если способность есть, значение становится true;
                }
            }

            return aboi;
        }

        protected bool UnitAppliedAbilityOnUnit(int unitId, int abilityId, int targetId)
        {
            if (!CheckAbility(BaseAction.Types.Type.ABILITY_RESULT, unitId, abilityId, targetId))
            {
                return false;
            }

            var turn = GetTurn();
            var result = turn.Action.GetExtension(AbilityResultAction.Ext);
            // Only a HIT result counts. A HEAL result of the same ability returns false.
            if (result.Result == AbilityResultAction.Types.Result.HIT)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Возвращает, использовал ли юнит способность.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// /// <param name="abilityId"> ID способности</param>
        protected bool UnitUsesAbility(int unitId, int abilityId)
        {
            return CheckAbility(BaseAction.Types.Type.USE_ABILITY, unitId, abilityId, -1);
        }

        /// <summary>
        /// Возвращает, применил ли юнит способность.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// /// <param name="abilityId"> ID способности </param>
        protected bool UnitUsedAbility(int unitId, int abilityId)
        {
            return CheckAbility(BaseAction.Types.Type.ABILITY_RESULT, unitId, abilityId, -1);
        }

        /// <summary>
        /// Возвращает, применил ли юнит способность на определенную цель.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// /// <param name="abilityId"> ID способности </param>
        /// /// <param name="targetId"> ID цели способности </param>
        protected bool UnitUsedAbilityOnTarget(int unitId, int abilityId, int targetId)
        {
            return CheckAbility(BaseAction.Types.Type.ABILITY_RESULT, unitId, abilityId, targetId);
        }


        /// <summary>
        /// Возвращает, применена ли способность. Юнит не важен.
        /// </summary>
        /// <param name="abilityId"> ID способности </param>
        protected bool AbilityUsedOnUnit(int abilityId, int targetId)
        {
            return CheckAbility(BaseAction.Types.Type.ABILITY_RESULT, -1, abilityId, targetId);
        }

        /// <summary>
        /// Возвращает, применил ли юнит хоть какую-то способность.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        protected bool AnyAbilityUsedOnUnit(int targetId)
        {
            return CheckAbility(BaseAction.Types.Type.ABILITY_RESULT, -1, -1, targetId);
        }

        /// <summary>
        /// Проверяет, какую способность применил юнит (любую) в текущем ходе (абилка/атака).
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// <param name="abilityId"> Переменная, содержащая ID любой способности, или 0, если атака.
        /// Если юнит более не атакует - регистрирует способность как 0 </param>
        /// <returns> Возращает, применял ли юнит способность </returns>
        protected bool GetCurrentUnitAbility(int unitId, out int abilityId)
        {
            // The return value is ignored. abilityId stays 0 when the turn does not match, or when
            // no ability of the object has the turn's ObjectAbilityId.
            CheckAbility(BaseAction.Types.Type.ABILITY_RESULT, unitId, -1, -1, out abilityId);
            return abilityId != 0;
        }

        /// <summary>
        /// Проверяет, какую способность применил юнит в текущем ходе, и возвращает, применена ли она на определенную цель.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// <param name="abilityId"> ID определенной способности для проверки </param>
        protected bool GetUnitAbilityTarget(int unitId, int abilityId, out int targetId)
        {
            return GetUnitAbilityTarget(BaseAction.Types.Type.ABILITY_RESULT, unitId, abilityId, out targetId);
        }

        /// <summary>
        /// Проверяет, какую способность применил юнит в текущем ходе, и возвращает, применена ли она на определенную цель.
        /// </summary>
        /// <param name="unitId"> ID юнита, над которым выполняется проверка </param>
        /// <param name="abilityId"> ID определенной способности для проверки </param>
        protected bool GetUnitAbilityTarget(BaseAction.Types.Type actionType, int unitId, int abilityId, out int targetId)
        {
            return CheckAbility(actionType, unitId, abilityId, -1, out targetId);
        }

        // Общий метод для проверки, сделал ли юнит текущий ход с какой-либо способностью
        private bool CheckAbility(BaseAction.Types.Type actionType, int objectId, int checkAbility, int targetId)
        {
            int additionalInfo;
            return CheckAbility(actionType, objectId, checkAbility, targetId, out additionalInfo);
        }


        private bool CheckAbility(BaseAction.Types.Type actionType, int objectId, int checkAbility, int targetId,
            out int additionalInfo)
        {
            additionalInfo = 0;
            var turn = GetTurn();
            // Validation runs only while the battle is in progress, so an unknown Id can fail the
            // case as a side effect of a mere query.
            if (!_battleCalculator.BattleInProgress() || !ValidateParameters(objectId, checkAbility, targetId))
            {
                return false;
            }

            // -1 skips the caster filter. Otherwise the turn must belong to that object.
            if (objectId != -1 && turn.ObjectId != objectId)
            {
                return false;
            }

            if (actionType != turn.Action.Type)
            {
                return false;
            }


            BattleObject battleObj;
            if (objectId != -1)
            {
                // Both branches look up the same Id, because objectId equals turn.ObjectId
                // whenever it is not -1. The object can be null if the Id is not among the battle
                // objects.
                battleObj = GetAllBattleObjects().Find(o => o.Id == objectId);
            }
            else
            {
                battleObj = GetAllBattleObjects().Find(o => o.Id == turn.ObjectId);
            }

            switch (turn.Action.Type)
            {
                case BaseAction.Types.Type.USE_ABILITY:
                    var baseCastAction = turn.Action.GetExtension(UseAbilityAction.Ext);
                    return CheckAbilityAction(battleObj, baseCastAction.AbilityId, baseCastAction.TargetId, checkAbility, targetId,
                        out additionalInfo);
                case BaseAction.Types.Type.ABILITY_RESULT:
                    var baseResultAction = turn.Action.GetExtension(AbilityResultAction.Ext);
                    return CheckAbilityAction(battleObj, baseResultAction.AbilityId, baseResultAction.TargetId, checkAbility, targetId,
                        out additionalInfo);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Actions carry the per-object ObjectAbilityId. This method maps it back to the settings
        /// ability Id before comparing.
        /// </summary>
        private bool CheckAbilityAction(BattleObject battleObject, int currentAbilityId, int currentAbilityTargetId, int checkAbility, int checkTargetId,
            out int additionalInfo)
        {
            additionalInfo = 0;
            var objectAbilityId = -1;
            //если нам нужно возвращать ID способности, то возвращаем её
            if (checkAbility == -1)
            {
                foreach (var ability in battleObject.AbilitiesData)
                {
                    if (currentAbilityId == ability.ObjectAbilityId)
                    {
                        additionalInfo = ability.Ability.Id;
                    }
                }

                return checkTargetId == -1 || currentAbilityTargetId == checkTargetId;
            }

            // если нам нужно возвращать ID цели, то возвращаем её
            if (checkTargetId == -1)
            {
                // additionalInfo is set before any match test, so a caller may get a target Id
                // even when the method returns false.
                additionalInfo = currentAbilityTargetId;
            }

            var unit = battleObject as BattleUnit;

            //юниты всегда атакуют одной и той же способностью
            if (unit != null)
            {
                // A default attack is decided here alone. A match on the attack Id returns after
                // applying the target filter.
                var neededAbility = unit.GetDefaultAttackAbility();
                if (neededAbility.ObjectAbilityId == currentAbilityId)
                {
                    return checkAbility == neededAbility.Ability.Id &&
                           (checkTargetId == -1 || currentAbilityTargetId == checkTargetId);
                }
            }

            foreach (var ability in battleObject.AbilitiesData)
            {
                if (ability.Ability.Id == checkAbility)
                {
                    objectAbilityId = ability.ObjectAbilityId;
                    break;
                }
            }

            // If the object has no ability with that Id, objectAbilityId stays -1 and only matches
            // an action that also carries -1.
            return objectAbilityId == currentAbilityId && (checkTargetId == -1 || currentAbilityTargetId == checkTargetId);
        }

        /// <summary>
        /// Возвращает, находится ли число в интервале [lowerBoundns, upperBounds].
        /// </summary>
        protected bool IsInRange(double value, double lowerBoudns, double upperBounds)
        {
            return value <= upperBounds && value >= lowerBoudns;
        }

        /// <summary>
        /// Возвращает, верны ли ID юнита, способности, и цели, и завершает проверку неудачей в случае их неправильного значения.
        /// </summary>
        /// <param name="unitId"> ID юнита </param>
        /// <param name="abilityId"> ID способности </param>
        /// <param name="targetId"> ID цели </param>
        private bool ValidateParameters(int unitId, int abilityId, int targetId)
        {
            // Every check runs even after an earlier one fails, so all reasons are collected into
            // a single Finish call.
            bool condition = true;
            string failReason = string.Empty;

            //проверка юнита на существование
            if (unitId != -1)
            {
                bool hasFound = false;
                foreach (var unit in _battleCalculator.GetActiveBattleUnitList())
                {
                    if (unitId == unit.Id)
                    {
                        hasFound = true;
                        break;
                    }
                }

                if (!hasFound)
                {
                    condition = false;
                    failReason += String.Format("Unit with id {0} not found;", unitId);
                }
            }

            if (abilityId != -1)
            {
                // The ability may belong to any battle object or be any active unit's default
                // attack. It does not have to belong to the given unit.
                bool hasFound = GetAllBattleObjects().Any(bo => bo.AbilitiesData.Any(ability => ability.Ability.Id == abilityId)) ||
                                _battleCalculator.GetActiveBattleUnitList().Any(unit => unit.GetDefaultAttackAbility().Ability.Id == abilityId);

                if (!hasFound)
                {
                    condition = false;
                    failReason += String.Format("Ability with id {0} not found in current scenario;", abilityId);
                }
            }

            //проверяем цель на существование
            if (targetId != -1)
            {
                // Only active units count as targets. Players and defence objects are reported as
                // not found.
                bool hasFoundAnyAlive = false;
                foreach (var unit in _battleCalculator.GetActiveBattleUnitList())
                {
                    if (targetId == unit.Id)
                    {
                        hasFoundAnyAlive = true;
                    }
                }

                if (!hasFoundAnyAlive)
                {
                    condition = false;
                    failReason += String.Format("Target with id {0} not found;", targetId);
                }
            }

            // Checks that this ability belongs to this unit, either as its default attack or in
            // its AbilitiesData.
            if (unitId != -1 && abilityId != -1)
            {
                bool speciallyAttack = false;
                foreach (var unit in _battleCalculator.GetActiveBattleUnitList())
                {
                    if (unitId == unit.Id && speciallyAttack == false)
                    {
                        //проверка на атаку
                        if (abilityId == unit.GetDefaultAttackAbility().Ability.Id)
                        {
                            speciallyAttack = true;
                            break;
                        }

                        //проверка на сам ID
                        foreach (var ability in unit.AbilitiesData)
                        {
                            if (abilityId == ability.Ability.Id)
                            {
                                speciallyAttack = true;
                                break;
                            }
                        }
                    }
                }

                if (!speciallyAttack)
                {
                    condition = false;
                    failReason += String.Format("Ability with id {0} not found for unit {1};", abilityId, unitId);
                }
            }

            if (!condition)
            {
                // Validation fails the case directly, so every helper that validates can end the
                // test.
                Finish(false, failReason);
            }

            return condition;
        }

        /// <summary>
        /// Обрабатывает проверку, и закрывает её в случае, если finishOnSuccess = true.
        /// </summary>
        /// <param name="condition"> То, истина ли условие, которое проверяется </param>
        /// <param name="description">Баг-репорт</param>
        /// <param name="finishOnSuccess"> Закрывает случай в случае успеха </param>
        private bool ProcessAssert(bool condition, string description, bool finishOnSuccess)
        {
            if (condition)
            {
                // A passing assert leaves the case running unless finishOnSuccess is set. A
                // failing assert always ends it.
                if (finishOnSuccess)
                {
                    Finish(true);
                }

                return true;
            }
            else
            {
                // The battle time is appended to the reason so the failing moment can be traced.
                Finish(false, description + " в t: " + GetBattleTime());
                return false;
            }
        }

        /// <summary>
        /// Проверяет равенство двух чисел
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertEqual(int expected, int actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} == получили {1}", expected, actual);
            return ProcessAssert(expected == actual, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет равенство двух чисел с плавающей запятой
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertEqual(float expected, float actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} == получили {1}", expected, actual);
            return ProcessAssert(Math.Abs(expected - actual) < _floatingPointTolerance, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет равенство двух объектов типа double
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertEqual(double expected, double actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} == получили {1}", expected, actual);
            return ProcessAssert(Math.Abs(expected - actual) < _floatingPointTolerance, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет неравенство ожидаемого и фактического значения
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertNotEqual(int expected, int actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} != получили {1}", expected, actual);
            return ProcessAssert(expected != actual, description, finishOnSuccess);
        }

        ///<summary>
        /// Проверяет неверность равенства двух чисел с плавающей запятой
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertNotEqual(float expected, int actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} != получили {1}", expected, actual);
            // The int actual is widened to float before subtraction. Values that differ by exactly
            // 0.001 count as equal here.
            return ProcessAssert(Math.Abs(expected - actual) > _floatingPointTolerance, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет неверность равенства двух объектов типа double
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertNotEqual(double expected, double actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} != получили {1}", expected, actual);
            return ProcessAssert(Math.Abs(expected - actual) > _floatingPointTolerance, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет, что ожидаемое значение больше, чем фактическое
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertMore(int expected, int actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} > получили {1}", expected, actual);
            // The assert passes when expected is strictly greater than actual, following the
            // argument order.
            return ProcessAssert(expected > actual, description, finishOnSuccess);
        }

        ///<summary>
        /// Проверяет, что ожидаемое значение float больше, чем фактическое
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertMore(float expected, float actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} > получили {1}", expected, actual);
            return ProcessAssert(expected > actual, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет, что ожидаемое значение double больше, чем фактическое
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertMore(double expected, double actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} > получили {1}", expected, actual);
            return ProcessAssert(expected > actual, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет, что ожидаемое значение меньше, чем фактическое
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertLess(int expected, int actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} < получили {1}", expected, actual);
            return ProcessAssert(expected < actual, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет, что ожидаемое значение float меньше, чем фактическое
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertLess(float expected, float actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} < получили {1}", expected, actual);
            return ProcessAssert(expected < actual, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет, что ожидаемое значение double меньше, чем фактическое
        /// </summary>
        /// <param name="expected">ожидаемое значение</param>
        /// <param name="actual">фактическое значение</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertLess(double expected, double actual, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось {0} < получили {1}", expected, actual);
            return ProcessAssert(expected < actual, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет, что актуальное значение правда
        /// </summary>
        /// <param name="condition">Буль, который нужно проверить</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertTrue(bool condition, string description = "value", bool finishOnSuccess = false)
        {
            // The description passes through string.Format with no arguments, so braces in it must
            // be escaped or the call throws.
            description = string.Format(description + " ожидалось True, получили False");
            return ProcessAssert(condition, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет, что актуальное значение лежит в диапазоне [lower, upper].
        /// </summary>
        /// <param name="lower">Нижняя граница диапазона</param>
        /// <param name="upper">Верхняя граница диапазона</param>
        /// <param name="value">Параметр</param>
        /// <param name="description"> Обвинительный заключение в  случае неуспеха </param>
        /// <param name="finishOnSuccess">Закрывать случай, при успехе? </param>
        protected bool AssertInRange(double lower, double upper, double value, string description = "value", bool finishOnSuccess = false)
        {
            description = string.Format(description + " ожидалось на промежутке [{0}, {1}], но значение {2}", lower, upper, value);
            return ProcessAssert(value >= lower && value <= upper, description, finishOnSuccess);
        }

        /// <summary>
        /// Проверяет способность юнита и её цель, затем сравнивает фактическую цель с ожидаемой.
        /// </summary>
        protected bool AssertAbilityTarget(int unitId, int abilityId, int expectedTargetId, string description = "value",
            bool finishOnSuccess = false)
        {
            int actualTargetId;
            // When the unit did not use that ability this turn, the result is true and no assert
            // runs. Only a matching turn compares targets.
            return !GetUnitAbilityTarget(unitId, abilityId, out actualTargetId) ||
                   AssertEqual(expectedTargetId, actualTargetId, description, finishOnSuccess);
        }

        protected enum Side
        {
            ATTACKER = 1,
            DEFENDER = 2
        }

        /// <summary>
        /// Holds per-case state for a trigger ability and a follow-up ability. SetTriggered records
        /// the battle time at which the trigger was seen.
        /// </summary>
        protected class AbilityPair
        {
            public bool AbilityCasted;

            public AbilityPair(int triggerId, int abilityId)
            {
                TriggerId = triggerId;
                AbilityId = abilityId;
            }

            public int TriggerId { private set; get; }
            public int AbilityId { private set; get; }
            public bool TriggerCasted { private set; get; }
            public double TriggerCastTime { private set; get; }

            public void SetTriggered(double battleTime)
            {
                TriggerCasted = true;
                TriggerCastTime = battleTime;
            }
        }
    }
}
