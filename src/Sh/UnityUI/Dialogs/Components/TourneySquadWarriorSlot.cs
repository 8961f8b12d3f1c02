using System;
using System.Collections.Generic;
using Sh.Units;
using Sh.Units.Power;
using Sh.Units.Stats;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Components
{
    /// <summary>
    /// A place of a squad being made (tourney, clan war): empty, or a warrior with its power and,
    /// when asked, its health. Units are dropped on it from the units panel; a click on a filled
    /// slot takes the warrior out and asks the dialog to rebuild the squad.
    /// </summary>
    public class TourneySquadWarriorSlot : UnitSlot
    {
        [SerializeField] private Text _power;
        [SerializeField] private Image _health;
        [SerializeField] private Text _emptyText;

        private IList<Unit> _squadUnits;
        private Action _refreshAction;
        private Action<int> _emptyClickAction;

        public void InitWithUnit(Unit unit)
        {
            Init(unit, UnitSlotType.UnitManagemantPanel);
            _power.text = StringUtils.FormatInt(PowerHelper.FromUnit(unit, false));
            _emptyClickAction = null;
        }

        /// <summary>
        /// An empty place; with showAdd its "add" mark is shown and a click goes to the given action.
        /// </summary>
        public void InitEmpty(bool showAdd = false, Action<int> clickAction = null, string text = null)
        {
            Init(null, UnitSlotType.UnitManagemantPanel);
            _power.text = string.Empty;
            _health.gameObject.SetActive(false);
            _emptyText.text = text ?? string.Empty;
            _emptyClickAction = clickAction;
            ShowAddWorker(showAdd);
        }

        public void SetHpVisible(bool visible)
        {
            _health.gameObject.SetActive(visible && !IsEmpty());
            if (visible && !IsEmpty())
            {
                UnitStats stats = GetUnit().GetStats();
                float max = stats.GetBaseWithModifiers(UnitStat.HEALTH).AsFloat();
                _health.fillAmount = max > 0 ? stats.GetCurrent(UnitStat.HEALTH).AsFloat() / max : 0;
            }
        }

        /// <summary>
        /// The squad this warrior stands in, as the dialog last built it.
        /// </summary>
        public void SetSquadUnits(IList<Unit> units)
        {
            _squadUnits = units;
        }

        public void SetRefreshAction(Action refreshAction)
        {
            _refreshAction = refreshAction;
        }

        public override void SlotClicked()
        {
            if (IsEmpty())
            {
                if (_emptyClickAction != null)
                {
                    _emptyClickAction(GetId());
                }
                return;
            }

            if (_squadUnits != null)
            {
                _squadUnits.Remove(GetUnit());
            }
            InitEmpty();
            if (_refreshAction != null)
            {
                _refreshAction();
            }
        }
    }
}
