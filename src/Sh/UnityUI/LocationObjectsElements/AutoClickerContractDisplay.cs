/*
 * Shows an auto-clicker contract's remaining time on a label that is active only while the
 * contract is active and SetVisible has last reported true.
 */
using System;
using Sh.Location.AutoClicker;
using Scripts.UnityUI.LocationObjectsElements;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class AutoClickerContractDisplay : MonoBehaviour, IVisibleAnchorUIContent
	{
		[SerializeField]
		private Text _timeLeftLabel;

		private AutoClickerContract _contract;
		private Boolean _visibleFromOutside;
		private Boolean _visibleByConrtact;
		private Int32 _lastDisplayedTime;

		public void Init(AutoClickerContract contract)
		{
			_contract = contract;
			// MinValue never equals a real countdown, so the first active frame writes the label.
			_lastDisplayedTime = Int32.MinValue;
		}

		private void Update()
		{
			if (_contract != null && _contract.IsActive())
			{
				_visibleByConrtact = true;
				Int32 currentProgressTime = _contract.GetSecondsLeft();
				// Formatting runs only when the whole-second value changes, not every frame.
				if (currentProgressTime != _lastDisplayedTime)
				{
					_lastDisplayedTime = currentProgressTime;
					_timeLeftLabel.text = DateUtils.FormatSeconds(_lastDisplayedTime, 2);
				}
			}
			else
			{
				_visibleByConrtact = false;
			}

			UpdateVisibility();
		}

		public void SetVisible(Boolean value)
		{
			_visibleFromOutside = value;
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			_timeLeftLabel.gameObject.SetActive(_visibleByConrtact && _visibleFromOutside);
		}
	}
}
