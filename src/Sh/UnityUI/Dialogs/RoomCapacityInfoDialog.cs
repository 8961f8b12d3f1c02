/*
 * Compares a room's capacity with its top grade's, both taken from RoomCapacity.Get, on one bar
 * and one value label.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// A room's info dialog: its description and its capacity against the top grade's.
    /// </summary>
    public class RoomCapacityInfoDialog : BaseRoomDialog
    {
        [SerializeField] private RoomUpgradePanel _upgradePanelPrefab;

        private RoomUpgradePanel _upgradePanel;

        protected override void Init()
        {
            // A new panel goes under this dialog on each Init. The bar gets only max and current,
            // with no next-grade step.
            _upgradePanel = Instantiate(_upgradePanelPrefab, transform, false);
            _upgradePanel.SetDescriptionText(Localization.Get(room.Room.LongDescription));
            int current = RoomCapacity.Get(room.Room);
            int max = RoomCapacity.Get(DataHelper.GetRoomMaxGrade(room.Room));
            _upgradePanel.Panel.SetProgress(max, current);
            _upgradePanel.Panel.SetValue(max, current);
        }
    }
}
