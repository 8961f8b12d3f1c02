/*
 * Tooltip that shows a header and a description exactly as given to Init; the caller supplies both
 * texts already localized.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class SimpleTooltipWithHeader : BaseTooltip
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
