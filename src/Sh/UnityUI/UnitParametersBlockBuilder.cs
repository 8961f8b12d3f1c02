/*
 * Builds parameter rows for a unit, each an instance of one prefab set up through its
 * ParameterSlot, and returns them unparented for the caller to place. Both Build overloads start
 * with one row per damage type from a DPSCalculator, then add a row for each additional battle
 * stat with a nonzero value. The overload taking a live Unit also adds one production row per
 * class stat given by equipped items, and a craft time reduction row. Rows are appended in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI.Dialogs.UnitInfo;
using Sh.Units;
using Sh.Units.Power;
using Sh.Units.Stats;
using UnityEngine;

namespace Sh.UnityUI
{
    public class UnitParametersBlockBuilder : MonoBehaviour
    {
        /// <summary>
        /// Shared with UnitParametersTooltip so both show the same stats; the list order sets the
        /// row order after the damage rows.
        /// </summary>
        public static readonly List<UnitStat> AdditionalBattleStats = new List<UnitStat>()
        {
            UnitStat.PHYSICAL_ARMOR,
            UnitStat.MAGICAL_ARMOR,
            UnitStat.CRITICAL_CHANCE,
            UnitStat.DODGE,
            UnitStat.MAGIC
        };

        [SerializeField]
        private GameObject parameterPrefab;

        /// <summary>
        /// For units known only by stats, default items and abilities: damage and battle stat rows
        /// only, with no production or time reduction rows.
        /// </summary>
        internal IList<GameObject>  Build(
            IList<EquipmentEntry> defaultItems,
            UnitStats unitStats,
            IList<AbilityEntry> abilities
        ) {
            List<GameObject> parametersVisualsToWrite = new List<GameObject>();
            DPSCalculator dpsCalculator = new DPSCalculator(unitStats, defaultItems, abilities, DataHelper.BattleDataProvider);
            parametersVisualsToWrite.AddRange(CreateDamageItems(dpsCalculator));
            foreach (var stat in AdditionalBattleStats) {
                CreateAbsoluteParameter(stat, unitStats, parametersVisualsToWrite);
            }
            return parametersVisualsToWrite;
        }

        internal IList<GameObject> Build(Unit unit) {
            List<GameObject> parametersVisualsToWrite = new List<GameObject>();
            DPSCalculator dpsCalculator = new DPSCalculator(unit, DataHelper.BattleDataProvider);
            parametersVisualsToWrite.AddRange(CreateDamageItems(dpsCalculator));
            foreach (var stat in AdditionalBattleStats) {
                CreateAbsoluteParameter(stat, unit.GetStats(), parametersVisualsToWrite);
            }
            CreateProductionParameters(unit, parametersVisualsToWrite);
            CreateTimeReductionParameter( unit, parametersVisualsToWrite );
            return parametersVisualsToWrite;
        }

        /// <summary>
        /// A row is added only when the reduction is at least 0.0001 and at least one equipped item
        /// has a TIME_REDUCTION_PARAMETER; a reduction from other sources alone shows nothing.
        /// </summary>
        private void CreateTimeReductionParameter( Unit unit, List<GameObject> list ) {
            float reduction = unit.GetCraftTimeReduction();
            if ( reduction < 0.0001f ) {
                return;
            }
            bool hasTimeReductionParameter = false;
            foreach ( UnitEquipment equipment in unit.GetEquipmentContainer() ) {
                foreach ( ParameterEntry parameterEntry in equipment.EquipmentEntry.ParametersList ) {
                    if ( parameterEntry.Type == ParameterEntry.Types.Type.TIME_REDUCTION_PARAMETER ) {
                        hasTimeReductionParameter = true;
                    }
                }
            }
            if ( !hasTimeReductionParameter ) {
                return;
            }
            GameObject parameterGo = Instantiate(parameterPrefab);
            ParameterSlot parameterSlot = parameterGo.GetComponent<ParameterSlot>();
            // The fraction is shown as a percentage, e.g. 0.125 becomes " +12.5%" and 0.1 becomes
            // " +10%", since the custom format drops a zero fractional digit.
            parameterSlot.Init( 
                "icons_parameters_time_reduction", 
                Localization.Get( "LID.Parameters.TimeReduction" ),
                string.Format(" +{0:####.#}%", reduction * 100) 
            );
            list.Add( parameterGo );
        }

        private void CreateProductionParameters(Unit unit, List<GameObject> result)
        {
            // Several items can grant the same stat, so stats are collected without duplicates to
            // give one row per stat.
            var productionStats = new List<UnitStat>();

            foreach (var equipment in unit.GetEquipmentContainer())
            {
                foreach (var stat in GetProductionStat(equipment.EquipmentEntry))
                {
                    if (!productionStats.Contains(stat))
                    {
                        productionStats.Add(stat);
                    }
                }
            }

            foreach (var stat in productionStats)
            {
                CreateProductionParameter(stat, unit, result);
            }
        }

        private void CreateProductionParameter(
            UnitStat stat,
            Unit unit,
            List<GameObject> list
        )
        {
            var baseValue = unit.GetStats().GetBaseWithModifiers(stat);
            // A stat with no production room mapped gets the default pair, so its coefficient and
            // resource are the defaults.
            var coefficient = UnitStatToProductionCoefficientMap.GetProductionCoefficient(stat);
            ResourceType resource = coefficient.Key.Type;
            GameObject parameterGo = Instantiate(parameterPrefab);
            ParameterSlot parameterSlot = parameterGo.GetComponent<ParameterSlot>();
            // Value is base times coefficient rounded up, e.g. base 7 with coefficient 1.5 gives
            // 10.5, shown as 11.
            var value = StringUtils.FormatInt((int)Math.Ceiling(baseValue.ExactInt() * coefficient.Value));
            parameterSlot.Init(
                Main.Instance.SpriteStorages.ResourceIcons.GetProductionResourceSprite(resource),
                Localization.Get("LID.Parameters.Production"), value
            );
            list.Add(parameterGo);
        }
        

        private void CreateAbsoluteParameter(UnitStat stat, UnitStats unitStats, List<GameObject> list) {
            ParameterValue stateParameterValue = unitStats.GetBaseWithModifiers(stat);
            int stateParameterValueInt = stateParameterValue.ExactInt();
            // Zero-valued stats are left out; any nonzero value, negative included, gets a row.
            if (stateParameterValueInt == 0) {
                return;
            }

            GameObject parameterGo = Instantiate(parameterPrefab);
            ParameterSlot parameterSlot = parameterGo.GetComponent<ParameterSlot>();
            UnitStatDescription unitStatDescription = DataHelper.StatData.GetUnitStatDescription(stat);
            parameterSlot.Init(unitStatDescription.Icon, Localization.Get(unitStatDescription.Name), stateParameterValueInt.ToString());
            list.Add(parameterGo);
        }

        /// <summary>
        /// Returns the stat types of an item's STAT_PARAMETER entries that appear in the class
        /// stats list; duplicates within one item are possible and are removed by the caller.
        /// </summary>
        private IList<UnitStat> GetProductionStat(EquipmentEntry equipment)
        {
            IList<UnitStat> result = new List<UnitStat>();
            using (var parameterEnumerator = equipment.ParametersList.GetEnumerator())
            {
                while (parameterEnumerator.MoveNext())
                {
                    var parameter = parameterEnumerator.Current;
                    if (parameter.Type == ParameterEntry.Types.Type.STAT_PARAMETER)
                    {
                        var modifier = parameter.GetExtension(StatParameterEntry.Ext).StatsModifier;
                        if (UnitStatsHelper.GetClassesList().Contains(modifier.Type))
                        {
                            result.Add(modifier.Type);
                        }
                    }
                }
            }
            return result;
        }

        private IEnumerable<GameObject> CreateDamageItems(DPSCalculator dpsCalculator) {
            IList<GameObject> result = new List<GameObject>();
            bool isFirst = true;
            // One row per entry from GetDPS, in the order it enumerates them.
            foreach (var keyValuePair in dpsCalculator.GetDPS()) {
                DamageType type = keyValuePair.Key;
                int value = keyValuePair.Value;
                DamageTypeDescription damageTypeDescription = DataHelper.GetDamageTypeDescription(type);
                GameObject parameterGo = Instantiate(parameterPrefab);
                ParameterSlot parameterSlot = parameterGo.GetComponent<ParameterSlot>();
                // Only the first damage row is Reset before Init; the others are initialized
                // directly.
                if (isFirst) {
                    parameterSlot.Reset();
                }
                parameterSlot.Init(damageTypeDescription.Icon, Localization.Get(damageTypeDescription.NamePerSecond), value.ToString());
                result.Add(parameterGo);
                isFirst = false;
            }
            // Forces a canvas layout update once all damage rows exist, even if there were none.
            Canvas.ForceUpdateCanvases();
            return result;
        }
    }
}
