using System.Linq;
using Sh.UnityUI.Dialogs.PveActionProgress;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.BattleMap
{
    /// <summary>
    /// A PvE activity's icon on the battle map: the number of unique rewards it still offers; a
    /// click opens the activity's progress dialog.
    /// </summary>
    public class PveActivityIcon : MonoBehaviour
    {
        [SerializeField] private Text _rewardsCount;

        private IPveActivityProgressManager _manager;

        public void Init(IPveActivityProgressManager manager)
        {
            _manager = manager;
            Refresh();
        }

        public void Refresh()
        {
            _rewardsCount.text = StringUtils.FormatInt(_manager.ExtractRewards(true).Count());
        }

        public void OnClick()
        {
            Main.Instance.GuiManager.ShowDialog<PveActivityProgressDialog>().Init(_manager);
        }
    }
}
