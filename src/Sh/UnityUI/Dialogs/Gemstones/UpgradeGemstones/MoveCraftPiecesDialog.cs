/*
 * Lets the player choose how many craft pieces to add or remove, from 1 up to the count in the
 * given data, then hands the piece and count to a callback. InitAdd or InitRemove must be called
 * first to set the mode and tooltip cases, and Init then starts the counter at the maximum.
 * Buttons, hold ticks and the text field all feed ChangeItemsCount, which clamps the value, tints
 * the buttons and rewrites the texts.
 */
using System;
using Sh.Settings;
using Sh.UI;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;
 
namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones
{
	public class MoveCraftPiecesDialog : BaseDialog
	{
		#region Inspector Private Fields

		[SerializeField]
		private Text _descriptionLabel;
		[SerializeField]
		private GemCraftPieceView _craftPieceView;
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
		/// -1 lies outside the 1..max range, so the first ChangeItemsCount call from Init never
		/// hits the unchanged-count early return and always refreshes the view.
		/// </summary>
		private int _count = -1;

		private GemCraftPieceData _data;
		private bool _isAddDust;

		private readonly Color _defaultColor = UIUtils.HexToColor("#117381FF");
		private readonly Color _desaturateColor = UIUtils.HexToColor("#11738180");

		private Action<CraftPiece, int> _callback;
		private TooltipCase _moreThanMaxTooltipCase;
		private TooltipCase _lessThanMinTooltipCase;

		#endregion


		#region Public Enums

		public enum TooltipCase
		{
			RemoveLessThanZero,
			RemoveMoreThanContains,
			AddMoreThanPriceAllows,
			AddMoreThanHas,
			AddLessThanOne,
		}

		#endregion


		#region Private And Protected Methods

		/// <summary>
		/// The add mode's low-side case has empty tooltip text, so going below 1 is clamped without
		/// a tooltip, while the caller chooses which high-side message applies.
		/// </summary>
		internal void InitAdd(GemCraftPieceData data, Action<CraftPiece, int> callback, TooltipCase moreThanMaxTooltipCase)
		{
			_isAddDust = true;
			Init(data, callback, TooltipCase.AddLessThanOne, moreThanMaxTooltipCase);
		}

		internal void InitRemove(GemCraftPieceData data, Action<CraftPiece, int> callback)
		{
			_isAddDust = false;
			Init(data, callback, TooltipCase.RemoveLessThanZero, TooltipCase.RemoveMoreThanContains);
		}

		private void Init(GemCraftPieceData data, Action<CraftPiece, int> callback, TooltipCase lessThanMinTooltipCase, TooltipCase moreThanMaxTooltipCase)
		{
			_lessThanMinTooltipCase = lessThanMinTooltipCase;
			_moreThanMaxTooltipCase = moreThanMaxTooltipCase;
			_data = data;
			_callback = callback;
			_craftPieceView.Init(_data);
			_craftPieceView.SetReceivedBackground(false);
			_craftPieceView.HideCounter();
			_descriptionLabel.supportRichText = true;
			// The counter starts at the maximum count; when the maximum equals the minimum of 1
			// there is nothing to choose, so the text field is disabled.
			ChangeItemsCount(GetMaxCounterValue());
			_countInput.enabled = GetMaxCounterValue() == GetMinCounterValue() ? false : true;
		}
		#endregion

		#region Inspector Public Methods
 
		public void OnReplaceClicked()
		{
			// The dialog hides before the callback runs, which receives the piece and the already
			// clamped count.
			Hide(true);
			if (_callback != null)
			{
				_callback(_data.CraftPiece, _count);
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
			// Holding moves by tickCount at once but stops at the bound, so held buttons never
			// trigger a tooltip; e.g. count 3 and tickCount 4 give Max(-1, 1) = 1.
			ChangeItemsCount(Mathf.Max(_count - tickCount, GetMinCounterValue()));
		}
 
		public void OnMoreItemsTickHolded(int tickCount)
		{
			ChangeItemsCount(Mathf.Min(_count + tickCount, GetMaxCounterValue()));
		}
 
		private void ChangeCount(string raw, bool clamp)
		{
			int value;
			// Unparsable text (empty, letters, overflow) is ignored while typing; only when
			// editing ends is the field reset to the current count.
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

		private void ChangeItemsCount(int count)
		{
			if (_isAddDust)
			{
				// Tooltip checks use the raw request before clamping, and only in add mode; remove
				// mode clamps silently.
				if (count > GetMaxCounterValue())
				{
					ShowInfoTooltip(_moreThanMaxTooltipCase);
				}
				else if (count < GetMinCounterValue())
				{
					ShowInfoTooltip(_lessThanMinTooltipCase);
				}
			}

			// The comparison uses the unclamped request, so asking for 9 when the max is 5 and the
			// count is already 5 still passes and re-clamps to 5.
			if (count == _count)
			{
				return;
			}

			_count = Mathf.Clamp(count, GetMinCounterValue(), GetMaxCounterValue());
			_lessButton.color = _count > GetMinCounterValue() ? _defaultColor : _desaturateColor;
			_moreButton.color = _count < GetMaxCounterValue() ? _defaultColor : _desaturateColor;
			UpdateDescription();
		}

		private void ShowInfoTooltip(TooltipCase tooltipCase)
		{
			string tooltipLid = GetTooltipText(tooltipCase);
			if (string.IsNullOrEmpty(tooltipLid))
			{
				return;
			}

			Vector3 tooltipPosition = _counterPosition.position;
			// Raises the tooltip by half the counter's height scaled to the canvas; e.g.
			// scaleFactor 2 and height 40 lift it by 40.
			tooltipPosition.y += UIUtils.MainCanvas.scaleFactor * _counterPosition.sizeDelta.y / 2;
			var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), tooltipPosition);
			tooltip.Init(tooltipLid, SimpleTooltip.ArrowPointing.Down);
		}

		private string GetTooltipText(TooltipCase tooltipCase)
		{
			switch (tooltipCase)
			{
				case TooltipCase.AddMoreThanPriceAllows:
					return Localization.Get("LID.RecyclePieceDialog.PieceCountLimitGoldCost");

				case TooltipCase.RemoveLessThanZero:
					return Localization.Get("LID.RecyclePieceDialog.PieceCountLimitToRemove");

				case TooltipCase.RemoveMoreThanContains:
					return Localization.Get("LID.ReplaceGemDustDialog.PieceCountLimitToAddMax", GetColoredItemName());

				case TooltipCase.AddMoreThanHas:
					return Localization.Get("LID.ReplaceGemDustDialog.PieceCountLimitToAdd", GetColoredItemName());

				case TooltipCase.AddLessThanOne:
					return string.Empty;

				default:
					Log.Logger.Error("GetTooltipText unknown case " + tooltipCase);
					return string.Empty;
			}
		} 

		private void UpdateDescription()
		{
			_countInput.text = _count.ToString();
			string lid = _isAddDust ? "LID.RecyclePieceDialog.AddPiece" : "LID.RecyclePieceDialog.RemovePiece";
			_descriptionLabel.text = Localization.Get(lid, GetColoredItemName());
		}

		private string GetColoredItemName()
		{
			// Builds a rich-text color tag from the rarity colour as RRGGBBAA hex; Init enables
			// rich text on the label so the tag renders.
			string color = ColorUtility.ToHtmlStringRGBA(RarityColors.GetColor(_data.CraftPiece.Rarity));
			return string.Format("<color=#{0}>{1}</color>", color, Localization.Get("LID.Gemstone.PieceForRecycle"));
		}

		private int GetMinCounterValue()
		{
			return 1;
		}

		private int GetMaxCounterValue()
		{
			return _data.Count();
		}
		#endregion
	}
}
