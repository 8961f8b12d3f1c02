/*
 * Shows one sub-upgrade of a room: its new level, a spell or defence frame, its icon, and either
 * the old level or a marker for a new item.
 */
using Sh.Offers.Logic;
using Sh.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Offer
{
	public class OfferInfoTooltipSubUpgradeSlot : MonoBehaviour
	{
		[SerializeField] Text _level;

		[SerializeField] GameObject _spellSlot;
		[SerializeField] GameObject _defenceSlot;

		[SerializeField] Image _icon;

		[SerializeField] GameObject _currentLevelObject;
		[SerializeField] Text _currentLevelText;

		[SerializeField] GameObject _newGameObject;

		public void Init(IImprovableByOfferRoomContent data)
		{
			_level.text = Localization.Get("LID.OfferDialog.Tooltip.Level$1", data.GetNewLevel());

			// Both frames read the same flag, so exactly one of them is active.
			_spellSlot.SetActive(data.ShouldUseSpellSlot());
			_defenceSlot.SetActive(!data.ShouldUseSpellSlot());

			// With an old level, the current-level text shows it; without one, that text is
			// blanked and the new-item object appears instead.
			_currentLevelObject.SetActive(data.HasOldLevel());
			_currentLevelText.text = !data.HasOldLevel() ? string.Empty : data.GetOldLevel().ToString();
			_newGameObject.SetActive(!data.HasOldLevel());

			_icon.sprite = data.GetIconSprite();
		}
	}
}
