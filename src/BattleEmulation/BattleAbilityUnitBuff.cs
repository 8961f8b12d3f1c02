/*
 * Raises or lowers a unit's stats while a buff effect lasts and puts them back when it stops.
 * Process applies each modifier from the entry, records in _appliedValues what the unit actually
 * changed, and reports the changes. Stop reverses absolute changes using those records and
 * relative ones by dividing, then adjusts max health, reports again and may kill the unit. Stop
 * reads _appliedValues, so it relies on Process having run first.
 */
using System.Collections.Generic;
using Sh.Settings;
using System;

namespace BattleEmulation
{
    public class BattleAbilityUnitBuff : BattleUnitAbility
    {
        #region Variables

        /// <summary>
        /// Magic-scaled bonus computed from the caster's MAGIC stat and added on top of every
        /// absolute modifier. It is 0 when the caster is not a BattleUnit.
        /// </summary>
        private double _absoluteMagicBonus;

        /// <summary>
        /// What Process changed each stat by, as the unit took it (after health was kept at 1 or a
        /// stat at 0); Stop undoes an absolute change by this amount.
        /// </summary>
        private Dictionary<UnitStat, double> _appliedValues;

        #endregion

        #region BaseClass

        public override bool Process()
        {
            // When BattleAbilityBuffHelper.ApplyBuff refuses, no stat is touched and
            // _appliedValues keeps its previous contents.
            var applyBuff = BattleAbilityBuffHelper.ApplyBuff(_battleObject, _battleEffectAbility);
            if (!applyBuff)
            {
                return false;
            }
            var abilityEntry = _battleEffectAbility.AbilityData.AbilityEntry;
            var buffAbilityEntry = abilityEntry.GetExtension<BuffAbilityEntry>(BuffAbilityEntry.Ext);
            var caster = _battleEffectAbility.Caster as BattleUnit;
            _absoluteMagicBonus = caster == null ? 0 : BattleHelper.GetCalculatedMagicBonus(_battleEffectAbility.AbilityData.Ability, caster.GetCurStat(UnitStat.MAGIC));

            // Dictionary.Add below throws if the modifier list names the same stat twice.
            var statModValues = _appliedValues = new Dictionary<UnitStat, double>();
            foreach (var statValue in buffAbilityEntry.StatsModifiersList)
            {
                double addvalue = 0;
                double hiddenaddvalue = 0;
                var unitOldValue = _unit.GetCurStat(statValue.Type);
                var unitOldHiddenValue = _unit.GetHiddenStat(statValue.Type);
                // Absolute example: old 100, Absolute 20 and a bonus of 5 give 125, and the hidden
                // stat is written back unchanged. Relative example: a coefficient of 1.5 turns 100
                // into 150 and scales the hidden stat the same way.
                if (statValue.StatModifier.HasAbsolute)
                {
                    addvalue = unitOldValue + statValue.StatModifier.Absolute + _absoluteMagicBonus;
                    hiddenaddvalue = unitOldHiddenValue;
                }
                else if (statValue.StatModifier.HasRelative)
                {
                    var coef = statValue.StatModifier.Relative;
                    addvalue = coef * unitOldValue;
                    hiddenaddvalue = coef * unitOldHiddenValue;
                }

                // Health set by a buff never goes below 1, so a debuff cannot kill the unit
                // through this step.
                if (addvalue < 1 && statValue.Type == UnitStat.HEALTH)
                {
                    addvalue = 1;
                }
                var buffValue = _unit.SetCurStat(statValue.Type, addvalue);
                _unit.SetHiddenStat(statValue.Type, hiddenaddvalue);
                if (statValue.Type == UnitStat.HEALTH)
                {
                    // Health above the current maximum raises the maximum to the rounded value.
                    // For example, 125.4 raises a max of 120 to 125.
                    var health = (int)Math.Round(buffValue);
                    if (health > _unit.MaxHealth)
                    {
                        _unit.SetMaxHealth(health);
                    }
                }

                // Stores the change the unit actually took, such as 25 for 100 to 125, which Stop
                // later subtracts.
                statModValues.Add(statValue.Type, buffValue - unitOldValue);
            }

            // The same per-stat deltas are sent in the event. Then the effect is applied and
            // ON_ABILITY_USE activations are checked.
            _battleCalculator.BattleEvents.ApplyBuffEffect(_battleEffectAbility.Caster.Id, _battleObject.Id, _battleEffectAbility.AbilityData, statModValues);
            _battleEffectAbility.Apply();
            _battleCalculator.CheckActivateAbilities(ActivateType.ON_ABILITY_USE, _battleEffectAbility.AbilityData, _battleEffectAbility.Caster,
                                                     _unit, _battleEffectAbility.ResultValue, _battleEffectAbility.Targets, AbilityCastContext.Default);
            return true;
        }

        public override void Stop()
        {
            // The Stopped check keeps a second call from undoing the buff twice.
            if (_battleEffectAbility.Stopped)
            {
                return;
            }
            var ability = _battleEffectAbility.AbilityData.Ability;
            var abilityEntry = _battleEffectAbility.AbilityData.AbilityEntry;
            var buffAbility = ability.GetExtension<BuffAbility>(BuffAbility.Ext);
            var buffAbilityEntry = abilityEntry.GetExtension<BuffAbilityEntry>(BuffAbilityEntry.Ext);

            var statModValues = new Dictionary<UnitStat, double>();
            foreach (var statValue in buffAbilityEntry.StatsModifiersList)
            {
                var unitValue = _unit.GetCurStat(statValue.Type);
                var unitHiddenValue = _unit.GetHiddenStat(statValue.Type);
                double deltavalue = 0;
                // Absolute modifiers leave the hidden stat as it is; only relative ones divide it
                // back.
                double hiddendeltavalue = unitHiddenValue;

                if (statValue.StatModifier.HasAbsolute)
                {
                    // Undoes the absolute buff by subtracting what it added: 125 - 25 gives 100. A
                    // debuff of 50 that left 30 health at 1 gives back 29, not 50.
                    deltavalue = unitValue - _appliedValues[statValue.Type];
                }
                else if (statValue.StatModifier.HasRelative)
                {
                    var coef = statValue.StatModifier.Relative;
                    // Undoes the relative buff by dividing by the coefficient, so 150 / 1.5 gives
                    // 100. When both flags are set, only the absolute change is undone, as in Process.
                    deltavalue = unitValue / coef;
                    hiddendeltavalue = unitHiddenValue / coef;
                }

                var buffValue = _unit.SetCurStat(statValue.Type, deltavalue);
                _unit.SetHiddenStat(statValue.Type, hiddendeltavalue);
                if (statValue.Type == UnitStat.HEALTH)
                {
                    // The maximum shrinks toward health but never below DefaultMaxHealth. With a
                    // default of 100 and a max of 150, health 120 gives a max of 120 and health 90
                    // gives 100.
                    var health = (int)Math.Round(buffValue);
                    if (health < _unit.MaxHealth && health > _unit.DefaultMaxHealth)
                    {
                        _unit.SetMaxHealth(health);
                    }
                    else if (health < _unit.DefaultMaxHealth)
                    {
                        _unit.SetMaxHealth(_unit.DefaultMaxHealth);
                    }
                }
                statModValues.Add(statValue.Type, buffValue - unitValue);
            }

            _battleCalculator.BattleEvents.ApplyBuffEffect(_battleEffectAbility.Caster.Id, _battleObject.Id, _battleEffectAbility.AbilityData, statModValues);
            // A Mortal buff kills the unit when it ends, after the stat changes are reported.
            if (buffAbility.HasMortal && buffAbility.Mortal)
            {
                _unit.SuddenDeath(_battleEffectAbility.Caster, _battleEffectAbility.AbilityData, false);
            }

            // The end time is set to now before the base Stop runs.
            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }

        #endregion
    }
}
