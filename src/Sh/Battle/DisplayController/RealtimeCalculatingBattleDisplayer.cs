/*
 * Runs the battle simulation live on the client while displaying it. Each fixed step advances the
 * calculator, and each event it raises that maps to an object turn is recorded and queued for
 * display through AddTurn. The done event is kept for building the final result. Once the
 * calculator is no longer in progress, the finalizer packs the recorded turns, powers, stats and
 * final unit healths into a client result. Further methods stage a crusade transition: they queue
 * zone-change and walk-back turns and spawn a chest or the next wave of defenders at their
 * starting positions.
 */
using System.Collections.Generic;
using System.Linq;
using BattleEmulation;
using Sh.Battle.Visualizers;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using BattleObject = Sh.ServerInteraction.BattleObject;


namespace Sh.Battle.DisplayController
{
    public class RealtimeCalculatingBattleDisplayer : BattleDisplayer
    {
        private readonly BattleCalculator _battleCalculator;
        private BattleEventBattleDone _battleDoneEvent;
        private readonly List<ObjectTurn> _turnsObject;

        private BattleResult _battleResult;

        public RealtimeCalculatingBattleDisplayer(VisualizersFactory visualizersFactory, BattleTimer timer, BattleCalculator battleCalculator) :
            base(visualizersFactory, timer)
        {
            _turnsObject = new List<ObjectTurn>();
            _battleCalculator = battleCalculator;
            // Subscribe before BeginBattle so that any event raised from the start of the battle
            // onward reaches OnBattleEvent and is recorded.
            _battleCalculator.BattleEvents.OnEventAdded += OnBattleEvent;
            _battleCalculator.BeginBattle();
        }


        protected override void InnerFixedUpdate(float dt)
        {
            // Runs one simulation step per fixed update, so the battle advances at the fixed-step
            // rate rather than the frame rate. Events raised here are handled by OnBattleEvent.
            _battleCalculator.Process();
        }

        protected override bool InnerIsComplete()
        {
            return !_battleCalculator.BattleInProgress();
        }

        protected override BattleFinalizer InnerCreateBattleFinalizer()
        {
            // Final healths come from the stored done event. Attacker entries go first, then
            // defender entries, each tagged with its side and keyed by the dictionary key.
            List<ClientBattleResult.Types.UnitHealth> unitHealths = new List<ClientBattleResult.Types.UnitHealth>();
            foreach (var battleUnitHealth in _battleDoneEvent.AttackerResultHealths)
            {
                unitHealths.Add(
                    new ClientBattleResult.Types.UnitHealth(battleUnitHealth.Key, BattleObject.Types.Side.ATTACKER,
                        battleUnitHealth.Value.Value));
            }

            foreach (var battleUnitHealth in _battleDoneEvent.DefenderResultHealths)
            {
                unitHealths.Add(
                    new ClientBattleResult.Types.UnitHealth(battleUnitHealth.Key, BattleObject.Types.Side.DEFENDER,
                        battleUnitHealth.Value.Value));
            }

            var result = new ClientBattleResult(_battleDoneEvent.Result,
                _turnsObject,
                _battleCalculator.GetAttackersPower(),
                _battleCalculator.GetDefendersPower(),
                _battleCalculator.GetBattleResult().Stats,
                unitHealths);
            // Crusade battles get a finalizer that also receives this displayer; every other
            // battle type gets a plain finalizer wrapping the client result.
            if (_battleCalculator.BattleType == BattleType.CRUSADE_BATTLE_TYPE)
            {
                return new BattleFinalizer.CrusadeBattleFinalizer(result, this);
            }
            return new BattleFinalizer.WithClientResult(result);
        }

        /// <summary>
        /// An event that maps to an object turn is kept in _turnsObject for the final result and
        /// also queued for display. An event that yields no turn is assigned through an as-cast to
        /// _battleDoneEvent, which the finalizer reads.
        /// </summary>
        private void OnBattleEvent(BattleEvent battleEvent)
        {
            var turnObject = BattleHelper.GenerateObjectTurn(battleEvent);
            if (turnObject != null)
            {
                _turnsObject.Add(turnObject);
                AddTurn(new BattleTurn(turnObject));
                return;
            }

            _battleDoneEvent = battleEvent as BattleEventBattleDone;
        }

        public void FakeMoveToNextCrusadeFight()
        {
            const int BACKGROUND_LOCATION_ID = 1;
            _battleCalculator.CopyLocationRules(BACKGROUND_LOCATION_ID);
            // All staged turns are timed from the current battle time. The first is a zone change
            // on object 0 for the attacker side.
            float curTime = _timer.GetTimeFromStart();
            BaseAction baseAction = new BaseAction(BaseAction.Types.Type.CHANGE_ZONE);
            baseAction.SetExtension(ChangeZoneAction.Ext, new ChangeZoneAction(BACKGROUND_LOCATION_ID, BattleObject.Types.Side.ATTACKER));
            AddTurn(new BattleTurn(new ObjectTurn(0, baseAction, curTime)));

            // Only units that are alive and flagged Initial walk back; the other units get no
            // turns.
            var aliveUnits = _battleCalculator.GetAttackerUnits().Where(u => u.IsAlive() && u.Initial);
            
            foreach (var unit in aliveUnits)
            {
                Vector2d beginPos = _battleCalculator.GetUnitBeginBattlePos(unit.Side, unit.Role);
                // The direction is the normalized vector to the unit's starting position. Each
                // component is rounded to four decimals, and a component within double.Epsilon of
                // zero is set to 0.
                Vector2d dirTmp = beginPos - unit.CurPos;
                Vector2d dir = dirTmp.normalized;
                dir = new Vector2d(System.Math.Abs(dir.x) > double.Epsilon ? System.Math.Round(dir.x, 4) : 0,
                    System.Math.Abs(dir.y) > double.Epsilon ? System.Math.Round(dir.y, 4) : 0);
                double distance = (beginPos - unit.CurPos).magnitude;
                // Travel time is distance divided by speed. Example: from (2, 0) to (5, 4) the
                // offset is (3, 4), the distance is 5 and the direction is (0.6, 0.8); at speed 2
                // the move takes 2.5.
                double moveDt = distance / unit.MoveSpeed;

                baseAction = new BaseAction(BaseAction.Types.Type.MOVE_BEGIN);
                baseAction.SetExtension(MoveBeginAction.Ext, new MoveBeginAction((float)unit.CurPos.x, (float)unit.CurPos.y, (float)dir.x, (float)dir.y, (float)unit.MoveSpeed, null));
                AddTurn(new BattleTurn(new ObjectTurn(unit.Id, baseAction, curTime)));

                baseAction = new BaseAction(BaseAction.Types.Type.MOVE_DONE);
                baseAction.SetExtension(MoveDoneAction.Ext, new MoveDoneAction((float)beginPos.x, (float)beginPos.y, false));
                // The arrival turn is stamped at curTime plus the travel time, so in the example
                // above it lands 2.5 after the move begins.
                AddTurn(new BattleTurn(new ObjectTurn(unit.Id, baseAction, curTime + (float)moveDt)));
            }

            
        }

        public GameObject SpawnCrusadeChest(GameObject prefab)
        {
            // The chest appears at the defenders' melee starting spot, converted from logic to
            // physical coordinates, with no rotation.
            var position = _battleCalculator.GetUnitBeginBattlePos(BattleObject.Types.Side.DEFENDER, WeaponRole.MELEE_ROLE);
            return Object.Instantiate(prefab, CoordinatesConverter.LogicToPhysical((float) position.x, (float) position.y), Quaternion.identity);
        }

        public IList<GameObject> SpawnNextWaveUnits(IList<Sh.ServerInteraction.BattleUnit> units)
        {
            var spawnedUnits = new List<GameObject>();
            foreach (var unit in units)
            {
                var weapon = BattleCalculator.GetCurrentWeapon(unit, DataHelper.AbilityData);
                var tier = DataHelper.EquipmentData.GetEquipmentTier(weapon.TierId);
                // Each unit is placed at the defender starting position for the role of its
                // current weapon's tier, so units that share a role share a spot. The returned
                // list follows the input order.
                var position = _battleCalculator.GetUnitBeginBattlePos(BattleObject.Types.Side.DEFENDER, tier.WeaponRole);
                BattleUnit battleUnit = UnitCreateVisualizer.CreateUnit(unit.SourceId, unit,
                    new List<BattleObject.Types.ObjectAbility>(), BattleObject.Types.Side.DEFENDER,
                    true, true);
                battleUnit.transform.position = CoordinatesConverter.LogicToPhysical((float) position.x, (float) position.y);
                spawnedUnits.Add(battleUnit.gameObject);
            }
            return spawnedUnits;
        }
    }
}
