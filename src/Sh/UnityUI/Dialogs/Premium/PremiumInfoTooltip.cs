using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Premium
{
    /// <summary>
    /// The hint about the premium account over a slot: a text and the premium mark when asked.
    /// </summary>
    public class PremiumInfoTooltip : BaseTooltip
    {
        [SerializeField] private Text _text;
        [SerializeField] private GameObject _premiumMark;

        public void Init(string text, bool showPremiumMark)
        {
            _text.text = text;
            _premiumMark.SetActive(showPremiumMark);
        }
    }
}
