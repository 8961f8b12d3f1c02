using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// A room's upgrade dialog with a progress panel comparing the room's capacity now, at the next
    /// grade and at the top one (for the barracks, its places for units). Rooms that show something
    /// else fill the panel in their own InitProgressPanel.
    /// </summary>
    public class ProgressUpgradeRoomDialog : BaseUpgradeRoomDialog
    {
        [SerializeField] private RoomUpgradePanel _progressPanelPrefab;

        protected RoomUpgradePanel _progressPanel;

        protected override void InitUpgradeRoom()
        {
            _progressPanel = Instantiate(_progressPanelPrefab, transform, false);
            _progressPanel.SetDescriptionText(Localization.Get(room.Room.LongDescription));
            InitProgressPanel();
        }

        protected virtual void InitProgressPanel()
        {
            Settings.Room current = room.Room;
            int now = RoomCapacity.Get(current);
            int next = RoomCapacity.Get(DataHelper.GetRoom(current.Id, current.Grade + 1, current.StackSize));
            int max = RoomCapacity.Get(DataHelper.GetRoomMaxGrade(current));
            _progressPanel.Panel.SetProgress(max, now, next);
            _progressPanel.Panel.SetNextText("+" + StringUtils.FormatInt(next - now));
            if (!_upgradeRoom.UpgradeRestricted())
                DisableWarning();
        }
    }
}
