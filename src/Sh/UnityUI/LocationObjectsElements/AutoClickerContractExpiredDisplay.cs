/*
 * Shows or hides an expired-contract icon through the CanvasGroup alpha, switching its sprite
 * between the gold and fighter images; the GameObject stays active throughout.
 */
using System;
using Sh.Location.AutoClicker;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class AutoClickerContractExpiredDisplay : MonoBehaviour
	{
		[SerializeField]
		private Sprite _gold;
		[SerializeField]
		private Sprite _fighter;
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private CanvasGroup _canvasGroup;

		private void SetVisible(Boolean visible)
		{
			_canvasGroup.alpha = visible ? 1 : 0;
		}

		public void Hide()
		{
			SetVisible(false);
		}

		public void SetGold()
		{
			SetVisible(true);
			_icon.sprite = _gold;
		}

		public void SetFighter()
		{
			SetVisible(true);
			_icon.sprite = _fighter;
		}
	}
}
