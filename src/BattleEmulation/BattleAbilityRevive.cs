using System;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Holds the dead or dying unit in the Revive state for the revive duration, then brings it
    /// back with the entry's ReviveHealth: Absolute plus Relative times its max health, at least 1.
    /// </summary>
    public class BattleAbilityRevive : BattleUnitAbility
    {
        public override bool Process()
        {
            _unit.SetCurState(BattleObjectState.Revive);
            _battleEffectAbility.Apply();
            return true;
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
                return;

            _unit.Resurrector = null;
            if (!_unit.IsAlive())
            {
                var reviveHealth = _battleEffectAbility.AbilityData.AbilityEntry.GetExtension(ReviveAbilityEntry.Ext).ReviveHealth;
                double health = reviveHealth.HasAbsolute ? reviveHealth.Absolute : 0;
                if (reviveHealth.HasRelative)
                    health += reviveHealth.Relative * _unit.MaxHealth;
                var value = Math.Max(1, Math.Min(_unit.MaxHealth, (int) Math.Round(health)));
                _unit.SetCurStat(UnitStat.HEALTH, value);
                _unit.SetCurState(BattleObjectState.Idle);
                _battleCalculator.BattleEvents.ApplyHealEffect(_battleEffectAbility.Caster.Id, _unit.Id, _battleEffectAbility.AbilityData, value);
                _battleCalculator.CheckActivateAbilities(ActivateType.ON_ABILITY_USE, _battleEffectAbility.AbilityData, _battleEffectAbility.Caster, _unit, value);
            }

            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }
    }
}
