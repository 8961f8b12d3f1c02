using System;
using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Binds the units it was cast on for the entry's Duration: damage that gets through to one
    /// of them is dealt, times the entry's Value, to each other living bound unit as well. The
    /// shared damage bypasses armor and is not shared again.
    /// </summary>
    public class BattleAbilityFatalBonds : BattleUnitAbility
    {
        public override bool Process()
        {
            if (!_unit.IsAlive() || _unit.IsDying())
                return false;

            var entry = _battleEffectAbility.AbilityData.AbilityEntry.GetExtension(FatalBondsAbilityEntry.Ext);
            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime + entry.Duration);
            _battleEffectAbility.Apply();
            return true;
        }

        public void ApplyDamage(BattleObject source, DamageType type, int value)
        {
            var entry = _battleEffectAbility.AbilityData.AbilityEntry.GetExtension(FatalBondsAbilityEntry.Ext);
            var sharedValue = (int) Math.Round(value * entry.Value);
            foreach (var unit in _battleCalculator.GetActiveBattleUnitList().ToArray())
            {
                if (unit == _unit || !_battleEffectAbility.Targets.Contains(unit.Id) || !unit.IsAlive() || unit.IsDying())
                    continue;

                unit.Damage(source, _battleEffectAbility.AbilityData, new DamageEntry(type, sharedValue, false, true, false, false));
            }
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
                return;

            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }
    }
}
