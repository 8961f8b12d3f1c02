/*
 * Dialog that offers a reward for watching an ad, shows a cooldown timer while no ad can be shown,
 * and has a button that closes dialogs and opens the global map. Init subscribes to the ad
 * controller's change event, sets the quantity icon, builds the localized description and then
 * draws the ad section. RefreshAdContent redraws that section on every change. OnWatchClick checks
 * the lock, the cooldown and whether ads are available, in that order, before starting the ad.
 * OnDestroy removes the subscription made in Init.
 */
using Scripts.UnityUI.Dialogs.AdminMessages;
using Sh.Festivals;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Components;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Lottery
{
	public class HasNotFestivalResourceDialog : BaseDialog
	{
		[SerializeField] Text _messageHeader, _simpleMessage;
		[SerializeField] RectTransform _descriptionContainer;
		[SerializeField] NewsParagraphView _paragraphPrefab;
		[SerializeField] RectTransform _adButton;
		[SerializeField] RectTransform _enableContent;
		[SerializeField] RectTransform _disableContent;
		[SerializeField] Image _resourceIcon;
		[SerializeField] Text _resourceValue;
		[SerializeField] Timer _timer;
		[SerializeField] Image _quantityResourceIcon;


		FestivalAdController _adController;

		public void Init(FestivalAdController adController)
		{
			_adController = adController;
			// Paired with the unsubscribe in OnDestroy, so the button and reward stay in step with
			// the controller.
			_adController.OnChanged += RefreshAdContent;

			_quantityResourceIcon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(_adController.RewardType);
			_quantityResourceIcon.preserveAspect = true;


			//fill text
			string message = Localization.Get("LID.LotteryHasNotResourceDialog.Description");
			ParagraphedMessageBuilder.BuildMessage(message, _messageHeader, _simpleMessage, _descriptionContainer,
				new List<NewsParagraphView>(), _paragraphPrefab);

			RefreshAdContent();
		}

		void RefreshAdContent()
		{
			// The button looks disabled during a cooldown or a pending request, but it stays
			// clickable so OnWatchClick can show why.
			_adButton.gameObject.SetDesaturated(!_adController.CanShow || _adController.IsLocked);

			// enable / disable ad content
			_enableContent.gameObject.SetActive(_adController.CanShow);
			_disableContent.gameObject.SetActive(!_adController.CanShow);

			if (_adController.CanShow)
			{
				_resourceIcon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(_adController.RewardType);
				_resourceValue.text = "+" + StringUtils.FormatInt(_adController.RewardValue);
				_resourceIcon.preserveAspect = true;
			}
			else
			{
				// Restarts the countdown to TimeToCanWatch, with each tick formatted through
				// OnAdCooldownTimer.
				_timer.Init(_adController.TimeToCanWatch, OnAdCooldownTimer);
			}
		}

		string OnAdCooldownTimer(int leftSeconds) { return DateUtils.FormatSeconds(leftSeconds, 2); }

		public void OnWatchClick()
		{
			// The lock is checked before the cooldown, so a pending request shows the waiting
			// message rather than the cooldown one.
			if (_adController.IsLocked)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Shop.AdsChest.WaitingServerAnswer"));
				return;
			}

			if (!_adController.CanShow)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Shop.AdsChest.CooldownNotification"));
				return;
			}

			// Watch
			if (_adController.AdsEnabled)
			{
				_adController.StartWatch();
				Hide(false);
			}
			else
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Shop.AdsChest.NotAvailable"));
			}
		}

		public void OnGoToMap()
		{
			// Open dialogs are closed before switching to the global map.
			Main.Instance.GuiManager.CloseActiveDialogs();
			Main.Instance.Session.TravelMap.ShowGlobalMap();
		}

		void OnDestroy()
		{
			_adController.OnChanged -= RefreshAdContent;
		}
	}
}
