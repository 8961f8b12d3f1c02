using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Trophy
{
    /// <summary>
    /// The trophy standing in a pedestal slot: its icon.
    /// </summary>
    public class TrophiesDraggbleItem : MonoBehaviour
    {
        [SerializeField] private Image _icon;

        public TrophyData Data { get; private set; }

        public void SetTrophyData(TrophyData data)
        {
            Data = data;
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(data.IconName);
        }
    }
}
