/*
 * Holds the widgets of the craft element panel and exposes setters that CraftDialog calls; beyond
 * what is on screen it keeps no craft state of its own. A serialized list maps each rarity to its
 * small SelectCraftElement slot. The big _activeCraftElement view mirrors whichever slot is
 * checked or, after a craft, shows the crafted item. SetCompleteCraftState resets the panel for
 * the complete view and hides the success texts, so SetCompleteSuccessCraftState has to follow it
 * to show a result.
 */
using System.Collections.Generic;
using Sh.Checkers;
using Sh.Settings;
using static Sh.Settings.CraftRules.Types;
using Sh.Storage;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
	public class CraftElementFrame : MonoBehaviour
	{
		[System.Serializable]
		public struct RarityToSelectCraftElement
		{
			public Rarity				Rarity;
			public SelectCraftElement	Slot;
		}

		[SerializeField]
		private RectTransform				_ribbon							= null;
		[SerializeField]
		private Text						_titleLabel						= null;
		[SerializeField]
		private List<RarityToSelectCraftElement> _craftElementViews			= null;
		[SerializeField]
		private Text						_selectedCraftElementDescription= null;
		[SerializeField]
		private Text						_craftFailDescription			= null;
		[SerializeField]
		private Text						_craftSuccessEquipmentName		= null;
		[SerializeField]
		private GameObject					_craftSuccessStatHolder			= null;
		[SerializeField]
		private Text						_craftSuccessStat				= null;
		[SerializeField]
		private SelectCraftElementBig		_activeCraftElement				= null;

		[SerializeField]
		private Button						_startCraftButton				= null;
		[SerializeField]
		private Button						_forceCraftButton				= null;
		[SerializeField]
		private PriceView					_forceCraftPriceView			= null;
		[SerializeField]
		private Button						_completeCraftButton			= null;

		[SerializeField]
		private Button						_previousElementButton			= null;
		[SerializeField]
		private Button						_nextElementButton				= null;
		[SerializeField]
		private Button						_backButton						= null;
		[SerializeField]
		private Button						_claimRewardButton				= null;

		[SerializeField]
		private GameObject					_throbber						= null;

		[SerializeField]
		private List<GameObject>			_objectsToHideInCompleteCraft	= null;


		public void SetRibbonVisible(bool visible)
		{
			_ribbon.gameObject.SetActive(visible);
		}

		public void SetTitle(string text)
		{
			_titleLabel.text = text;
		}

		/// <summary>
		/// With an active craft only the slot of that craft's rarity is available; with none, every
		/// slot is. All slots get the same click callback.
		/// </summary>
		public void Select(CraftElement craftElement, bool hasActiveCraftElement, SelectCraftElement.OnClickDelegate onSelected)
		{
			foreach (var holder in _craftElementViews)
			{
				bool isAvailable = !hasActiveCraftElement || holder.Rarity == craftElement.Rarity;
				holder.Slot.Init(holder.Rarity, isAvailable, onSelected, SelectCraftElement.SmallFlashScale);
			}
		}

		public void SetActiveCraftElement(CraftElementGroup group, CraftElement element)
		{
			_activeCraftElement.Init(group, element);
		}

		public void SetPreviousButtonVisible(bool visible)
		{
			_previousElementButton.gameObject.SetActive(visible);
		}

		public void SetNextButtonVisible(bool visible)
		{
			_nextElementButton.gameObject.SetActive(visible);
		}

		/// <summary>
		/// Only desaturates the back button; interactable is left unchanged, so
		/// CraftDialog.OnBackClicked does its own check.
		/// </summary>
		public void SetBackButtonActive(bool active)
		{
			Desaturation.SetDesaturated(_backButton.gameObject, !active);
		}

		/// <summary>
		/// Unlike back, this also toggles interactable, so a desaturated start button cannot be
		/// clicked.
		/// </summary>
		public void SetStartCraftButtonActive(bool active)
		{
			Desaturation.SetDesaturated(_startCraftButton.gameObject, !active);
			_startCraftButton.interactable = active;
		}

		public void SetStartCraftButtonVisible(bool visible)
		{
			_startCraftButton.gameObject.SetActive(visible);
		}

		public void SetForceCraftButtonVisible(bool visible)
		{
			_forceCraftButton.gameObject.SetActive(visible);
		}

		public void SetForceCraftPrice(ResourceType resourceType, int resourceValue)
		{
            _forceCraftPriceView.Init(resourceType, resourceValue, false, true, true);
		}

		public void SetCompleteCraftButtonVisible(bool visible)
		{
			_completeCraftButton.gameObject.SetActive(visible);
		}

		public void SetClaimRewardButtonVisible(bool visible)
		{
			_claimRewardButton.gameObject.SetActive(visible);
		}

		public void SetThrobberVisible(bool visible)
		{
			_throbber.SetActive(visible);
		}

		/// <summary>
		/// Hides the ribbon, the rarity slots and the description in the complete state.
		/// Previous/next are only hidden here, never shown: with false, they keep the visibility
		/// set by SetPreviousButtonVisible and SetNextButtonVisible. Success and fail texts are
		/// hidden in both cases.
		/// </summary>
		public void SetCompleteCraftState(bool completeCraft)
		{
			_ribbon.gameObject.SetActive(!completeCraft);
			foreach (var holder in _craftElementViews)
			{
				holder.Slot.gameObject.SetActive(!completeCraft);
			}
			if (completeCraft)
			{
				_previousElementButton.gameObject.SetActive(false);
				_nextElementButton.gameObject.SetActive(false);
			}
			_selectedCraftElementDescription.gameObject.SetActive(!completeCraft);
			_craftSuccessStatHolder.SetActive(false);
			_craftSuccessEquipmentName.gameObject.SetActive(false);
			_craftFailDescription.gameObject.SetActive(false);
		}

		/// <summary>
		/// Shows the ribbon, claim title and crafted item's name, and swaps the big view to that
		/// item; the stat line appears only when a restriction is given, showing its required
		/// value.
		/// </summary>
		public void SetCompleteSuccessCraftState(StoredItem storedItem, UnitStatRestriction restriction)
		{
			_ribbon.gameObject.SetActive(true);
			_titleLabel.text = Localization.Get("LID.Craft.ClaimReward.Title");
			_craftFailDescription.gameObject.SetActive(false);
			_craftSuccessEquipmentName.gameObject.SetActive(true);
			_craftSuccessEquipmentName.text = storedItem.GetName();
			if (restriction != null)
			{
				_craftSuccessStatHolder.SetActive(true);
				_craftSuccessStat.text = StringUtils.FormatInt(restriction.RequiredValue);
			}

			_activeCraftElement.Init(storedItem);
		}

		/// <summary>
		/// Checks only the slot matching rarity and copies it into the big view. The description
		/// key uses the enum name, so Rarity.LEGENDARY gives LID.Craft.Rarity.LEGENDARY.
		/// </summary>
		public void SetSelectedCraftElement(Rarity rarity)
		{
			foreach (var holder in _craftElementViews)
			{
				holder.Slot.SetChecked(holder.Rarity == rarity);
				if (holder.Rarity == rarity)
				{
					_activeCraftElement.UpdateView(holder.Slot);
				}
			}
			_selectedCraftElementDescription.text = Localization.Get(string.Format("LID.Craft.Rarity.{0}", rarity));
			_selectedCraftElementDescription.color = RarityColors.GetColor(rarity, SlotColorType.Reward);
		}

		public void SetActiveElementAsDisabled(string warningText)
		{
			_activeCraftElement.UpdateDisabledTooltip(warningText);
		}
	}
}
