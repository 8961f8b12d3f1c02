/*
 * Builds the view of a unit that joins the battle. It finds the unit's description by prototype
 * id, among the summons or among the battle objects. It then places the unit at its converted
 * logical position and hands it to the battle controller. All the work happens in OnEnter, so the
 * visualizer reports complete at once and its updates do nothing. CreateUnit is static, so a unit
 * view can be built without a create action.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Battle.View;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// Puts a unit that enters the battle on the scene, from the battle's objects or, for a
    /// summon, from its summons.
    /// </summary>
    public class UnitCreateVisualizer : IBattleVisualizer
    {
        private readonly BattleController _battleController;
        private readonly IList<BattleObject> _battleObjectsData;
        private readonly IList<BattleInitialState.Types.Summon> _summonsData;
        private readonly UnitCreateAction _action;
        private readonly int _unitId;

        public UnitCreateVisualizer(BattleController battleController, IList<BattleObject> battleObjectsData,
            IList<BattleInitialState.Types.Summon> summonsData, UnitCreateAction action, int unitId)
        {
            _battleController = battleController;
            _battleObjectsData = battleObjectsData;
            _summonsData = summonsData;
            _action = action;
            _unitId = unitId;
        }

        public void OnEnter()
        {
            // A caster id marks the new unit as a summon; this one flag both picks the summons
            // list and is passed on as the summon flag.
            var summon = _action.HasCasterId;
            // Both lookups take the first entry whose id matches the prototype id; a summon's
            // entry is unwrapped to its object before the data is read.
            var data = summon
                ? _summonsData.Where(s => s.Object.Id == _action.ProtoId).Select(s => s.Object).FirstOrDefault()
                : _battleObjectsData.FirstOrDefault(o => o.Id == _action.ProtoId);
            if (data == null)
            {
                Utils.Log.Logger.Error("UnitCreateVisualizer: no data for unit " + _unitId + " (proto " + _action.ProtoId + ")");
                // With no matching data no unit is created, yet IsComplete still returns true, so
                // the turn goes on without the unit.
                return;
            }

            // The unit counts as an enemy whenever its side differs from the friendly side, and
            // the weapon flag is always true on this path.
            var unit = CreateUnit(_unitId, data.Unit, data.AbilitiesList, _action.Side, true,
                _action.Side != _battleController.GetFriendlySide(), summon, _action.IsStatic,
                _battleController.BattleUiEffectsPool, _battleController.GetData().InitialState.ModifiersList);
            unit.transform.position = CoordinatesConverter.LogicToPhysical(_action.XPos, _action.YPos);
            _battleController.AddUnit(unit);
        }

        public void Update(float dt)
        {
        }

        public bool IsComplete()
        {
            return true;
        }

        public void OnExit()
        {
        }

        /// <summary>
        /// Makes a unit's view: a game object with its shadow and the unit component, set up from
        /// the unit's data.
        /// </summary>
        public static BattleUnit CreateUnit(int id, ServerInteraction.BattleUnit unit, IList<BattleObject.Types.ObjectAbility> abilities,
            BattleObject.Types.Side side, bool withWeapon, bool enemy, bool summon = false, bool isStatic = false,
            BattleUiEffectsPool pool = null, ReadOnlyCollection<BattleModifier> initialStateModifiersList = null)
        {
            var gameObject = new GameObject("unit_" + id);
            var shadow = new GameObject(BattleUnit.ShadowObjectId);
            // With worldPositionStays false the shadow keeps its local values, so it sits at zero
            // offset under the unit object.
            shadow.transform.SetParent(gameObject.transform, false);

            var battleUnit = gameObject.AddComponent<BattleUnit>();
            battleUnit.Init(id, unit, abilities, side, enemy, summon, isStatic, withWeapon, pool, initialStateModifiersList);
            return battleUnit;
        }
    }
}
