/*
 * Tooltip that sets a caption text and a description text; Init writes both, and the description
 * goes into a TextWithIcon.
 */
using Scripts.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney
{
    public class SimpleTooltipWithHeaderLeftAligned : BaseTooltip
    {
        [SerializeField]
        Text _caption;

        [SerializeField]
        TextWithIcon _text;

        public void Init(string caption, string description)
        {
            _caption.text = caption;
            _text.text = description;
        }
    }
}
