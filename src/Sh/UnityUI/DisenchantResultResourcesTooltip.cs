using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A hint with a header and a description over a reward or disenchant result slot.
    /// </summary>
    public class DisenchantResultResourcesTooltip : BaseTooltip
    {
        [SerializeField] private Text _header;
        [SerializeField] private Text _description;

        public void Init(string header, string description)
        {
            _header.text = header;
            _description.text = description;
        }
    }
}
