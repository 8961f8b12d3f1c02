using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The battle class an item is made for: its icon and name.
    /// </summary>
    public class EquipmentBattleClassView : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;

        public void Init(BattleClass battleClass)
        {
            _icon.sprite = Main.Instance.SpriteStorages.BattleClasses.GetSprite(battleClass.Icon);
            _name.text = Localization.Get(battleClass.Description);
        }
    }
}
