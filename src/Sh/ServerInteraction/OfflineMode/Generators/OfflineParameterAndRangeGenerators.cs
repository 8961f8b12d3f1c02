/*
 * Turns equipment definitions into concrete parameter values for offline play, where nothing comes
 * from a server. OfflineParametersGenerator either copies the parameters of an existing piece of
 * equipment or builds fresh ones from a template. Building from a template adds one ability
 * parameter per ability of the template's tier, then rerolls each template parameter through
 * Generate. Generate picks the extension matching the parameter type and rebuilds it, using
 * OfflineRangeGenerator to resolve stored ranges. Each resolver follows a GeneratorStrategy:
 * Random rolls within the range, and Min or Max take a bound.
 */
using System.Collections.Generic;
using System.Linq;

using Google.ProtocolBuffers;
using Sh.Extensions;
using Sh.Settings;
using Sh.Utils.Log;


namespace Sh.ServerInteraction.OfflineMode.Generators {
    public static class OfflineParametersGenerator {
        /// <summary>
        /// Flattens the three parameter groups into one list, in the order base, common, extra;
        /// common and extra elements are unwrapped to their inner Parameter.
        /// </summary>
        public static List<ParameterEntry> GenerateFromEquipment(Equipment equipment) {
            var list = new List<ParameterEntry>();
            list.AddRange(equipment.Parameters.BaseList);
            list.AddRange(equipment.Parameters.CommonList.Select(element => element.Parameter));
            list.AddRange(equipment.Parameters.ExtraList.Select(element => element.Parameter));
            return list;
        }

        /// <summary>
        /// Tier abilities come first in the result, followed by the template's own parameters in
        /// template order.
        /// </summary>
        public static List<ParameterEntry> GenerateFromTemplate(EquipmentTemplate template, GeneratorStrategy strategy) {
            var list = new List<ParameterEntry>();
            var tier = DataHelper.EquipmentData.GetEquipmentTier(template.TierId);
            foreach (var abilityRef in tier.AbilityRefList) {
                var ability = new ParameterEntry(ParameterEntry.Types.Type.ABILITY_PARAMETER, null);
                ability.SetExtension(AbilityParameterEntry.Ext, new AbilityParameterEntry(GenerateAbility(abilityRef, strategy), abilityRef));
                list.Add(ability);
            }
            foreach (ParameterEntry entry in template.ParametersList) {
                list.Add(Generate(entry, strategy));
            }
            return list;
        }

        /// <summary>
        /// Builds a new entry holding only the rebuilt extension for its type. UNKNOWN_PARAMETER
        /// and any unlisted type come back as the same input object without rerolling; only
        /// unlisted types log a warning.
        /// </summary>
        public static ParameterEntry Generate(ParameterEntry parameter, GeneratorStrategy generatorStrategy) {
            switch (parameter.Type) {
                case ParameterEntry.Types.Type.ABILITY_PARAMETER: return BuildParameter(parameter, AbilityParameterEntry.Ext, BuildExtension(parameter.GetExtension(AbilityParameterEntry.Ext), generatorStrategy));
                case ParameterEntry.Types.Type.STAT_PARAMETER: return BuildParameter(parameter, StatParameterEntry.Ext, BuildExtension(parameter.GetExtension(StatParameterEntry.Ext), generatorStrategy));
                case ParameterEntry.Types.Type.DAMAGE_PARAMETER: return BuildParameter(parameter, DamageParameterEntry.Ext, BuildExtension(parameter.GetExtension(DamageParameterEntry.Ext), generatorStrategy));
                case ParameterEntry.Types.Type.TIME_REDUCTION_PARAMETER: return BuildParameter(parameter, TimeReductionParameterEntry.Ext, BuildExtension(parameter.GetExtension(TimeReductionParameterEntry.Ext), generatorStrategy));
                case ParameterEntry.Types.Type.UNKNOWN_PARAMETER: break;
                default: Logger.WarningFormat("Unknown parameter {0}", parameter.Type); break;
            }
            return parameter;
        }

        /// <summary>
        /// The result is built from the source type and the single given extension only. Nothing
        /// else from the source entry is copied onto it.
        /// </summary>
        private static ParameterEntry BuildParameter<T>(ParameterEntry builder, GeneratedExtensionLite<ParameterEntry, T> extension, T extensionValue) {
            var generated = new ParameterEntry(builder.Type, null);
            generated.SetExtension(extension, extensionValue);
            return generated;
        }

        private static StatParameterEntry BuildExtension(StatParameterEntry builder, GeneratorStrategy strategy)
            => new StatParameterEntry(OfflineDataGenerator.FinalizeStateValueModifier(builder.StatsModifier, strategy));

        /// <summary>
        /// Keeps the source AbilityEntryRandom next to the rolled ability, so the result can be
        /// rerolled later.
        /// </summary>
        private static AbilityParameterEntry BuildExtension(AbilityParameterEntry builder, GeneratorStrategy strategy)
            => new AbilityParameterEntry(GenerateAbility(builder.AbilityEntryRandom, strategy), builder.AbilityEntryRandom);

        private static AbilityEntry GenerateAbility(AbilityRef abilityRef, GeneratorStrategy strategy) {
            var ability = DataHelper.AbilityData.GetAbilityById(abilityRef.Id);
            return OfflineDataGenerator.GenerateAbilityEntry(ability, abilityRef.Grade, strategy);
        }

        /// <summary>
        /// Keeps the damage type and the source range next to the rolled range.
        /// </summary>
        private static DamageParameterEntry BuildExtension(DamageParameterEntry builder, GeneratorStrategy strategy) {
            return new DamageParameterEntry(new VariableDamage(
                    builder.DamageModifier.Type, 
                    OfflineRangeGenerator.IntRangeRandomToIntRange(builder.DamageModifier.ValueRangeRandom, strategy), 
                    builder.DamageModifier.ValueRangeRandom));
        }

        private static TimeReductionParameterEntry BuildExtension(TimeReductionParameterEntry builder, GeneratorStrategy strategy)
            => new TimeReductionParameterEntry(OfflineRangeGenerator.FloatRandomToFloat(builder.TimeReductionRandom, strategy), builder.TimeReductionRandom);
    }

    public static class OfflineRangeGenerator {
        /// <summary>
        /// Each bound is itself a range and is rolled separately. For example, Min [1,3] and Max
        /// [5,8] could give [2,7].
        /// </summary>
        public static IntRange IntRangeRandomToIntRange(IntRangeRandom randomRange) 
            => new IntRange(IntRangeToInt(randomRange.Min), IntRangeToInt(randomRange.Max));

        /// <summary>
        /// Unity's integer Random.Range excludes its upper bound, so the +1 makes Max reachable.
        /// For example, [3,5] calls Range(3,6) and yields 3, 4 or 5.
        /// </summary>
        public static int IntRangeToInt(IntRange intRange) 
            => UnityEngine.Random.Range(intRange.Min, intRange.Max + 1);

        public static float FloatRandomToFloat(FloatRandom floatRandom) {
            float min = floatRandom.ValueRange.Min;
            float max = floatRandom.ValueRange.Max;
            float step = floatRandom.RandomStep;
            float random = UnityEngine.Random.Range(min, max);
            // A step at or below float.Epsilon, including zero or negative, turns snapping off,
            // and this also avoids dividing by zero.
            if (step <= float.Epsilon)
                return random;
            // Snaps down to a whole multiple of the step, measured from min, so the result never
            // falls below min.
            int stepsCount = UnityEngine.Mathf.FloorToInt((random - min) / step);
            // Example: min 1, max 2, step 0.25 and a roll of 1.6 give floor(0.6/0.25)=2, so the
            // result is 1.5.
            return min + stepsCount * step;
        }

        public static IntRange IntRangeRandomToIntRange(IntRangeRandom randomRange, GeneratorStrategy strategy) {
            switch (strategy) {
                // Strategy values not named below log a warning and then behave like Random.
                default:
                    Logger.WarningFormat("Unknown GeneratorStrategy {0}", strategy);
                    goto case GeneratorStrategy.Random;
                case GeneratorStrategy.Random: return IntRangeRandomToIntRange(randomRange);
                // Takes the same-side bound of each inner range. For Min [1,3] and Max [5,8], Min
                // gives [1,5] and Max gives [3,8].
                case GeneratorStrategy.Min: return new IntRange(randomRange.Min.Min, randomRange.Max.Min);
                case GeneratorStrategy.Max: return new IntRange(randomRange.Min.Max, randomRange.Max.Max);
            }
        }

        public static int IntRangeToInt(IntRange intRange, GeneratorStrategy strategy) {
            switch (strategy) {
                default:
                    Logger.WarningFormat("Unknown GeneratorStrategy {0}", strategy);
                    goto case GeneratorStrategy.Random;
                case GeneratorStrategy.Random: return IntRangeToInt(intRange);
                case GeneratorStrategy.Min: return intRange.Min;
                case GeneratorStrategy.Max: return intRange.Max;
            }
        }

        public static float FloatRandomToFloat(FloatRandom floatRandom, GeneratorStrategy strategy) {
            switch (strategy) {
                default:
                    Logger.WarningFormat("Unknown GeneratorStrategy {0}", strategy);
                    goto case GeneratorStrategy.Random;
                case GeneratorStrategy.Random: return FloatRandomToFloat(floatRandom);
                // Min and Max return the range bounds directly, without step snapping.
                case GeneratorStrategy.Min: return floatRandom.ValueRange.Min;
                case GeneratorStrategy.Max: return floatRandom.ValueRange.Max;
            }
        }
    }
}
