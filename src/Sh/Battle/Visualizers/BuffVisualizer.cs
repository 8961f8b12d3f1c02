/*
 * Applies only the health part of a buff action, changing the unit's health by each HEALTH
 * modifier, and finishes at once.
 */
using UnityEngine;
using Sh.ServerInteraction;

namespace Sh.Battle.Visualizers
{
    internal class BuffVisualizer : IBattleVisualizer
    {
        private BattleUnit _targetUnit;
        private BuffAbilityAction _action;

        internal BuffVisualizer(BattleUnit targetUnit, BuffAbilityAction action)
        {
            _targetUnit = targetUnit;
            _action = action;
        }

        public void Update(float dt) {}

        public bool IsComplete()
        {
            return true;
        }

        public void OnEnter()
        {
            foreach (var modifier in _action.ModifiersList)
            {
                if (modifier.Stat == Settings.UnitStat.HEALTH)
                {
                    // Values are rounded to the nearest integer, with halves going to even; for
                    // example, 12.5 gives 12 and -3.6 gives -4.
                    _targetUnit.ChangeHealth(Mathf.RoundToInt(modifier.Value));
                }
            }
        }

        public void OnExit() {}
    }
}
