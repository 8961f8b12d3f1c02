/*
 * The screen gets the ability's id, icon and the killed unit's scene position in one step on
 * enter, and the visualizer is complete at once, so it never holds up its turn.
 */
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// A killed enemy dropped a spell: its button flies out from where the unit stood.
    /// </summary>
    public class DropAbilityVisualizer : IBattleVisualizer
    {
        private readonly int _objectAbilityId;
        private readonly BattleUnit _unit;
        private readonly string _iconId;
        private readonly BattleScreen _screen;

        public DropAbilityVisualizer(int objectAbilityId, BattleUnit unit, string iconId, BattleScreen screen)
        {
            _objectAbilityId = objectAbilityId;
            _unit = unit;
            _iconId = iconId;
            _screen = screen;
        }

        public void OnEnter()
        {
            // With no unit, the button starts from the scene's origin.
            _screen.DropAbilityButton(_objectAbilityId, _unit != null ? _unit.GetPhysicalPosition() : Vector3.zero, _iconId);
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
    }
}
