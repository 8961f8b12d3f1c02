/*
 * Confirmation dialog for giving a clan reward to one member. Init fills the labels from the row
 * data, sets the button state, and subscribes five handlers to resource-manager and clan events;
 * OnDestroy removes those same five. The dialog hides itself once the member is no longer in the
 * player's clan or the player can no longer distribute this reward. Both buttons refuse to act
 * while a give-reward response is pending.
 */
using Sh.Clans.ClanResource;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
	public class DistributeClanRewardsConfirmDialog : BaseDialog
	{
		[SerializeField] 
		private GameObject _yesButton;

		[SerializeField] 
		private GameObject _noButton;

		[SerializeField] 
		private Text _descriptionText;

		[SerializeField] 
		private Text _playerLevel;
			
		[SerializeField] 
		private Text _playerName;

		private DistributeClanRewardDialogCarouselItemData _data;

		/// <summary>
		/// Resolved through Main.Instance on every access rather than cached.
		/// </summary>
		private static IClanResourceManager Manager => Main.Instance.Session.ClanManager.GetClanResourceManager();

		/// <summary>
		/// Expects a member row, not a divider, because GetPretender is dereferenced directly.
		/// </summary>
		public void Init(DistributeClanRewardDialogCarouselItemData data)
		{
			_data = data;
			
			_descriptionText.text = Localization.Get("LID.ClanRewards.Confirm.Text$1");
			_playerLevel.text = _data.GetPretender().GetCharacter().Level.ToString();
			_playerName.text = _data.GetPretender().GetCharacter().Name;

			RefreshButtons();

			Manager.WaitingForGiveRewardResponseChanged += OnWaitingForResponseChanged;
			Manager.PeriodChanged += HideIfNotValid;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan += HideIfNotValid;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged += HideIfNotValid;
			Manager.PreviousPeriodRewardGivedOut += HideIfNotValid;
		}


		private void HideIfNotValid()
		{
			if (!IsValidForGiveout())
			{
				Hide();
			}
		}


		protected void OnDestroy()
		{
			Manager.WaitingForGiveRewardResponseChanged -= OnWaitingForResponseChanged;
			Manager.PeriodChanged -= HideIfNotValid;
			Manager.PreviousPeriodRewardGivedOut -= HideIfNotValid;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan -= HideIfNotValid;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged -= HideIfNotValid;
		}
		
		
		private void OnWaitingForResponseChanged()
		{
			if (!IsValidForGiveout())
			{
				Hide();
				return;
			}
			RefreshButtons();
		}


		/// <summary>
		/// Valid only while the pretender's id is still among the player clan's members and the
		/// manager allows distributing this reward element.
		/// </summary>
		private bool IsValidForGiveout()
		{
			if (!Main.Instance.Session.ClanManager.GetPlayerClanSafe().ContainsMember(_data.GetPretender().GetId()))
				return false;

			return Manager.PlayerCanDistributeReward(_data.GetReward());
		}

		private void RefreshButtons()
		{
			// Both buttons are desaturated while a request is pending; OnWaitingForResponseChanged
			// calls this again whenever that flag changes.
			Desaturation.SetEnabled(_yesButton, Manager.IsWaitingForGiveRewardResponse());
			Desaturation.SetEnabled(_noButton, Manager.IsWaitingForGiveRewardResponse());
		}

		public void OnYesClick()
		{
			if (Manager.IsWaitingForGiveRewardResponse())
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.Warning.Wait"));
				return;
			}

			if (!IsValidForGiveout())
			{
				Hide();
				return;
			}
			
			// Hide is not called here; hiding is left to the subscribed handlers, which close the
			// dialog when IsValidForGiveout turns false.
			Manager.SendRewardToClanMember(_data.GetReward().GetId(), _data.GetPretender().GetId());
		}
		
		public void OnNoClick()
		{
			// The dialog cannot be dismissed while waiting, so it stays open until the response
			// flag changes.
			if (Manager.IsWaitingForGiveRewardResponse())
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.Warning.Wait"));
				return;
			}
		
			Hide();
		}
	}
}
