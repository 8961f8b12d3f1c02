using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeEquipment
{
    /// <summary>
    /// One stat row: its icon and name.
    /// </summary>
    public class SimpleStatView : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;

        public void Init(Sprite icon, string name)
        {
            _icon.sprite = icon;
            _name.text = name;
        }
    }
}
