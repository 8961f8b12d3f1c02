/*
 * Tooltip that shows a localized header and description exactly as passed to Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Tooltips
{
    public class SimpleTooltipWithHeaderVerticalLeftAligned : BaseTooltip
    {
        [SerializeField] private Text _headerLabel;
        [SerializeField] private Text _descriptionLabel;

        public void Init(string localizedHeader, string localizedDescription)
        {
            _headerLabel.text = localizedHeader;
            _descriptionLabel.text = localizedDescription;
        }
    }
}
