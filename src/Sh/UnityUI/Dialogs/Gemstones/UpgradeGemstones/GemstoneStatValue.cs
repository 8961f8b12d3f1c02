/*
 * Fills one stat row in a gemstone upgrade view. The icon, localized name and current value come
 * from the current stone. When a new stone is given, its value is shown beside an arrow; with no
 * new stone, both are hidden.
 */
using Sh.Storage;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;
 
namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones
{
	public class GemstoneStatValue : MonoBehaviour
	{
		#region Inspector Public Methods

		[SerializeField]
		private Image _icon;
		[SerializeField]
		private Text _statName;
		[SerializeField]
		private Text _currentValue;
		[SerializeField]
		private Text _newValue;
		[SerializeField]
		private GameObject _arrow;

		public void UpdateView(StoredGemstone currentStone, StoredGemstone newStone)
		{
			_icon.sprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(currentStone.GetStatIcon());
			_statName.text = string.Format("{0}:", Localization.Get(currentStone.GetStatName()));
			_currentValue.text = string.Format("{0}", currentStone.GetStatParametrValue());
			// A null new stone means there is nothing to compare, so only the current value stays
			// visible.
			if (newStone == null)
			{
				_newValue.gameObject.SetActive(false);
				_arrow.SetActive(false);
				return;
			}

			_newValue.text = string.Format("{0}", newStone.GetStatParametrValue());
			_newValue.gameObject.SetActive(true);
			_arrow.SetActive(true);
		}

		#endregion
	}
}
