using Sh.UnityUI.Dialogs.UnitInfo;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A unit's potential in its info dialog; a click opens the potential dialog, where an
    /// editable unit's potential can be raised.
    /// </summary>
    public class PotentialSlot : MonoBehaviour
    {
        [SerializeField] private Text _title;

        private UnitInfoDialog _ownerDialog;
        private bool _editable;

        public void Init(UnitInfoDialog ownerDialog, bool editable)
        {
            _ownerDialog = ownerDialog;
            _editable = editable;
            _title.text = Localization.Get(string.Format("LID.Potential{0}", ownerDialog.Unit.Potential.Id));
        }

        public void OnClick()
        {
            Main.Instance.GuiManager.ShowDialog<UnitPotentialDialog>().Init(_ownerDialog.Unit, _editable);
        }
    }
}
