/*
 * Tooltip for clan resource donations whose texts change only when Init reads the session's clan
 * donate system.
 */
namespace Scripts.UnityUI.Dialogs.Clans
{
    using Sh;
    using Sh.UnityUI;
    using UnityEngine;
    using UnityEngine.UI;

    public class ClanResoursecDonateTooltip : BaseTooltip
    {
        [SerializeField]
        private Text _tooltipCount;

        [SerializeField]
        private Text _tooltipCooldown;    

        public void Init()
        {
            _tooltipCount.text = Main.Instance.Session.ClanManager.GetDonateSystem().GetDonatedTodayPieces() + "/" + DataHelper.Clans.MaxDonatePiecesCountPerDay;
            // The cooldown is the reset time minus the current server time, in seconds.
            _tooltipCooldown.text = DateUtils.FormatSeconds(Main.Instance.Session.ClanManager.GetDonateSystem().GetDonatedPiecesResetTime() - GameTime.ServerTime, 2);
        }
    }
}
