using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	/// <summary>
	/// The tile of an equipment that is not chosen yet: its icon on a frame of its rarity, with
	/// the received mark and the question mark of a random item shown as asked.
	/// </summary>
	public class RandomEquipmentSlot : MonoBehaviour
	{
		[SerializeField] private Image _icon;
		[SerializeField] private Image _frame;
		[SerializeField] private GameObject _receivedMark;
		[SerializeField] private GameObject _randomMark;

		public void Init(Rarity rarity, string icon, bool received, bool random)
		{
			_icon.sprite = Main.Instance.ResourcesManager.Icons.Get(icon);
			_frame.color = RarityColors.GetColor(rarity, SlotColorType.Reward);
			_receivedMark.SetActive(received);
			_randomMark.SetActive(random);
		}
	}
}
