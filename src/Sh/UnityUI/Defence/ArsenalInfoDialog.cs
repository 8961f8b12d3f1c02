/*
 * A room info dialog for an arsenal. It adds an upgrade panel comparing the number of defence
 * types available at the room's current grade with the number at its maximum grade.
 */
using Sh.UnityUI.Dialogs;
using UnityEngine;

namespace Sh.UnityUI.Defence
{
  public class ArsenalInfoDialog : BaseRoomDialog
  {
    [SerializeField]
    private RoomUpgradePanel _upgradePanelPrefab;
    [SerializeField]
    private Sprite _icon;
    [SerializeField]
    private string _labelId;
    [SerializeField]
    private int _limitIconSize;
    private RoomUpgradePanel _upgradePanel;

    protected override void Init()
    {
      this._upgradePanel = Object.Instantiate<RoomUpgradePanel>(this._upgradePanelPrefab, this.transform, false);
      this._upgradePanel.SetDescriptionText(Localization.Get(this.room.Room.LongDescription));
      int count = DataHelper.DefenceData.GetAvailableTypesForRoom(this.room.Room).Count;
      int maxCount = DataHelper.DefenceData.GetAvailableTypesForRoom(DataHelper.GetRoomMaxGrade(this.room.Room)).Count;
      // Both counts come from the same lookup. For example, 3 types now and 5 at the maximum grade
      // pass 5 and 3 to both progress and value.
      this._upgradePanel.Panel.SetProgress(maxCount, count);
      this._upgradePanel.Panel.SetValue(maxCount, count);
      this._upgradePanel.Panel.SetIcon(this._icon, this._limitIconSize);
      this._upgradePanel.Panel.SetLabelLID(this._labelId);
    }
  }
}
