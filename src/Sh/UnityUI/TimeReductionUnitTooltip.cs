/*
 * Shows a unit's craft time reduction from alchemy and from items as percentages, hiding each row
 * whose coefficient is below 0.0001.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class TimeReductionUnitTooltip : BaseTooltip
    {
        [SerializeField] private RectTransform _alchemistLayout;
        [SerializeField] private Text _alchemistText;
        [SerializeField] private RectTransform _equipmentLayout;
        [SerializeField] private Text _equipmentText;

        /// <summary>
        /// The format drops leading and trailing zeros: 0.125 shows as 12.5%, and 0.005 as .5%. A
        /// row hidden here is never shown again, so reusing an instance with a later Init keeps it
        /// hidden.
        /// </summary>
        public void Init(Sh.Units.Unit unit)
        {
            float alchemistCoefficient = BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientFromAlchemy(unit);
            if (alchemistCoefficient < 0.0001f)
            {
                _alchemistLayout.gameObject.SetActive(false);
            }
            else
            {
                _alchemistText.text = string.Format("{0:####.##}%", alchemistCoefficient * 100);
            }

            float equipmentCoefficient = BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientFromItems(unit);
            if (equipmentCoefficient < 0.0001f)
            {
                _equipmentLayout.gameObject.SetActive(false);
            }
            else
            {
                _equipmentText.text = string.Format("{0:####.##}%", equipmentCoefficient * 100);
            }
        }
    }
}
