/*
 * Fills a scrollable tooltip with one description slot per damage type and per nonzero additional
 * battle stat. It uses the same stat list and zero filter as UnitParametersBlockBuilder. The
 * public Init overloads build a DPSCalculator, either from a Unit or from a battle unit's default
 * items plus abilities, and pass it on with the stats. Slots are created under the container and
 * never cleared here, so a second Init adds more slots after the first set. Before the tooltip is
 * aligned, the scroll view is resized to fit its content, up to a maximum height.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.Units.Power;
using Sh.Units.Stats;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class UnitParametersTooltip : BaseTooltip {

        [SerializeField]
        private UnitParameterTooltipSlot _parameterSlotPrefab;

        [SerializeField]
        private RectTransform _parametersContainer;

        [SerializeField]
        private ScrollRect _scroll;

        private const float MaxHeight = 600;

        protected override void OnBeforeAlign() {
            RectTransform tooltipRect = _scroll.GetComponent<RectTransform>();
            // The view takes the content height up to MaxHeight, e.g. content 450 tall gives 450,
            // and 900 tall gives 600.
            tooltipRect.sizeDelta = new Vector2( tooltipRect.sizeDelta.x, Mathf.Min( _scroll.content.sizeDelta.y, MaxHeight ) );
            // A normalized position of 1 shows the top of the content.
            _scroll.verticalNormalizedPosition = 1;
            // Scrolling is switched off when all the content fits inside the viewport.
            _scroll.enabled = _scroll.viewport.rect.height < _scroll.content.sizeDelta.y;
        }

        public void Init( Unit unit ) {
            DPSCalculator dpsCalculator = new DPSCalculator( unit, DataHelper.BattleDataProvider );
            Init( dpsCalculator, unit.GetStats() );
        }

        public void Init( BattleUnit unit, IList<AbilityEntry> abilities, UnitStats stats ) {
            DPSCalculator dpsCalculator = new DPSCalculator(stats, unit.DefaultItemsList, abilities, DataHelper.BattleDataProvider );
            Init( dpsCalculator, stats );
        }

        /// <summary>
        /// Damage slots come first, then the stat slots in AdditionalBattleStats order.
        /// </summary>
        private void Init( DPSCalculator calculator, UnitStats unitStats ) {
            UnitParameterTooltipSlot lastSlot = null;
            TryAddDamage( calculator, ref lastSlot );

            foreach ( var stat in UnitParametersBlockBuilder.AdditionalBattleStats ) {
                TryAddFromStat( unitStats, stat, ref lastSlot );
            }
        }
        
        private void TryAddDamage( DPSCalculator calculator, ref UnitParameterTooltipSlot lastSlot ) {
            foreach ( var pair in calculator.GetDPS() ) {
                DamageTypeDescription damageTypeDescription = DataHelper.GetDamageTypeDescription( pair.Key );
                // Parented with worldPositionStays false, so the prefab's local layout is kept
                // inside the container.
                UnitParameterTooltipSlot slot = Instantiate( _parameterSlotPrefab, _parametersContainer, false );
                slot.Init( damageTypeDescription.Icon, damageTypeDescription.NamePerSecond );
                // Each slot is activated explicitly after Init.
                slot.gameObject.SetActive( true );
                lastSlot = slot;
            }
        }

        private void TryAddFromStat( UnitStats unitStats, UnitStat stat, ref UnitParameterTooltipSlot lastSlot ) {
            ParameterValue value = unitStats.GetBaseWithModifiers( stat );
            // Stats worth zero get no slot, the same rule the block builder uses.
            if ( value.ExactInt() == 0 ) {
                return;
            }
            UnitStatDescription unitStatDesc = DataHelper.StatData.GetUnitStatDescription( stat );
            UnitParameterTooltipSlot slot = Instantiate(_parameterSlotPrefab, _parametersContainer, false );
            slot.Init( unitStatDesc.Icon, unitStatDesc.Name );
            slot.gameObject.SetActive( true );
            lastSlot = slot;
        }

    }
}
