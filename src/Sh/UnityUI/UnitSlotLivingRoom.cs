/*
 * Living-room slot that shows at most one status widget for its unit: breeding cooldown progress,
 * pregnancy progress, a pregnancy-complete panel or a waiting-for-pair panel. Refresh picks the
 * widget from this unit's state and the other slot's unit, and returns whether any widget is
 * shown. Clicking a widget opens a tooltip, which is remembered so it can be hidden when the
 * active widget changes or the slot is destroyed. A dragged slot has every widget hidden.
 */
using Sh.UnityUI.ProgressBars;

namespace Sh.UnityUI
{
	using UnityEngine;
	using Sh.ServerInteraction;
	using Sh.Units;
	using Sh.UI;

	public class UnitSlotLivingRoom : UnitSlot
	{
		[SerializeField]
		private GameObject _waitPairPanel;

		[SerializeField]
		private GameObject _pregnancyCompletePanel;

		[SerializeField]
		private ValueProgressBar _pregnancyProgress;

		[SerializeField]
		private ValueProgressBar _pregnancyCooldownProgress;

		/// <summary>
		/// Stored and returned only. Nothing in this slot uses it.
		/// </summary>
		private int _pairId;

		private BaseTooltip _activeTooltip;

		private GameObject _lastActiveWidget;

		#region life cycle

		/// <summary>
		/// Hides any open tooltip before the slot goes away.
		/// </summary>
		protected override void OnDestroy()
		{
			OnActiveWidgetChanged();
			base.OnDestroy();
		}

		#endregion //life cycle

		#region Set Slot data

		public void SetPairId(int value)
		{
			_pairId = value;
		}

		public int GetPairId()
		{
			return _pairId;
		}
		#endregion //Set Slot data

		#region Visibility

		private void SetActiveWidget(GameObject widget)
		{
			// Each widget is active only when it is the one passed in, so passing null hides all
			// four.
			_waitPairPanel.SetActive(_waitPairPanel == widget);
			_pregnancyProgress.gameObject.SetActive(_pregnancyProgress.gameObject == widget);
			_pregnancyCompletePanel.SetActive(_pregnancyCompletePanel == widget);
			_pregnancyCooldownProgress.gameObject.SetActive(_pregnancyCooldownProgress.gameObject == widget);

			// Tooltips are hidden when the widget reference changes or either value is null. For
			// example, a switch from cooldown to pregnancy closes an open tooltip, while
			// refreshing the same widget keeps it open.
			if (!ReferenceEquals(widget, _lastActiveWidget) || widget == null || _lastActiveWidget == null)
			{
				_lastActiveWidget = widget;
				OnActiveWidgetChanged();
			}
		}

		private void OnActiveWidgetChanged()
		{
			if (_activeTooltip != null)
			{
				_activeTooltip.Hide();
			}
		}

		public bool Refresh(UnitSlotLivingRoom another)
		{
			if (GetUnit() == null)
			{
				ClearActiveWidget();
				return false;
			}
			var unit = GetUnit();
			//pragnancy cooldown
			if (!unit.IsBreedingAvailable())
			{
				// Cooldown takes priority over pregnancy. Here leftTime is actually elapsed time.
				// For example, a duration of 3600 started 600 seconds ago fills the bar to 600 of
				// 3600 and shows 3000 seconds remaining.
				SetActiveWidget(_pregnancyCooldownProgress.gameObject);
				var data = unit.PregnancyCooldown;
				var total = data.Duration;
				var leftTime = GameTime.ServerTime - data.StartTime;
				_pregnancyCooldownProgress.SetProgress(total, leftTime);
				_pregnancyCooldownProgress.SetText(DateUtils.FormatSeconds(data.Duration - leftTime));
				return true;
			}
			//is pregnat 
			if (unit.IsPregnant())
			{
				var pregnancy = unit.GetPregnancy();
				var total = pregnancy.GetTotalDuration();
				// Elapsed time is the total minus the time left. For example, a total of 7200 with
				// 1800 left gives 5400.
				var leftTime = pregnancy.GetTotalDuration() - pregnancy.GetLeftTime();

				_pregnancyProgress.SetProgress(total, leftTime);
				var leftSeconds = pregnancy.GetLeftTime();
				// Once the time left reaches zero or goes below it, the complete panel replaces
				// the progress bar.
				SetActiveWidget(leftSeconds > 0 ? _pregnancyProgress.gameObject : _pregnancyCompletePanel);
				_pregnancyProgress.SetText(DateUtils.FormatSeconds(leftSeconds));
				return true;
			}

			//normal
			if (another != null)
			{
				// The wait panel shows when the other slot is empty, or when its unit is on
				// breeding cooldown or is pregnant. When no other slot is given, no widget is
				// shown.
				if (another.IsEmpty() || !another.GetUnit().IsBreedingAvailable() || another.GetUnit().IsPregnant())
				{
					SetActiveWidget(_waitPairPanel);
					return true;
				}
			}
			ClearActiveWidget();
			return false;
		}

		public void ClearActiveWidget()
		{
			SetActiveWidget(null);
		}

		 #endregion // Visibility
		
		#region handlers

		public void OnWaitPairClicked()
		{
			// The tooltip opens under the nearest GuiBase parent, at the wait panel's world
			// position.
			var tooltip = Main.Instance.GuiManager.ShowTooltip<Sh.UnityUI.Dialogs.Components.LivingRoomSlotTooltip>(
				GetComponentInParent<GuiBase>(), _waitPairPanel.transform.position);
			tooltip.Init(Localization.Get("LID.LivingRoom.Tooltip.WaitPair.Descr"));
			_activeTooltip = tooltip;
		}

		public void OnBreedingCooldownProgressClicked()
		{
			var tooltip = Main.Instance.GuiManager.ShowTooltip<Sh.UnityUI.Dialogs.Components.LivingRoomSlotTooltip>(
				GetComponentInParent<GuiBase>(), GetTooltipPosition(_pregnancyCooldownProgress.transform as RectTransform));
			tooltip.Init(Localization.Get("LID.LivingRoom.Tooltip.BreedingCooldown.Descr"));
			_activeTooltip = tooltip;
		}

		public void OnPregnancyProgressClicked()
		{
			var tooltip = Main.Instance.GuiManager.ShowTooltip<Sh.UnityUI.Dialogs.Components.LivingRoomSlotTooltip>(
				GetComponentInParent<GuiBase>(), GetTooltipPosition(_pregnancyProgress.transform as RectTransform));
			tooltip.Init(Localization.Get("LID.LivingRoom.Tooltip.PregnancyProgress.Descr"));
			_activeTooltip = tooltip;
		}

		public void OnPregnancyCompleteClicked()
		{
			var tooltip = Main.Instance.GuiManager.ShowTooltip<Sh.UnityUI.Dialogs.Components.LivingRoomSlotTooltip>(
				GetComponentInParent<GuiBase>(), _pregnancyCompletePanel.transform.position);
			tooltip.Init(Localization.Get("LID.LivingRoom.Tooltip.PregnancyComplete.Descr"));
			_activeTooltip = tooltip;
		}

		/// <summary>
		/// Moves left by half the rect's width, scaled to world units by lossyScale.x. For example,
		/// a width of 200 at scale 0.5 moves the point 50 units left.
		/// </summary>
		private Vector3 GetTooltipPosition(RectTransform rectTransform)
		{
			//show tootip after left border of slot
			return rectTransform.position - (Vector3)(new Vector2(rectTransform.sizeDelta.x / 2, 0)) * rectTransform.lossyScale.x;
		}
		#endregion //handlers

		#region draggin
		
		private void HideDecors(UnitSlotLivingRoom slot)
		{
			slot.SetActiveWidget(null);
		}

		protected override DragItemBase GetDraggedObject()
		{
			var slot = base.GetDraggedObject() as UnitSlotLivingRoom;
			HideDecors(slot);
			return slot;
		}

		#endregion //draggin
	}
}
