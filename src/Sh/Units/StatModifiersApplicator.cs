/*
 * Applies a unit's stat modifiers to a stats map in a fixed order. Absolute modifiers are summed
 * per stat and added first, health is made sure to exist, and a fighter's health is corrected.
 * Relative modifiers are then summed and applied as fractions of the values reached so far, and
 * finally every stat is clamped to its description range. Modifier amounts are turned into scaled
 * integers before use, so all arithmetic is fixed point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Units.Stats;
using BattleEmulation;

namespace Sh.Units
{
	public class StatModifiersApplicator 
	{
		private const double AllowableDoubleToIntConvertionDelta = 0.0001;
		/// <summary>
		/// Relative modifiers are held in thousandths: a modifier of 0.15 becomes 150, and a stat
		/// at 100 gets 100 * 150 / 1000 = 15 added, ending at 115.
		/// </summary>
		private const int RelativeScaler = 1000; //// scaler of relative modifiers

		private readonly IList<UnitStatModifier> _modifiers;
		private readonly IDataHelperStat _statData;


		private StatModifiersApplicator (IList<UnitStatModifier> modifiers, IDataHelperStat statData)
		{
			// Copies the list so later changes to the caller's list do not alter this applicator.
			_modifiers = new List<UnitStatModifier>(modifiers);
			_statData = statData;
		}
		
		
		public static StatModifiersApplicator Create (IList<UnitStatModifier> allModifiers, IDataHelperStat statData)
		{
			return new StatModifiersApplicator (allModifiers, statData);
		}
		
		public void Apply (ref UnitStatsMap target)
		{
			var absoluteModifierMap = CreateIntermediateModifierMap (false);

			// include absolute bonus
			foreach (var pair in absoluteModifierMap) {
				var stat = pair.Key;
				var value = pair.Value;

				var sourceValue = target.Get (stat);
				// The intermediate amount was scaled with the stat's own 10^Scale, the same scaler
				// the target value has, so it is wrapped directly. For example, 2.5 on a stat with
				// Scale 1 arrives as 25.
				var absoluteDelta = sourceValue.GetModifierAbsoluteDelta (value);
				target.Set (stat, sourceValue + absoluteDelta);
			}

			// if health was lost get it anyway
			if (!target.Contains (UnitStat.HEALTH)) {
				// we probably never see enemies with no health value, but still
				target.Set (UnitStat.HEALTH, ParameterValue.Zero);
			}

			if (target.Contains (UnitStat.FIGHTER)) {
				// if class was changed, correct health
				target.Set (_statData.GetCorrectedHealth (target.ToUnitStatValueList ()));
			}

			// relative bonus - take absolute into account
			var relativeModifierMap = CreateIntermediateModifierMap (true);

			foreach (var pair in relativeModifierMap) {
				var stat = pair.Key;
				var modifierValue = pair.Value;
				
				var sourceValue = target.Get (stat);
				var finalDelta = sourceValue.GetModifierRelativeDelta (modifierValue, RelativeScaler);
				target.Set (stat, sourceValue + finalDelta);
			}

			target.ClampAllWithStatDescription ();
		}

		private Dictionary<UnitStat, int> CreateIntermediateModifierMap (bool relative)
		{
			var result = new Dictionary<UnitStat, int> ();
			
			foreach (var modifier in _modifiers) {
				if (modifier.IsRelative != relative) {
					continue;
				}

				var description = _statData.GetUnitStatDescription(modifier.Stat);
				int scaler = relative ? RelativeScaler : ParameterValue.ScaleToScaler(description.Scale);
				double scaledFloatValue = (double)modifier.Value * scaler;
				if (!MathUtils.IsWholeNumber(scaledFloatValue)) {
					// Values off the integer grid are logged only when they miss by more than
					// 0.0001; they are rounded either way.
					var delta = Math.Abs (scaledFloatValue - MathUtils.RoundToInt(scaledFloatValue));
					if (delta > AllowableDoubleToIntConvertionDelta) {
						PortableLog.Error ("Not whole unit stat modifier scaled value (1): " + modifier.Value + " * " + scaler + " = " + modifier.Value * scaler
										   + " Stat: " + modifier.Stat + " relative : " + relative);
					}
				}
				int roundedScaledValue = MathUtils.RoundToInt(scaledFloatValue);
				// Several modifiers on the same stat add up here, e.g. relative +0.1 and +0.05
				// give 150.
				if (!result.ContainsKey(modifier.Stat)) {
					result[modifier.Stat] = 0;
				}
				result[modifier.Stat] += roundedScaledValue;
			}

			return result;
		}
	}
}
