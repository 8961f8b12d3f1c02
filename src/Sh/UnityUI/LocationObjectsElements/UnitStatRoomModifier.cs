using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// The gain a room would give a unit dragged over it: a stat or resource icon and its value,
    /// or a time reduction in percent.
    /// </summary>
    public class UnitStatRoomModifier : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _value;

        public void Init(Sprite icon, int delta, bool signNeeded, bool isResource)
        {
            _icon.gameObject.SetActive(true);
            _icon.sprite = icon;
            _value.text = (signNeeded && delta > 0 ? "+" : "") + delta.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// delta is a portion: 0.15 shows 15%.
        /// </summary>
        public void InitForTimeReduction(float delta, bool signNeeded, bool isPercent)
        {
            _icon.gameObject.SetActive(false);
            int percent = Mathf.RoundToInt(delta * 100f);
            _value.text = (signNeeded ? "-" : "") + percent.ToString(CultureInfo.InvariantCulture) + (isPercent ? "%" : "");
        }
    }
}
