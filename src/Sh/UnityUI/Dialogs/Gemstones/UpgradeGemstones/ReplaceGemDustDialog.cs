/*
 * Lets the player choose how much gem dust of one resource type to add or remove, from 1 up to the
 * given count, and shows the experience that amount yields. It then hands the type and chosen
 * count to a callback. InitAddDust or InitRemoveDust must run first to set the mode and tooltip
 * cases. Init builds the stored dust and starts the counter at the maximum. Buttons, hold ticks
 * and the text field all feed ChangeItemsCount, which clamps the value, tints the buttons and
 * refreshes the description, field and experience.
 */
using System;
using Sh.Storage;
using Sh.UI;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
 
namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones
{
	public class ReplaceGemDustDialog : BaseDialog
	{
		#region Inspector Private Fields

		[SerializeField]
		private Text _descriptionLabel;
		[SerializeField]
		private GemDustView _dustView;
		[SerializeField]
		private GameObject _amountSelector;
		[SerializeField]
		private Text _experience;
		[SerializeField]
		private Graphic _lessButton;
		[SerializeField]
		private Graphic _moreButton;
		[SerializeField]
		private RectTransform _counterPosition;
		[SerializeField]
		private InputField _countInput;

		#endregion


		#region Private Fields

		/// <summary>
		/// Sentinel outside 1..max, so Init's first ChangeItemsCount call always updates the view.
		/// </summary>
		private int _count = -1;

		private StoredGemDust _storedDust;
		private bool _isAddDust;

		private readonly Color _defaultColor = UIUtils.HexToColor("#117381FF");
		private readonly Color _desaturateColor = UIUtils.HexToColor("#11738180");

		private Action<Sh.Settings.ResourceType, int> _callback;
		private TooltipCase _moreThanMaxTooltipCase;
		private TooltipCase _lessThanMinTooltipCase;

		#endregion

		#region Public Enums

		public enum TooltipCase
		{
			RemoveLessThanZero,
			RemoveMoreThanContains,
			AddLessThanOne,
			AddMoreThanEnough,
			AddMoreThanPriceAllows,
			AddMoreThanHas,
		}
		#endregion


		#region Inspector Private Methods

		/// <summary>
		/// Add mode pairs the silent low-side case with a caller-chosen high-side case such as
		/// AddMoreThanEnough or AddMoreThanHas.
		/// </summary>
		internal void InitAddDust(Sh.Settings.ResourceType resourceType, int count, Action<Sh.Settings.ResourceType, int> callback, TooltipCase moreThanMaxTooltipCase)
		{
			_isAddDust = true;
			Init(resourceType, count, callback, TooltipCase.AddLessThanOne, moreThanMaxTooltipCase);
		}

		internal void InitRemoveDust(Sh.Settings.ResourceType resourceType, int count, Action<Sh.Settings.ResourceType, int> callback)
		{
			_isAddDust = false;
			Init(resourceType, count, callback, TooltipCase.RemoveLessThanZero, TooltipCase.RemoveMoreThanContains);
		}

		private void Init(Sh.Settings.ResourceType resourceType, int count, Action<Sh.Settings.ResourceType, int> callback, TooltipCase lessThanMinTooltipCase, TooltipCase moreThanMaxTooltipCase)
		{
			_lessThanMinTooltipCase = lessThanMinTooltipCase;
			_moreThanMaxTooltipCase = moreThanMaxTooltipCase;
			// _storedDust holds the full available amount and so sets the maximum, while the view
			// below is given a single unit of the same type.
			_storedDust = new StoredGemDust(resourceType, count);
			_callback = callback;
			_dustView.Init(new GemDustData(new StoredGemDust(resourceType, 1)));
			_dustView.SetReceivedBackground(false);
			// The amount selector is shown only when more than one unit is available; with exactly
			// one unit the count is fixed at 1.
			_amountSelector.gameObject.SetActive(GetMaxCounterValue() > 1);
			_descriptionLabel.supportRichText = true;
			ChangeItemsCount(GetMaxCounterValue());
			_countInput.enabled = GetMaxCounterValue() == GetMinCounterValue() ? false : true;
		}

		#endregion


		#region Inspector Public Methods

		public void OnReplaceClicked()
		{
			Hide(true);
			if (_callback != null)
			{
				// Hides first, then reports the dust type and the clamped count.
				_callback(_storedDust.Type, _count);
			}
		}

		public void OnLessItemsClicked()
		{
			ChangeItemsCount(_count - 1);
		}

		public void OnMoreItemsClicked()
		{
			ChangeItemsCount(_count + 1);
		}

		public void OnLessItemsTickHolded(int tickCount)
		{
			ChangeItemsCount(Mathf.Max(_count - tickCount, GetMinCounterValue()));
		}

		public void OnMoreItemsTickHolded(int tickCount)
		{
			// Holding jumps by tickCount but stops at the bound, so held buttons never trigger a
			// tooltip; e.g. count 2, max 10 and tickCount 12 give Min(14, 10) = 10.
			ChangeItemsCount(Mathf.Min(_count + tickCount, GetMaxCounterValue()));
		}

		private void ChangeCount(string raw, bool clamp)
		{
			int value;
			// A failed parse leaves the current count untouched; when editing ends, the field text
			// is restored to that count.
			if (!Int32.TryParse(raw, out value))
			{
				if (clamp)
				{
					_countInput.text = _count.ToString();
				}

				return;
			}

			ChangeItemsCount(value);
		}

		public void OnCountChanged(string raw)
		{
			ChangeCount(raw, false);
		}

		public void OnCountChangeComplete(string raw)
		{
			ChangeCount(raw, true);
		}

		#endregion

		#region Private And Protected Methods

		private void ChangeItemsCount(int count)
		{
			// Only add mode reports out-of-range requests, judged on the raw value before
			// clamping; e.g. typing 0 in add mode hits the low case, whose text is empty, so
			// nothing shows.
			if (_isAddDust)
			{
				if (count > GetMaxCounterValue())
				{
					ShowInfoTooltip(_moreThanMaxTooltipCase);
				}
				else if (count < GetMinCounterValue())
				{
					ShowInfoTooltip(_lessThanMinTooltipCase);
				}
			}

			// The check uses the unclamped value, so a request equal to the current count, such as
			// the same number parsed from the field again, changes nothing.
			if (count == _count)
			{
				return;
			}

			_count = Mathf.Clamp(count, GetMinCounterValue(), GetMaxCounterValue());
			_lessButton.color = _count > GetMinCounterValue() ? _defaultColor : _desaturateColor;
			_moreButton.color = _count < GetMaxCounterValue() ? _defaultColor : _desaturateColor;
			UpdateDescription();
		}

		private int GetMinCounterValue()
		{
			return 1;
		}

		private int GetMaxCounterValue()
		{
			return _storedDust.Count;
		}

		private void ShowInfoTooltip(TooltipCase tooltipCase)
		{
			string tooltipLid = GetTooltipText(tooltipCase);
			if (string.IsNullOrEmpty(tooltipLid))
			{
				return;
			}

			Vector3 tooltipPosition = _counterPosition.position;
			// Offsets the tooltip upward by half the counter's height times the canvas scale
			// factor.
			tooltipPosition.y += UIUtils.MainCanvas.scaleFactor * _counterPosition.sizeDelta.y / 2;
			var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), tooltipPosition);
			tooltip.Init(tooltipLid, SimpleTooltip.ArrowPointing.Down);
		}

		private string GetTooltipText(TooltipCase tooltipCase)
		{
			switch (tooltipCase)
			{
				case TooltipCase.RemoveLessThanZero:
					return Localization.Get("LID.ReplaceGemDustDialog.DustCountLimitToRemove");

				case TooltipCase.RemoveMoreThanContains:
					return Localization.Get("LID.ReplaceGemDustDialog.DustCountLimitToAddMax", CreateColoredItemName());

				case TooltipCase.AddLessThanOne:
					return string.Empty;

				case TooltipCase.AddMoreThanEnough:
					return Localization.Get("LID.ReplaceGemDustDialog.DustCountLimitForGemstone");

				case TooltipCase.AddMoreThanPriceAllows:
					return Localization.Get("LID.ReplaceGemDustDialog.DustCountLimitManaCost");

				case TooltipCase.AddMoreThanHas:
					return Localization.Get("LID.ReplaceGemDustDialog.DustCountLimitToAdd", CreateColoredItemName());
					
				default:
					Sh.Utils.Log.Logger.Error("GetTooltipLid unknown case " + tooltipCase);
					return string.Empty;
			}
		}

		private void UpdateDescription()
		{
			_countInput.text = _count.ToString();
			string lid = _isAddDust ? "LID.ReplaceGemDustDialog.AddDust" : "LID.ReplaceGemDustDialog.RemoveDust";
			_descriptionLabel.text = Localization.Get(lid, CreateColoredItemName());
			// The experience shown is looked up for the dust type and the whole chosen count.
			_experience.text = string.Format("{0}", DataHelper.Gemstones.GetExperienceForGemDust(_storedDust.Type, _count));
		}

		private string CreateColoredItemName()
		{
			// Wraps the localized dust name in a rich-text color tag built from the rarity colour
			// as RRGGBBAA hex.
			string color = ColorUtility.ToHtmlStringRGBA(RarityColors.GetColor(_storedDust.GetRarity()));
			string name = Localization.Get("LID.Gemstone.DustForUpgrade");
			return string.Format("<color=#{0}>{1}</color>", color, name);
		}
		#endregion

	}
}
