using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Maintenance
{
    /// <summary>
    /// Says that the server is stopped for maintenance. It cannot be closed; its button loads the
    /// game again.
    /// </summary>
    public class MaintenanceDialog : BaseDialog
    {
        [SerializeField]
        private Text _message;

        [SerializeField]
        private Button _reloadButton;

        protected void Awake()
        {
            _message.text = Localization.Get("LID.Maintenance.Description");
            _reloadButton.onClick.AddListener(OnReloadClick);
        }

        public override bool IsHandleBackForbidden()
        {
            return true;
        }

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }

        private void OnReloadClick()
        {
            Hide();
            Main.Instance.SceneController.Reload(ReloadReason.FromError);
        }
    }
}
