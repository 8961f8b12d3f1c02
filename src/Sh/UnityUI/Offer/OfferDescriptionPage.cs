/*
 * Lays out one offer page: title, background, countdown, buy and old price, rewards and random
 * rewards placed into cells of a scheme grid, descriptions, and an optional custom display prefab.
 * Content handed to the grid for descriptions and units is not applied at once. It is queued in
 * _onLayoutComplete, and one end-of-frame coroutine runs the whole queue. Enabling the object
 * resumes the countdown and restarts that wait. Clear resets the labels, stops both coroutines,
 * drops the queue and destroys the custom display, so the same page can be filled again for
 * another offer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.ResourceLoading.Icons;
using Sh.UnityUI.Dialogs.Components;
using Sh.Offers;
using Sh.Rewards;
using Sh.Rewards.AdditionalViews;
using Sh.Settings;
using static Sh.Settings.OfferWindowScheme.Types;
using Sh.Storage;
using Sh.Units;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;
// ReSharper disable AccessToStaticMemberViaDerivedType
// ReSharper disable SpecifyACultureInStringConversionExplicitly

namespace Sh.UnityUI.Offer
{
	public class OfferDescriptionPage : MonoBehaviour
	{
		[SerializeField] Text _titleLabel;
		[SerializeField] OfferSchemeGrid _schemeGrid;
		[SerializeField] Text _timeLeftDescriptionLabel;
		[SerializeField] Text _timeLeftLabel;
		[SerializeField] GameObject _oneShotOfferGameObject;
		[SerializeField] Text _buyDescriptionLabel;
		[SerializeField] Text _buyPriceLabel;
		[SerializeField] Button _buyButton;
		[SerializeField] GameObject _priceThrobber;
		[SerializeField] RawIconLoader _rawIconLoader;
		[SerializeField] Image _background;
		[SerializeField] Text _oldPriceDescriptionLabel;
		[SerializeField] Text _oldPriceLabel;
		[SerializeField] GameObject _seeEquipmentObject;
		[SerializeField] RectTransform _customDisplayHolder;

		/// <summary>
		/// Pending end-of-frame coroutine, or null when none is pending; it also serves as the flag
		/// that keeps a second one from starting.
		/// </summary>
		IEnumerator _setLayoutCompleteFlagRoutined;
		/// <summary>
		/// Kept because Unity stops coroutines when the object is deactivated; OnEnable restarts
		/// this enumerator, which resumes where it stopped.
		/// </summary>
		IEnumerator _updateTimeLeftRoutined;
		/// <summary>
		/// Multicast delegate, so every setter queued before the frame ends runs in the same pass.
		/// </summary>
		Action _onLayoutComplete;

		/// <summary>
		/// Instance created by SetCustomDisplay; Clear and OnDestroy tear it down.
		/// </summary>
		AbstractOfferCustomDisplay _currentCustomDisplay;
		
		/// <summary>
		/// Starts the wait immediately, so setters called during the first frame join this pass.
		/// </summary>
		void Awake()
		{
			EnsureRebuildLayout();	
		}
		
		/// <summary>
		/// Unlike Clear, this only calls the display's own Destroy method and does not destroy its
		/// GameObject.
		/// </summary>
		void OnDestroy()
		{
			if (_currentCustomDisplay != null)
			{
				_currentCustomDisplay.Destroy();
			}
			_currentCustomDisplay = null;
		}

		/// <summary>
		/// Starts at most one end-of-frame coroutine; while one is pending, new requests only add
		/// to its queue.
		/// </summary>
		void EnsureRebuildLayout()
		{
			// если требовалась перезапуск старой корутины, то ничего не делать
			if(_setLayoutCompleteFlagRoutined != null)
				return;
			
			_setLayoutCompleteFlagRoutined = SetLayoutCompleteFlagRoutined();
			StartCoroutine(_setLayoutCompleteFlagRoutined);
		}
		
		IEnumerator SetLayoutCompleteFlagRoutined()
		{
			// Waiting until the end of the frame lets queued actions run after this frame's layout
			// pass.
			yield return new WaitForEndOfFrame();
			// The _titleLabel check skips the queue when that label is destroyed or unset; the
			// queue is dropped either way.
			if (_onLayoutComplete != null && _titleLabel != null)
			{
				_onLayoutComplete();
			}
			_onLayoutComplete = null;
			// Resetting both fields lets the next setter start a fresh wait.
			_setLayoutCompleteFlagRoutined = null;
		}

		void SetLayoutDependedAction(Action setter)
		{	
			EnsureRebuildLayout();
			_onLayoutComplete += setter;
		}

		/// <summary>
		/// Right after Awake this also replaces the wait Awake just started. After a deactivation
		/// it keeps the queued actions and starts a new wait for them, because the old coroutine
		/// was stopped.
		/// </summary>
		void OnEnable()
		{
			if(_updateTimeLeftRoutined != null)
				StartCoroutine(_updateTimeLeftRoutined);
			if(_setLayoutCompleteFlagRoutined != null)
			{
				StopCoroutine(_setLayoutCompleteFlagRoutined);
				_setLayoutCompleteFlagRoutined = null;
				EnsureRebuildLayout();
			}
		}
		
		public void Clear()
		{
			_oneShotOfferGameObject.SetActive(false);
			_schemeGrid.Clear();
		
			if (_updateTimeLeftRoutined != null)
			{
				StopCoroutine(_updateTimeLeftRoutined);
			}
			_updateTimeLeftRoutined = null;

			_titleLabel.text = string.Empty;
			_updateTimeLeftRoutined = null;
			_timeLeftDescriptionLabel.gameObject.SetActive(false);
			_timeLeftLabel.text = string.Empty;
			_buyPriceLabel.text = string.Empty;
			_buyDescriptionLabel.text = string.Empty;
			_buyButton.onClick.RemoveAllListeners();
			_priceThrobber.SetActive(false);
			_background.gameObject.SetActive(false);
			_oldPriceDescriptionLabel.gameObject.SetActive(false);
			_oldPriceLabel.gameObject.SetActive(false);

			// Unlike OnDestroy, Clear also destroys the display's GameObject, because the page
			// stays alive for the next offer.
			if (_currentCustomDisplay != null)
			{
				_currentCustomDisplay.Destroy();
				Destroy(_currentCustomDisplay.gameObject);
			}
			_currentCustomDisplay = null;
			
			// Stopping the wait and dropping the queue keeps actions queued for the previous offer
			// from reaching the grid after it is refilled.
			if (_setLayoutCompleteFlagRoutined != null)
			{
				StopCoroutine(_setLayoutCompleteFlagRoutined);
			}
			_setLayoutCompleteFlagRoutined = null;
			_onLayoutComplete = null;
		}

		public void SetBackground(string image)
		{
			// The background stays hidden until the loader calls back; it is then shown at the
			// image's native size.
			_rawIconLoader.Load(_background, () => {
				_background.gameObject.SetActive(true);
				_background.SetNativeSize();
			}, image);
		}

		public void SetTitle(string localizedTitle)
		{
			_titleLabel.text = localizedTitle;
		}

		public void SetExpiredTime(bool isOneShot, int expiredTime)
		{
			// Any running countdown is stopped first, so two countdowns never write to the label.
			if (_updateTimeLeftRoutined != null)
			{
				StopCoroutine(_updateTimeLeftRoutined);
			}

			if (isOneShot)
			{
				_oneShotOfferGameObject.SetActive(true);
				_timeLeftDescriptionLabel.gameObject.SetActive(false);
				_timeLeftLabel.gameObject.SetActive(false);
			}
			else
			{
				_oneShotOfferGameObject.SetActive(false);
				_timeLeftLabel.gameObject.SetActive(true);
				_timeLeftDescriptionLabel.gameObject.SetActive(true);
				_updateTimeLeftRoutined = UpdateTimeLeftRoutined(expiredTime);
				// While inactive, the enumerator is only stored; OnEnable starts it later.
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(_updateTimeLeftRoutined);
				}
			}
		}

		/// <summary>
		/// Refreshes once a second while expiredTime is ahead of GameTime.ServerTime. For example,
		/// with expiredTime 1000 and server time 940, it formats 60 seconds. At zero or below it
		/// shows the expired text and ends.
		/// </summary>
		IEnumerator UpdateTimeLeftRoutined(int expiredTime)
		{
			int timeLeft;
			while ((timeLeft = expiredTime - GameTime.ServerTime) > 0)
			{
				_timeLeftLabel.text = DateUtils.FormatSeconds(timeLeft, 3);
				yield return new WaitForSeconds(1f);
			}
			
			_timeLeftLabel.text = Localization.Get("LID.OfferDialog.TimeLeft.Expired");
		}
		
		public void SetDescription(IList<TextScheme> descriptionScheme)
		{
			SetLayoutDependedAction(() => {
				_schemeGrid.SetDescription(descriptionScheme);
			});
		}

		public void SetDescription(IList<TextScheme> descriptionScheme, IList<string> localizedDescriptions)
		{
			SetLayoutDependedAction(() =>
			{
				_schemeGrid.SetDescription(descriptionScheme, localizedDescriptions);
			});
		}

		/// <summary>
		/// The unit goes to the grid after the layout wait. Only the first description entry is
		/// kept, re-placed as small-cell text anchored upper left from CellPosition(3, 2) to
		/// CellPosition(3, 6). An empty list adds no description.
		/// </summary>
		public void SetUnitForUpgrade(Unit unit, StoredItem item, int stateEquipStatValue, IList<TextScheme> schemeDescription)
		{
			SetLayoutDependedAction(() => {
				_schemeGrid.SetUnitForUpgrade(unit, item, stateEquipStatValue);
			});

			if (schemeDescription.Count <= 0) return;

			TextPlace place = new TextPlace(CellSize.CELL_SIZE_SMALL, new CellPosition(3, 2), new CellPosition(3, 6));

			TextScheme offerSchemeDescription = new TextScheme(schemeDescription[0].Text, OfferWindowScheme.Types.TextAnchor.UPPER_LEFT, place);

			SetDescription(new List<TextScheme>{ offerSchemeDescription });
		}
		
		public void SetUnitForIncreasePotential(Unit unit, int targetPotential)
		{
			SetLayoutDependedAction(() =>
			{
				_schemeGrid.SetUnitForIncreasePotential(unit, targetPotential);
			});
		}
		
		public void SetRewards(IList<Reward> rewards, IList<Cell> placesRaw)
		{
			// Only cells not flagged ShowAsRandomReward are used here; SetRandomItems takes the
			// flagged ones. With no such cells, no slots are created.
			List<Cell> places = placesRaw.Where(e => !e.ShowAsRandomReward).ToList();
			if (places.Count == 0)
			{
				return;
			}
			
			// A count mismatch is only logged: slots past the last cell are destroyed below, and
			// extra cells stay empty.
			if (places.Count != rewards.Count)
			{
				string msg = $"[OfferWindow] Wrong settings! Rewards count {rewards.Count}, but places count {places.Count}!";
				Log.Logger.WarningFormat(msg);
			}
			
			var visualOptions = SlotVisualOptions.Default
				.SetBackResource(SlotBackResource.Filled)
				.SetFlag(SlotFlags.SHOW_EQUIPMENT_VIEW_DECORATOR, false);
			
			var rewardSlots = RewardSlotGenerator.CreateRewards(rewards, visualOptions);
		
			for (int i = 0; i < rewardSlots.Count; i++)
			{
				if (i >= places.Count)
				{
					string msg = $"Skip reward {rewardSlots[i].GetBuilder().GetRewardType()}, because no place!";				
					Log.Logger.WarningFormat(msg);
					
					UnityEngine.Object.Destroy(rewardSlots[i].gameObject);
					continue;
				}
				BaseRewardSlot reward = rewardSlots[i];
				Cell schemeCell = places[i];
				
				// Each slot is moved into its cell and centred; in a big cell it is scaled by
				// 1.75.
				reward.transform.SetParent(_schemeGrid.GetCell(schemeCell.Size, schemeCell.Position), false);
				reward.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				reward.transform.localScale = schemeCell.Size != CellSize.CELL_SIZE_BIG ? Vector3.one : Vector3.one * 1.75f;

				// Only slots in big cells get the extra decorations below.
				if (schemeCell.Size != CellSize.CELL_SIZE_BIG)
				{
					continue;
				}		
				
				var rewardType = reward.GetBuilder().GetRewardType();
				switch (rewardType)
				{
					case Settings.Reward.Types.Type.EQUIPMENT_REWARD:
						// A copy of _seeEquipmentObject is put on the slot and switched on.
						GameObject viewEquipmentObj = Instantiate(_seeEquipmentObject, reward.transform, false);
						viewEquipmentObj.gameObject.SetActive(true);
						break;
					case Settings.Reward.Types.Type.RESOURCES_REWARD:
						var resourceReward = (ResourceRewardSlot) reward;
						// Only diamond resources get the custom icon; this continue moves on to
						// the next reward.
						if (resourceReward.GetResourceType() != ResourceType.DIAMOND)
						{
							continue;
						}

						resourceReward.LoadCustomIcon("diamondGrade2");
						break;
				}
			}
		}

		public void SetRandomItems(IList<int> rewardPackIdsList, IList<Cell> placesRaw)
		{
			// Pairs the i-th random-reward cell with the i-th pack id. Cells without an id, or
			// whose pack is not found, are logged and left empty. Ids beyond the cell count are
			// ignored.
			List<Cell> places = placesRaw.Where(e => e.ShowAsRandomReward).ToList();
			for (int i = 0; i < places.Count; ++i)
			{
				Cell place = places[i];				
				if (i >= rewardPackIdsList.Count)
				{
					Log.Logger.ErrorFormat("skip cell ({0}:{1}), because no suitable rewardPackIdGeneratedAfterPurchase (index {2})!", place.Position.Row, place.Position.Column, i);
					continue;
				}
				
				var rewardPackId = rewardPackIdsList[i];
				ReusableRewardPack rewardPack = DataHelper.RewardPacks.GetRewardPack(rewardPackId);
				if (rewardPack == null)
				{
					Log.Logger.ErrorFormat("OfferDescriptionPage.SetRandomItems: rewardPack {0} not found!", rewardPackId);
					continue;
				}
				
				var rewardPresenter = new RandomEquipmentRewardPresenter(rewardPack);			
				// The view comes from a shared factory and is then moved into the cell, centred
				// and scaled the same way as in SetRewards.
				IRandomEquipmentRewardView rewardView = Main.Instance.SpriteStorages.AdditionalRewardViews.CreateRandomRewardView(rewardPresenter);

				RectTransform rewardRectTransform = rewardView.GetRectTransform();
				rewardRectTransform.SetParent(_schemeGrid.GetCell(place.Size, place.Position), false);
				rewardRectTransform.anchoredPosition = Vector2.zero;

				rewardRectTransform.localScale = place.Size != CellSize.CELL_SIZE_BIG ? Vector3.one : Vector3.one * 1.75f;
			}
		}
		
		public void SetBuyButton(string localizedDescription, string localizedPrice, Action buyAction)
		{
			_buyDescriptionLabel.text = localizedDescription;
			_buyPriceLabel.text = localizedPrice;

			// A null or empty price hides nothing but turns the throbber on in its place.
			_priceThrobber.SetActive(string.IsNullOrEmpty(localizedPrice));
			
			// Listeners add up across calls; only Clear removes them.
			_buyButton.onClick.AddListener(() => buyAction());
		}

		public void SetOldPrice(string localizedDescription, string oldPrice)
		{
			// Each label is shown only when its text is non-empty; a shown old price is padded
			// with a space on each side.
			_oldPriceDescriptionLabel.gameObject.SetActive(!string.IsNullOrEmpty(localizedDescription));
			_oldPriceLabel.gameObject.SetActive(!string.IsNullOrEmpty(oldPrice));
			
			_oldPriceDescriptionLabel.text = localizedDescription;
			if (!string.IsNullOrEmpty(oldPrice))
			{
				_oldPriceLabel.text = $" {oldPrice} ";
				_oldPriceLabel.rectTransform.ForceRebuild();
			}
		}
		
		public void ShowInfoButton(Action<RectTransform> createTooltipFunction)
		{
			_schemeGrid.ShowInfoButton(createTooltipFunction);
		}

		public void SetCustomDisplay(IOfferCustomDisplayData customDisplayData)
		{
			// The prefab is loaded from Resources by the data's path; if it is missing, the error
			// is logged and no display is created.
			var resource = UnityEngine.Resources.Load<AbstractOfferCustomDisplay>(customDisplayData.GetPrefabPath());
			if (resource == null)
			{
				Log.Logger.Error("Offer custom display is null!");
				return;
			}
			var prefab = UnityEngine.Object.Instantiate(resource, _customDisplayHolder, false);
			
			_currentCustomDisplay = prefab;
			prefab.Init(customDisplayData);
		}

		public void HideBuyButton()
		{
			_buyButton.gameObject.SetActive(false);
		}

		public void ShowBuyButton()
		{
			_buyButton.gameObject.SetActive(true);
		}
	}
}
