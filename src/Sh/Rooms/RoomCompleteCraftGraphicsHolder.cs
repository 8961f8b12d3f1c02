/*
 * Shows a completed-craft icon. The named overload shows a throbber until the icon has loaded
 * asynchronously, while the sprite overload shows the icon at once.
 */
using Sh.ResourceLoading.Icons;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Rooms
{
	public class RoomCompleteCraftGraphicsHolder : MonoBehaviour
	{
		[SerializeField] private Image _icon;
		[SerializeField] private GameObject _throbber;

		public void SetIcon(string iconName)
		{
			_icon.gameObject.SetActive(false);
			_throbber.SetActive(true);

			// The completion callback swaps the throbber for the loaded icon.
			RawIconLoader.GetOrCreate(_icon.gameObject).Load(_icon, () =>
			{
				_icon.gameObject.SetActive(true);
				_throbber.SetActive(false);
			}
			, iconName);
		}

		public void SetIcon(Sprite sprite)
		{
			_icon.sprite = sprite;
			_icon.gameObject.SetActive(true);
			_throbber.SetActive(false);
		}
	}
}
