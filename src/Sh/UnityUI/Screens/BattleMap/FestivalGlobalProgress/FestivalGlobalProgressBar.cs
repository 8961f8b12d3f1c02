using Sh.Festivals.GlobalProgress;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.BattleMap.FestivalGlobalProgress
{
    /// <summary>
    /// The festival's global progress on the zone HUD: the value reached against the maximum, as
    /// a fill and as numbers.
    /// </summary>
    public class FestivalGlobalProgressBar : MonoBehaviour
    {
        [SerializeField] private Image _fill;
        [SerializeField] private Text _value;

        public void Init(IFestivalGlobalProgressManager manager)
        {
            long max = manager.GetMaxValue();
            long current = manager.GetCurrentValue();
            _fill.fillAmount = max > 0 ? Mathf.Clamp01((float) current / max) : 0;
            _value.text = current + "/" + max;
        }
    }
}
