using Sh;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs
{
    /// <summary>
    /// A mob of a PvE battle: its portrait, its battle class and the mob's description. Opened
    /// from a slot of the battle statistics, for a unit of the battle or for a mob's settings.
    /// </summary>
    public class PveMobDescription : BaseDialog
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _nameLabel;
        [SerializeField] private Image _classIcon;
        [SerializeField] private Text _classDescription;
        [SerializeField] private Text _description;

        public void Init(BattleObject battleObject, BattleClass battleClass, string description)
        {
            _nameLabel.text = Localization.Get(battleObject.Unit.Name);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(DataHelper.GetMobSettings(battleObject.Unit.SourceId).Icon);
            Init(battleClass, description);
        }

        public void Init(MobSettings mob, BattleClass battleClass, string description)
        {
            _nameLabel.text = string.Empty;
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(mob.Icon);
            Init(battleClass, description);
        }

        private void Init(BattleClass battleClass, string description)
        {
            bool hasClass = battleClass != null;
            _classIcon.gameObject.SetActive(hasClass);
            _classDescription.gameObject.SetActive(hasClass);
            if (hasClass)
            {
                _classIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(battleClass.Icon);
                _classDescription.text = Localization.Get(battleClass.Description);
            }

            _description.text = Localization.Get(description);
        }
    }
}
