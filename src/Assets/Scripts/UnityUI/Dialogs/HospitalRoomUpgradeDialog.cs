/*
 * Fills the upgrade dialog's progress panel for a hospital room with heal-rate figures. It looks
 * up the current grade, the next grade and the top grade, and takes each rate as Value divided by
 * Interval. The bar is scaled to the top grade's rate.
 */
using Sh;
using Sh.Settings;
using Sh.UnityUI.Dialogs;

namespace Assets.Scripts.UnityUI.Dialogs
{
    public class HospitalRoomUpgradeDialog : ProgressUpgradeRoomDialog
    {
        protected override void InitProgressPanel()
        {
            var currentLevelRoom = room.Room;
            var nextLevelRoom = DataHelper.GetRoom(currentLevelRoom.Id, currentLevelRoom.Grade + 1, currentLevelRoom.StackSize);
            var maxLevelRoom = DataHelper.GetRoomMaxGrade(currentLevelRoom);

            var currentHealPerInterval = currentLevelRoom.HealSettings.Value / currentLevelRoom.HealSettings.Interval;
            var nextHealPerInterval = nextLevelRoom.HealSettings.Value / nextLevelRoom.HealSettings.Interval;
            
            _progressPanel.Panel.SetProgress(maxLevelRoom.HealSettings.Value / maxLevelRoom.HealSettings.Interval, currentHealPerInterval, nextHealPerInterval);
            // The label shows the gain of one grade up. For example, a current rate of 5 and a
            // next rate of 8 show "+3".
            _progressPanel.Panel.SetNextText($"+{StringUtils.FormatInt(nextHealPerInterval - currentHealPerInterval)}");
            
            // The restriction warning stays visible only while the upgrade is restricted.
            if (!_upgradeRoom.UpgradeRestricted())
            {
                DisableWarning();
            }
        }
    }
}
