/*
 * Classifies an equipment item's parameters into one main stat kind, and extracts stat, time
 * reduction and damage data from those parameters. GetMainStat checks in a fixed priority order: a
 * default attack ability first, then armor health stats, production stats and a time reduction
 * parameter, with an empty singleton as the fallback. Attack ability detection goes through the
 * DataHelperAbility given to the constructor, while GetDamageRanges uses the static
 * DataHelper.AbilityData. For attack items, parameters merged with DataHelper.Gemstones are
 * classified instead of the entry's own list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Storage;
using Sh.Units.Stats;
using AbilityType = Sh.Settings.Ability.Types.Type;

namespace Sh {
    public class DataHelperMainStat {
        /// <summary>
        /// Detects default attack abilities in parameter lists; assigned once in the constructor.
        /// </summary>
        private readonly DataHelperAbility _abilities; 
        
        public DataHelperMainStat(DataHelperAbility abilities) {
            _abilities = abilities;
        }
        
        public IMainStat GetMainStat(StoredEquipment equipment) {
            // Classifies a stored item using its description and its per-instance entry.
            return GetMainStat(equipment.Description, equipment.Entry);
        }
        
        public IMainStat GetMainStat(Equipment equipment, EquipmentEntry equipmentEntry) {
            // Only items with a default attack ability get the full parameter set including
            // gemstone contributions. All other items are classified from the entry's own
            // parameters.
            if (GetDefaultAttackAbilityEntry(equipmentEntry.ParametersList) != null) {
                var parameters = DataHelperEquipment.GetFullEquipmentParameters(equipmentEntry, DataHelper.Gemstones);
                return GetMainStat(parameters, equipment.Type);
            }
            return GetMainStat(equipmentEntry.ParametersList, equipment.Type);
        }

        /// <summary>
        /// The order of the checks decides ties: an item with both an attack ability and health
        /// stats is a damage item. Health counts only for ARMOR_EQUIPMENT, so a non-armor item with
        /// health stats falls through to the production and time reduction checks.
        /// </summary>
        public IMainStat GetMainStat(IList<ParameterEntry> parameters, EquipmentType equipmentType) {
            if (GetDefaultAttackAbilityEntry(parameters) != null) {
                return new MainStatDamage(parameters);
            }

            if (equipmentType == EquipmentType.ARMOR_EQUIPMENT && GetHealthStatParameters(parameters).Count > 0) {
                return new MainStatHealth(parameters);
            }

            if (GetProductionStatParameters(parameters).Count > 0) {
                return new MainStatProduction(parameters);
            }

            if (GetTimeReductionParameter(parameters) != null) {
                return new MainStatTimeReduction(parameters);
            }

            // Shared instance returned when no category matches.
            return MainStatEmpty.Instance;
        }

        public DefaultAttackAbilityEntry GetDefaultAttackAbilityEntry(IList<ParameterEntry> parameters) {
            return _abilities.GetDefaultAttackAbilityEntry(parameters);
        }

        public TimeReductionParameterEntry GetTimeReductionParameter(IList<ParameterEntry> parameters) {
            // Only the first TIME_REDUCTION_PARAMETER entry is used, and later ones are ignored.
            // Null is returned when none exists.
            var parameter = parameters.FirstOrDefault(element => element.Type == ParameterEntry.Types.Type.TIME_REDUCTION_PARAMETER);
            return parameter == null ? null : parameter.GetExtension(TimeReductionParameterEntry.Ext);
        }

        /// <summary>
        /// Collects, in list order, the StatParameterEntry extensions of STAT_PARAMETER entries
        /// that satisfy predicate. A null list yields an empty result.
        /// </summary>
        public IList<StatParameterEntry> FindStatParameters(IList<ParameterEntry> parameters, Func<StatParameterEntry, bool> predicate) {
            var result = new List<StatParameterEntry>();
            if (parameters == null){
                return result;
            }
            foreach (var element in parameters) {
                if (element.Type != ParameterEntry.Types.Type.STAT_PARAMETER) {
                    continue;
                }
                var entry = element.GetExtension(StatParameterEntry.Ext);
                if (predicate(entry)) {
                    result.Add(entry);
                }
            }
            
            return result;
        }

        public IList<StatParameterEntry> GetHealthStatParameters(IList<ParameterEntry> parameters) {
            return FindStatParameters(parameters, element => element.StatsModifier.Type == UnitStat.HEALTH);
        }

        public IList<StatParameterEntry> GetProductionStatParameters(IList<ParameterEntry> parameters) {
            // UnitStatsHelper.IsProductionStat decides which stat types count as production.
            return FindStatParameters(parameters, element => UnitStatsHelper.IsProductionStat(element.StatsModifier.Type));
        }

        public IList<StatParameterEntry> GetMagicPowerStatParameters(IList<ParameterEntry> parameters) {
            return FindStatParameters(parameters, element => element.StatsModifier.Type == UnitStat.MAGIC);
        }

        /// <summary>
        /// Builds a per-damage-type total from two sources: the damage list of every default attack
        /// ability parameter, and every DAMAGE_PARAMETER modifier. Ranges of the same type are
        /// combined with IntRange's + operator. Unknown, stat and time reduction parameters
        /// contribute nothing.
        /// </summary>
        public Dictionary<DamageType, IntRange> GetDamageRanges(IList<ParameterEntry> parameters) {
            var result = new Dictionary<DamageType, IntRange>();
            foreach (var parameter in parameters) {
                switch (parameter.Type) {
                    case ParameterEntry.Types.Type.UNKNOWN_PARAMETER: {
                        break;
                    }
                    case ParameterEntry.Types.Type.STAT_PARAMETER: {
                        break;
                    }
                    case ParameterEntry.Types.Type.ABILITY_PARAMETER: {
                        var abilityParameterEntry = parameter.GetExtension(AbilityParameterEntry.Ext);
                        // The ability type is read from the static DataHelper.AbilityData, not
                        // from the injected _abilities.
                        var ability = DataHelper.AbilityData.GetAbilityById(abilityParameterEntry.AbilityEntry.AbilityId);
                        // Abilities of any other type add no damage.
                        if (ability.Type == AbilityType.DEFAULT_ATTACK_ABILITY) {
                            var defaultAttackAbilityEntry = abilityParameterEntry.AbilityEntry.GetExtension(DefaultAttackAbilityEntry.Ext);
                            foreach (var damageEntry in defaultAttackAbilityEntry.DamageList) {
                                // The first occurrence of a damage type stores its range, and
                                // later occurrences are added to it.
                                if (result.ContainsKey(damageEntry.Type)) {
                                    result[damageEntry.Type] += damageEntry.ValueRange;
                                } else {
                                    result[damageEntry.Type] = damageEntry.ValueRange;
                                }
                            }
                        }
                        break;
                    }
                    case ParameterEntry.Types.Type.DAMAGE_PARAMETER: {
                        var damageParameterEntry = parameter.GetExtension(DamageParameterEntry.Ext);
                        if (result.ContainsKey(damageParameterEntry.DamageModifier.Type)) {
                            result[damageParameterEntry.DamageModifier.Type] += damageParameterEntry.DamageModifier.ValueRange;
                        } else {
                            result[damageParameterEntry.DamageModifier.Type] = damageParameterEntry.DamageModifier.ValueRange;
                        }
                        break;
                    }
                    case ParameterEntry.Types.Type.TIME_REDUCTION_PARAMETER: {
                        break;
                    }
                    default: {
                        // A parameter type with no case above throws, so every new parameter type
                        // needs its own case here.
                        throw new ArgumentOutOfRangeException();
                    }
                }
            }

            return result;
        }
    }
}
