using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Explains what upgrading a defence type gives.
    /// </summary>
    public class DefenceTypeUpgradeTooltip : BaseTooltip
    {
        [SerializeField] private Text _text;

        public void Init(string text)
        {
            _text.text = text;
        }
    }
}
