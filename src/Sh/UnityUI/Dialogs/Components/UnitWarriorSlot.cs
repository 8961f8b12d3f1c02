using System;
using Sh.Settings;
using Sh.Units;
using Sh.Units.Power;
using Sh.Units.Stats;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Components
{
    /// <summary>
    /// A unit of a squad as a battle info shows it: its name and power, its health when asked, a
    /// mark for defenders; a click goes to the given handler. An empty scout slot shows no unit.
    /// </summary>
    public class UnitWarriorSlot : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _power;
        [SerializeField] private Image _health;
        [SerializeField] private GameObject _defenderMark;
        [SerializeField] private GameObject _unitContent;
        [SerializeField] private GameObject _emptyScout;

        private Unit _unit;
        private Action<Unit> _onClick;

        public void InitwithClickHandler(Unit unit, bool showHealth, bool isDefender, Action<Unit> onClick)
        {
            _unit = unit;
            _onClick = onClick;
            _unitContent.SetActive(true);
            _emptyScout.SetActive(false);
            _name.text = unit.UnitName;
            _power.text = StringUtils.FormatInt(PowerHelper.FromUnit(unit, false));
            _health.gameObject.SetActive(showHealth);
            if (showHealth)
            {
                UnitStats stats = unit.GetStats();
                float max = stats.GetBaseWithModifiers(UnitStat.HEALTH).AsFloat();
                _health.fillAmount = max > 0 ? stats.GetCurrent(UnitStat.HEALTH).AsFloat() / max : 0;
            }
            _defenderMark.SetActive(isDefender);
        }

        public void InitEmptyScout()
        {
            _unit = null;
            _onClick = null;
            _unitContent.SetActive(false);
            _emptyScout.SetActive(true);
        }

        public void OnClick()
        {
            if (_unit != null && _onClick != null)
            {
                _onClick(_unit);
            }
        }
    }
}
