using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Premium
{
    /// <summary>
    /// The premium mark of a room upgrade dialog: how many percent the premium account takes off
    /// the build time; a click tells about it over the dialog.
    /// </summary>
    public class PremiumRoomUpgradeButton : MonoBehaviour
    {
        [SerializeField] private Text _reduction;

        private int _reductionPercent;
        private GuiBase _owner;

        public void Init(int reductionPercent, GuiBase owner)
        {
            _reductionPercent = reductionPercent;
            _owner = owner;
            _reduction.text = string.Format("-{0}%", reductionPercent);
        }

        public void OnClick()
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<PremiumInfoTooltip>(_owner, transform.position);
            tooltip.Init(Localization.Get("LID.Premium.BuildTimeReduction", _reductionPercent), true);
        }
    }
}
