/*
 * Lists the session's offers as tabs and shows the selected one on a single description page. Tabs
 * are rebuilt on Awake and on every offer change, keeping the old selection when it is still
 * listed. Offers stay locked while the dialog exists and are unlocked in OnDestroy. When the
 * current offer is one-shot, switching tabs or closing first opens a confirm dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Offers;
using Sh.Offers.Logic;
using Sh.UnityUI.Dialogs.Offer;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Offer
{
	public class OfferDialog : BaseDialog
	{
		[SerializeField] RectTransform _tabsTransform;
		[SerializeField] ScrollRect _tabsScroll;
		[SerializeField] OfferPageControlTab _tabPrefab;
		[SerializeField] OfferDescriptionPage _currentPage;
		OfferPageControlTab _currentTab;
		
		readonly List<OfferPageControlTab> _tabs = new List<OfferPageControlTab>();
		OffersLocker _offersLocker;

		void Awake()
		{
			RecreateTabs();
			
			Main.Instance.Session.Offers.OfferChanged.Add(OnOffersChanged);
			_offersLocker = Main.Instance.Session.Offers.LockOffers();

			// If diamond prices are not loaded yet, the current offer is redrawn once they arrive.
			if (ShopManager.DiamondPrices.Empty)
			{
				ShopManager.RefreshDiamonds += OnSetDiamonds;
			}
		}

		void Start()
		{
			// Skips the default choice when a tab was already selected before Start, e.g. by
			// ShowOffer.
			if (_currentTab != null) return;

			var offers = Main.Instance.Session.Offers.GetOffersForDialog();
			if (offers.Count > 0)
			{
				ShowOffer(offers.First());
			}
		}
		
		void OnDestroy()
		{
			Main.Instance.Session.Offers.OfferChanged.Remove(OnOffersChanged);
			_offersLocker.Unlock();
			ShopManager.RefreshDiamonds -= OnSetDiamonds;
		}

		void OnOffersChanged()
		{
			var offersForDialog = Main.Instance.Session.Offers.GetOffersForDialog();
			if (offersForDialog.Count == 0)
			{
				Hide();
				return;
			}
			
			// The old selection is found before RecreateTabs, because that call clears
			// _currentTab.
			var oldSelected = _currentTab != null ? offersForDialog.FirstOrDefault(element => _currentTab.Offer.Equals(element)) : null;
			
			RecreateTabs();
			
			var offerToShow = oldSelected ?? offersForDialog.First();
			ShowOffer(offerToShow);
		}

		void RecreateTabs()
		{
			_currentTab = null;
			_tabs.Clear();
			UIUtils.DestroyChildren(_tabsTransform);
			
			var offersForDialog = Main.Instance.Session.Offers.GetOffersForDialog();
			// With no offers, it logs an error and hides one frame later through AutoHide.
			if (offersForDialog.Count == 0)
			{
				Sh.Utils.Log.Logger.Error("OfferDialog.RecreateTabs no offers");
				StartCoroutine(AutoHide());
				return;
			}

			foreach (var offerView in offersForDialog)
			{
				var instantiated = Instantiate(_tabPrefab, _tabsTransform, false);
				instantiated.Init(offerView, OnSelectOffer);
				instantiated.Deselect();
				_tabs.Add(instantiated);
			}

			// More than four tabs turn on scrolling and pin the list's pivot to its top; four or
			// fewer are centred and reset to position zero.
			_tabsScroll.enabled = _tabs.Count > 4; // 4 max tabs without scroll
			_tabsTransform.pivot = new Vector2(.5f, _tabs.Count <= 4 ? 0.5f : 1);
			if (_tabs.Count <= 4)
			{
				_tabsTransform.anchoredPosition = Vector3.zero;
			}
		}
		
		IEnumerator AutoHide()
		{
			yield return null;
			Hide();
		}

		public void ShowOffer(IOfferPageContent offer, bool autoShow = false)
		{
			if (_currentTab != null)
			{
				_currentTab.Deselect();
			}           
            
			// If no tab holds an equal offer, the previous tab stays deselected and nothing is
			// shown.
			_currentTab = _tabs.FirstOrDefault(element => element.Offer.Equals(offer));

			if (_currentTab == null)
			{
					return;
			}
			_currentTab.Select();
			
			// The offer draws itself into the shared page.
			offer.ShowInDialog(_currentPage, autoShow);
		}

		void OnSelectOffer(OfferPageControlTab tab)
		{
			if (TryShowOneShotOfferWarning(() => ShowOffer(tab.Offer)))
			{
				return;
			}
			
			ShowOffer(tab.Offer);
		}

		public override bool IsModal()
		{
			// The dialog is modal while a one-shot offer is shown.
			return _currentTab != null && _currentTab.Offer.IsOneShot();
		}

		/// <summary>
		/// Returns true when it opened the confirm dialog instead, handing onSubmit to that dialog;
		/// otherwise the caller proceeds directly.
		/// </summary>
		bool TryShowOneShotOfferWarning(System.Action onSubmit)
		{
			if (_currentTab == null || !_currentTab.Offer.IsOneShot())
			{
				return false;
			}

			var dialog = Main.Instance.GuiManager.ShowDialog<Dialogs.Offer.OneShotOfferConfirmDialog>();
			dialog.Init(onSubmit, _currentTab.Offer as IOffer);
			return true;
		}

		public override bool ShouldCloseChat()
		{
			return true;
		}
		
		void OnSetDiamonds()
		{
			// Unsubscribes first, so the redraw happens only once.
			ShopManager.RefreshDiamonds -= OnSetDiamonds;
			if (_currentTab != null && _currentTab.Offer != null)
			{
				ShowOffer(_currentTab.Offer);
			}
		}

		public override bool ShouldBeClosedByClickOutside()
		{
			return false;
		}

		public void OnCloseClick()
		{
			TryHide();
		}

		public override bool IsHandleBackForbidden()
		{
			return false;
		}

		public override void HandleBack()
		{
			TryHide();
		}

		void TryHide()
		{
			if (TryShowOneShotOfferWarning(() => Hide()))
			{
				return;
			}
			
			Hide();
		}
	}
}
