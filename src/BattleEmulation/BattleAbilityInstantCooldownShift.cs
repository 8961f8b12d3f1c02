using System.Linq;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Shifts, at once, every running cooldown of the object by the entry's CooldownShift, or by a
    /// value drawn from its random range when no fixed shift is set.
    /// </summary>
    public class BattleAbilityInstantCooldownShift : BattleAbility
    {
        public override bool Process()
        {
            var entry = _battleEffectAbility.AbilityData.AbilityEntry.GetExtension(InstantCooldownShiftAbilityEntry.Ext);
            double shift = entry.HasCooldownShift
                ? entry.CooldownShift
                : _battleCalculator.SyncedRandom.Range((double) entry.CooldownShiftRandom.ValueRange.Min,
                    (double) entry.CooldownShiftRandom.ValueRange.Max);

            foreach (var abilityData in _battleObject.AbilitiesData.Where(a => _battleObject.IsAbilityOnCooldown(a.ObjectAbilityId)))
            {
                _battleObject.ShiftAbilityCooldownAbsolute(abilityData.ObjectAbilityId, shift);
            }

            _battleEffectAbility.Apply();
            return true;
        }
    }
}
