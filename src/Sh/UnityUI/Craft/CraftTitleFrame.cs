using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// The craft dialog's header: the group's name and the range of the stat the crafted item
    /// suits.
    /// </summary>
    public class CraftTitleFrame : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _statRange;

        public void SetTitle(string title, UnitStat stat, int min, int max)
        {
            _title.text = title;
            _statRange.text = string.Format("{0}-{1}", min, max);
        }
    }
}
