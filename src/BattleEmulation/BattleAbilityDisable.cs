/*
 * Process disables a living, non-dying unit and applies the effect, returning false otherwise.
 * Stop resets the unit to Idle only when no other unstopped DISABLE effect remains, then pulls the
 * end time to now.
 */
using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Keeps the unit in the Disabled state until the last disable on it ends.
    /// </summary>
    public class BattleAbilityDisable : BattleUnitAbility
    {
        public override bool Process()
        {
            if (!_unit.IsAlive() || _unit.IsDying())
                return false;

            _unit.SetCurState(BattleObjectState.Disabled);
            _battleEffectAbility.Apply();
            return true;
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
                return;

            var otherDisables = _unit.GetEffectAbilitiesByType(Ability.Types.Type.DISABLE)
                .Any(e => e != _battleEffectAbility && !e.Stopped);
            // Idle is set only from Disabled, so a state the unit entered meanwhile is left as it
            // is.
            if (!otherDisables && _unit.IsDisabled())
            {
                _unit.SetCurState(BattleObjectState.Idle);
            }

            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }
    }
}
