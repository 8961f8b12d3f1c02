/*
 * Small icon with an optional counter and a frame tint that opens a text tooltip when clicked;
 * Init stores the localized description that OnClick later shows, so Init must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;


namespace Sh.UnityUI
{
	public class IconWithTooltip : MonoBehaviour
	{
		#region Inspector

		[SerializeField]
		private Image _icon;

		[SerializeField]
		private Text _countText;

		[SerializeField]
		private GameObject _counter;

		[SerializeField]
		private Image[] _frame;

		#endregion

		private string _tooltipText;

		public void Init(string icon, string description, bool withoutLabel = false)
		{
			_tooltipText = Localization.Get(description);
			_icon.sprite = Main.Instance.ResourcesManager.Icons.Get(icon);
			_icon.preserveAspect = true;
		}

		public void SetCount(int count)
		{
			// The int overload hides the counter for a count of 0 or 1, while the string overload
			// shows it for any non-empty text.
			_counter.SetActive(count > 1);
			_countText.text = count.ToString();
		}

		public void SetCount(string count)
		{
			_counter.SetActive(!string.IsNullOrEmpty(count));
			_countText.text = count;
		}

		public void SetFrameColor(Color color)
		{
			if (_frame == null)
				return;

			foreach (var image in _frame)
				image.color = color;
		}

		public void OnClick()
		{
			var tooltip = Main.Instance.GuiManager
				.ShowTooltip<DefenceTypeUpgradeTooltip>(GetComponentInParent<GuiBase>(), transform.position);
			tooltip.Init(_tooltipText);
		}
	}
}
