using Sh.UnityUI.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The main screen's builders counter: free builders out of all the location has. A click
    /// offers to buy another builder.
    /// </summary>
    public class WorkersPanel : MonoBehaviour
    {
        [SerializeField] private Text _count;

        public void Refresh()
        {
            var location = Game.Instance.Location;
            _count.text = location.ActivityManager.GetFreeWorkersForDisplay() + "/" + location.WorkersCount;
        }

        public void OnClick()
        {
            Main.Instance.GuiManager.ShowDialog<BuyWorkerDialog>();
        }
    }
}
