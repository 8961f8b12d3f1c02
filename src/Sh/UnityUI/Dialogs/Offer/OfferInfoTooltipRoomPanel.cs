/*
 * Shows one room in the offer tooltip: its localized name, the grade it reaches and one slot per
 * sub-upgrade, rebuilt from scratch on each Init.
 */
using Sh.Offers.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Offer
{
	public class OfferInfoTooltipRoomPanel : MonoBehaviour
	{
		[SerializeField] GameObject _roomCaptionGameObject;
		[SerializeField] Transform _upgradesContent;

		[SerializeField] Text _nameText;
		[SerializeField] Text _levelText;

		[SerializeField] OfferInfoTooltipSubUpgradeSlot _subUpgradePrefab;


		public void Init(OfferInfoTooltipData.RoomInfo roomInfo)
		{
			// The caption shows only when the target grade is above the room's current grade, e.g.
			// target 3 over current 2.
			_roomCaptionGameObject.SetActive(roomInfo.TargetGrade > roomInfo.Room.Room.Grade);
			_nameText.text = Localization.Get(roomInfo.Room.Room.Name);
			// When the room asks for a grade lowered by one, the level shown is TargetGrade - 1
			// but never below 1, so target 4 shows 3 and target 1 still shows 1.
			_levelText.text = Localization.Get("LID.OfferDialog.Tooltip.Level$1", !roomInfo.Room.ShouldDisplayGradeDecreasedByOne() ? roomInfo.TargetGrade : Mathf.Max(1, roomInfo.TargetGrade - 1));

			UI.UIUtils.DestroyChildren(_upgradesContent);

			foreach (var upgradeData in roomInfo.SubUpgrades)
			{
				var element = Instantiate(_subUpgradePrefab, _upgradesContent, false);
				element.Init(upgradeData);
			}
		}
	}
}
