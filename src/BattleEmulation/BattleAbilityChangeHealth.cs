using System;
using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Damages or heals the unit by the entry's values. With a TickTime and a duration the change
    /// repeats every tick until the effect ends (the first tick lands at once); otherwise it lands
    /// once. A value is its Absolute part plus its Relative part times the unit's max health (its
    /// current health with RelativeCurStat), or times the parent ability's result when Depended.
    /// The caster's magic bonus is added, Distributed splits the value among all targets, and the
    /// cast context scales damage, which meets armor as the caster's attacks do (the player's spells
    /// pass it). The result value is the total health changed.
    /// </summary>
    public class BattleAbilityChangeHealth : BattleUnitAbility
    {
        private double _nextTickTime = double.NaN;

        public override bool Process()
        {
            if (!_unit.IsAlive() || _unit.IsDying())
                return false;

            var ability = _battleEffectAbility.AbilityData.Ability.GetExtension(ChangeHealthAbility.Ext);
            if (ability.TickTime <= float.Epsilon || ability.ChangeHealthDuration <= float.Epsilon)
            {
                ChangeHealth(ability);
                _battleEffectAbility.Apply();
                return true;
            }

            if (double.IsNaN(_nextTickTime))
                _nextTickTime = _battleCalculator.BattleTime;

            while (_nextTickTime - _battleCalculator.BattleTime < 0.01 &&
                   _battleEffectAbility.EndTime - _nextTickTime > 0.01 && _unit.IsAlive() && !_unit.IsDying())
            {
                ChangeHealth(ability);
                _nextTickTime += ability.TickTime;
            }
            return true;
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
                return;

            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }

        private void ChangeHealth(ChangeHealthAbility ability)
        {
            var abilityData = _battleEffectAbility.AbilityData;
            var entry = abilityData.AbilityEntry.GetExtension(ChangeHealthAbilityEntry.Ext);
            var caster = _battleEffectAbility.Caster;
            var casterUnit = caster as BattleUnit;
            var magicBonus = casterUnit == null ? 0 : BattleHelper.GetCalculatedMagicBonus(abilityData.Ability, casterUnit.GetCurStat(UnitStat.MAGIC));
            var share = ability.Distributed && _battleEffectAbility.TargetsCount > 0 ? 1.0 / _battleEffectAbility.TargetsCount : 1.0;
            var relativeBase = ability.RelativeCurStat ? _unit.GetCurStat(UnitStat.HEALTH) : _unit.MaxHealth;

            if (entry.HasHeal)
            {
                var heal = (int) Math.Round((GetValue(entry.Heal, relativeBase) + magicBonus) * share);
                var healed = _unit.Heal(caster, abilityData, heal);
                _battleEffectAbility.ResultValue += healed;
                if (healed > 0)
                    _battleCalculator.CheckActivateAbilities(ActivateType.CAUSE_HEAL, abilityData, caster, _unit, healed);
            }

            foreach (var damage in entry.DamageList)
            {
                if (!_unit.IsAlive() || _unit.IsDying())
                    break;

                var value = GetValue(damage.DamageModifier, relativeBase) * _battleEffectAbility.Context.DamageMultiplier;
                if (damage.Type == DamageType.MAGICAL)
                    value += magicBonus;
                var damageValue = (int) Math.Round(Math.Max(0, value) * share);
                var dealt = _unit.Damage(caster, abilityData, new DamageEntry(damage.Type, damageValue, false, caster.DamageBypassesArmor(), true, false));
                _battleEffectAbility.ResultValue += dealt;
                if (dealt > 0)
                    _battleCalculator.CheckActivateAbilities(ActivateType.CAUSE_DAMAGE, abilityData, caster, _unit, dealt);
            }
        }

        private double GetValue(ValueModifier modifier, double relativeBase)
        {
            double value = modifier.HasAbsolute ? modifier.Absolute : 0;
            if (modifier.HasRelative)
                value += modifier.Relative * (modifier.HasDepended && modifier.Depended ? _battleEffectAbility.DependedValue : relativeBase);
            return value;
        }
    }
}
