using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// One class (stat) of a unit: its icon and value, with the bonus beside it when there is one.
    /// In a unit's info dialog a click explains the class.
    /// </summary>
    public class ClassesSlot : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _value;
        [SerializeField] private Text _bonus;

        private UnitInfoDialog _ownerDialog;
        private UnitStat _stat;

        public void Init(UnitInfoDialog ownerDialog, UnitStat stat, int value, int bonus = 0)
        {
            _ownerDialog = ownerDialog;
            _stat = stat;
            _icon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat);
            _value.text = StringUtils.FormatInt(value);
            _bonus.gameObject.SetActive(bonus != 0);
            _bonus.text = "+" + StringUtils.FormatInt(bonus);
        }

        public void OnClick()
        {
            if (_ownerDialog == null)
            {
                return;
            }
            Main.Instance.GuiManager.ShowTooltip<UnitAspectsTooltip>(_ownerDialog, transform.position)
                .InitForClass(_ownerDialog, DataHelper.StatData.GetUnitStatDescription(_stat));
        }
    }
}
