/*
 * Shows a buff or debuff marker in battle and opens a tooltip at it when clicked. InitBuff shows
 * an up arrow, InitDebuff shows the value as a negative percentage, and each stores the tooltip
 * owner and localized text that OnClick passes to the GUI manager.
 */
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
	public class ModifierView : MonoBehaviour
	{
		[SerializeField] private Text _valueText;
		[SerializeField] private GameObject _arrowUp;
		private GuiBase _tooltipOwner;
		
		private RectTransform _rect;
		private string _tooltipDesc;

		private void Awake()
		{
			_rect = (RectTransform)transform;
		}
		
		public void InitBuff(GuiBase tooltipOwner)
		{
			_tooltipOwner = tooltipOwner;
			_valueText.gameObject.SetActive(false);
			_arrowUp.SetActive(true);
			_tooltipDesc = Localization.Get("LID.Crusade.Battle.BuffTooltip");
		}

		public void InitDebuff(GuiBase tooltipOwner, float value)
		{
			_tooltipOwner = tooltipOwner;
			_arrowUp.SetActive(false);
			_valueText.gameObject.SetActive(true);
			// The value is a fraction: 0.25 becomes "-25%".
			_valueText.text = $"-{Mathf.RoundToInt(value * 100f)}%";
			_tooltipDesc = Localization.Get("LID.ClanWar.Battle.DebuffTooltip");
		}

		public void OnClick()
		{
			var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(_tooltipOwner, GetTooltipPosition());
			tooltip.Init(_tooltipDesc, SimpleTooltip.ArrowPointing.Up);
		}

		private Vector3 GetTooltipPosition()
		{
			// Moves from the pivot to the rect's bottom center; e.g. pivot (0.5, 0.5) on a 100 by
			// 40 rect gives (0, -20), then (0, -10) after the lift below, before canvas scaling.
			var offset = (Vector2.right / 2 - _rect.pivot);
			var itemOffset = (Vector3)offset;
			itemOffset.Scale(_rect.rect.size);
			itemOffset = itemOffset + new Vector3(0.0f, 10.0f);
			itemOffset.Scale(UIUtils.MainCanvas.transform.localScale);
			return _rect.position + itemOffset;
		}
	}
}
