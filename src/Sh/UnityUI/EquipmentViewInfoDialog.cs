using Sh.Storage;
using Sh.Units;
using Sh.UnityUI.Dialogs.ShareToChat;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Describes an equipment view (an item's look): its name and description, and the unit that
    /// wears it when opened from a unit.
    /// </summary>
    public class EquipmentViewInfoDialog : BaseDialog
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _description;
        [SerializeField] private Text _unitName;

        public void Init(StoredEquipmentView view, bool fromStorage, bool showInStorage, ShareToChatDialogButtons shareButtonsType)
        {
            Fill(view);
            _unitName.gameObject.SetActive(false);
        }

        public void InitWithUnit(StoredEquipmentView view, Unit unit, ShareToChatDialogButtons shareButtonsType)
        {
            Fill(view);
            _unitName.gameObject.SetActive(true);
            _unitName.text = unit.UnitName;
        }

        private void Fill(StoredEquipmentView view)
        {
            _name.text = view.GetName();
            _description.text = view.GetDescription();
        }
    }
}
