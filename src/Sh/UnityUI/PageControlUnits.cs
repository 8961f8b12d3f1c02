using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The location's units in a carousel, the best in the preferred stat first, each showing its
    /// value of that stat. One unit can be selected; units can be dropped from it where a drop
    /// callback is given.
    /// </summary>
    public class PageControlUnits : MonoBehaviour
    {
        [SerializeField] private UnitManagementCarousel _carousel;

        private UnitStat? _preferredStat;

        public bool IsForProduction { get; set; }

        public Func<DragItemBase, DragItemBase, bool> OnDropUnitCallback { get; set; }

        public int? SelectedUnitId { get; private set; }

        public event Action SelectedUnitChanged;

        public UnitStat GetUnitStat(Unit unit)
        {
            return _preferredStat ?? UnitStat.FIGHTER;
        }

        public void SetPreferredStat(UnitStat stat)
        {
            SelectByStat(stat, false);
        }

        public void SelectByStat(UnitStat? stat, bool preservePosition)
        {
            _preferredStat = stat;
            ShowUnits(preservePosition);
        }

        public void Refresh()
        {
            ShowUnits(true);
        }

        public void SetSelectedUnit(int unitId)
        {
            SelectedUnitId = unitId;
            RaiseSelectedUnitChanged();
        }

        public void DeselectUnit()
        {
            SelectedUnitId = null;
            RaiseSelectedUnitChanged();
        }

        private void ShowUnits(bool preservePosition)
        {
            UnitStat stat = _preferredStat ?? UnitStat.FIGHTER;
            List<Unit> units = Game.Instance.Location.Units
                .OrderByDescending(unit => unit.GetStats().GetBaseWithModifiers(stat).AsFloat())
                .ToList();
            _carousel.Init(units, this, preservePosition);
        }

        private void RaiseSelectedUnitChanged()
        {
            if (SelectedUnitChanged != null)
            {
                SelectedUnitChanged();
            }
        }
    }
}
