/*
 * Shows the tourney shop as a lazily built scroll of goods categories, with a paid button that
 * replaces the replaceable goods. Start wires up the shop's state-change event, the category
 * factories and the refresh price, then starts tracking a lock window. When the remaining replace
 * time falls to a guard value set by throne grade, or below it, refreshing is blocked and the
 * button is desaturated. After each shop state change, the category views are refreshed once the
 * replace animation delay has passed; if the page is inactive, this waits until it is enabled
 * again.
 */
using Sh.Checkers;
using Sh.Settings;
using Sh.Shop;
using Sh.UI;
using Sh.Utils.Log;
using Sh.UnityUI.Portal;
using System.Linq;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	public class TourneyPageShop : SlidingDialogPage
	{
		[SerializeField]
		private LazyScrollRect _lazyScroll;
		[SerializeField]
		private PortalShopGoodsCategoryContent _categoryPrefab;
		[SerializeField]
		private GameObject _emptyGameObject;
		[SerializeField]
		private GameObject _refreshGoodsPanel;
		[SerializeField]
		private Desaturation _refreshGoodsButton;
		[SerializeField]
		private PriceView _refreshGoodsPrice;
		/// <summary>
		/// Set by ScrollToTickets and read only in Start, so it must be set before Start runs.
		/// </summary>
		private bool _scrollToTickets;

		private TourneyShop _tourneyShop;

		private bool _waitForEndOfTime;

		private Coroutine _timeCoroutine;

		private const float AnimationReplaceDuration = 0.3f;

		/// <summary>
		/// Holds the pending goods refresh. A non-null value means one is scheduled or running, so
		/// repeated state changes schedule only one.
		/// </summary>
		private System.Collections.IEnumerator _replaceRoutined;

		public override string GetCaption()
		{
			return Localization.Get("LID.TourneyDialog.ShopPage.Caption");
		}

		public override bool HasInfoButton()
		{
			return false;
		}

		public override void HandleInfoButton(GameObject buttonObject)
		{

		}

		protected void Start()
		{
			_tourneyShop = ShopManager.GetShop<TourneyShop>();
			if (_tourneyShop.ReplaceableGoods.GetReplaceableGoodsCount() > 0)
			{
				_emptyGameObject.SetActive(false);
				_refreshGoodsPanel.SetActive(true);
			}
			else // if no shop with replaceable goods
			{
				_emptyGameObject.SetActive(true);
				_refreshGoodsPanel.SetActive(false);
			}
			_tourneyShop.Events.OnShopStateChanged += OnShopStateChanged;
			_lazyScroll.SetFactoryMethods(GetFactoryMethods());
			_lazyScroll.ScrollToIndex(GetScrollIndex());
			int forceUpdatePrice = DataHelper.Tourney.GetRefreshReplaceableGoodsPriceForThroneGrade(Main.Instance.Session.Owner.ThroneRoomGrade);
			_refreshGoodsPrice.Init(ResourceType.DIAMOND, forceUpdatePrice, true, false, false);
			RefreshWaitForEndOfTime(false);
		}

		private void RefreshWaitForEndOfTime(bool clearNeeded)
		{
			int guardSeconds = DataHelper.Tourney.GetRefreshLockSecondsForThroneGrade(Main.Instance.Session.Owner.ThroneRoomGrade);
			int leftTime = _tourneyShop.ReplaceableGoods.GetReplaceLeftTime();

			// Example: with 600 s left and a 60 s guard, the flag stays false and a coroutine sets
			// it after 540 s; with 50 s left, it is set at once.
			_waitForEndOfTime = (leftTime <= guardSeconds);

			// Any earlier timer is stopped, so only one countdown runs, based on the latest
			// remaining time.
			if (_timeCoroutine != null)
			{
				StopCoroutine(_timeCoroutine);
				_timeCoroutine = null;
			}

			// Coroutines start only on an active object; OnEnable calls this method again to
			// restart the timer.
			if (!_waitForEndOfTime && gameObject.activeInHierarchy)
			{
				_timeCoroutine = StartCoroutine(WaitForEndOfTime(leftTime - guardSeconds));
			}

			_refreshGoodsButton.SetDesaturate(_tourneyShop.IsWaitForUpdate || _waitForEndOfTime);
			UpdateDesaturation(clearNeeded);
		}

		private System.Collections.IEnumerator WaitForEndOfTime(int time)
		{
			yield return new WaitForSeconds(time);
			_waitForEndOfTime = true;
			_refreshGoodsButton.SetDesaturate(_tourneyShop.IsWaitForUpdate || _waitForEndOfTime);
		}

		private void OnDestroy()
		{
			if (_tourneyShop != null)
			{
				_tourneyShop.Events.OnShopStateChanged -= OnShopStateChanged;
			}
		}

		private void OnShopStateChanged()
		{
			RefreshWaitForEndOfTime(true);
			// If the page is inactive, the enumerator is kept and OnEnable starts it; the routine
			// clears the field itself when done.
			if (_replaceRoutined == null)
			{
				_replaceRoutined = RefreshGoodsAfterReplace();
				if (gameObject.activeInHierarchy)
				{
					StartCoroutine(_replaceRoutined);
				}
			}
		}

		protected void OnEnable()
		{
			if (_replaceRoutined != null)
			{
				StartCoroutine(_replaceRoutined);
			}
			if (_tourneyShop != null)
			{
				RefreshWaitForEndOfTime(false);
			}
		}

		private System.Collections.IEnumerator RefreshGoodsAfterReplace()
		{
			// Waits for the replace animation before refreshing the goods.
			yield return new WaitForSeconds(AnimationReplaceDuration);
			// The scroll may have been destroyed during the wait.
			if (_lazyScroll == null)
			{
				yield break;
			}
			_lazyScroll.StoreInvisible();
			foreach (var category in _lazyScroll.GetComponentsInChildren<PortalShopGoodsCategoryContent>())
			{
				category.RefreshGoods();
			}
			_replaceRoutined = null;
		}

		private PortalShopGoodsCategoryContent CreateCategoryView(AdditionalShopCategoryWrapper data)
		{
			var view = Instantiate(_categoryPrefab);
			view.Init(data);
			return view;
		}

		private System.Collections.Generic.IEnumerable<LazyScrollRect.InstantiateAndInitElement> GetFactoryMethods()
		{
			// Creates one factory per non-empty category. Each view is built only when the lazy
			// scroll asks for it and immediately receives the shop's current waiting state.
			return DataHelper.Tourney.GetShop().GetNotEmptyCategoriesList().Select(category => new LazyScrollRect.InstantiateAndInitElement(() =>
			{
				var categoryView = CreateCategoryView(category);
				categoryView.WaitForUpdate(_tourneyShop.IsWaitForUpdate, _tourneyShop.ReplaceableGoods.IsReplaceableShopGood);
				return categoryView;
			}));
		}

		public override bool HasBackButton()
		{
			return false;
		}

		public override void HandleBackButton()
		{

		}
		private int GetScrollIndex()
		{
			var categories = DataHelper.Tourney.GetShop().GetNotEmptyCategoriesList();
			// Picks the first category with a visible good that contains tourney tickets. Index 0
			// is used when there is no such category or no ticket scroll was requested.
			var ticketsCategory = _scrollToTickets
				? categories.FirstOrDefault(category => category.GetGoodsList(good => good.IsVisibleGood() && good.ContainsResources(ResourceType.TOURNEY_TICKET)).Count > 0)
				: null;
			return ticketsCategory == null ? 0 : categories.IndexOf(ticketsCategory);
		}

		public void ScrollToTickets()
		{
			_scrollToTickets = true;
		}

		private static int GetRefreshDiamondsCount()
		{
			return DataHelper.Tourney.GetRefreshReplaceableGoodsPriceForThroneGrade(Main.Instance.Session.Owner.ThroneRoomGrade);
		}

		private bool CheckForEndOfTimeWhileBuyResources()
		{
			if (_waitForEndOfTime)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Tourney.Shop.WaitForEndOfTime"));
				return false;
			}
			return true;
		}

		public void OnRefreshButtonClick()
		{
			// Both blocked states show a message instead of the purchase dialog.
			if (_waitForEndOfTime)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Tourney.Shop.WaitForEndOfTime"));
				return;
			}

			if (_tourneyShop.IsWaitForUpdate)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Tourney.Shop.WaitForShopUpdate"));
				return;
			}

			int forceUpdateDiamondsCount = GetRefreshDiamondsCount();

			var needResources = new ResourcesCollection(ResourceType.DIAMOND, forceUpdateDiamondsCount);

			// Refresh runs on confirmation, and the other callback reopens the tourney UI on its
			// shop page. CheckForEndOfTimeWhileBuyResources can still refuse if the lock window
			// has started in the meantime.
			var dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
			dialog.InitBuyForResource(Localization.Get("LID.Refresh.Force.Dialog.Title"),
				Localization.Get("LID.Refresh.Force.Dialog.Description", needResources), ResourceType.DIAMOND,
				forceUpdateDiamondsCount, Refresh, () =>
				{
					Main.Instance.Session.TourneyManager.TryOpenUi();
					Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TourneyDialog>(tourneyDialog => { tourneyDialog.ShowShopPageImmediately(); });
				}, CheckForEndOfTimeWhileBuyResources);
		}

		private void Refresh()
		{
			int forceUpdateDiamondsCount = GetRefreshDiamondsCount();
			
			var needResources = new ResourcesCollection(ResourceType.DIAMOND, forceUpdateDiamondsCount);
			const System.Action action = null;
			CheckerCase check = CheckerCaseFactory.CreateForHasEnoughResources(needResources, action);

			// If the check fails, the checker's dialog takes over with OnRefreshButtonClick as its
			// callback, and this method returns before any request or deduction.
			if (!ComplexChecker.CheckAndShowDialog(check, OnRefreshButtonClick))
			{
				return;
			}
			
			_tourneyShop.RequestRefreshReplaceableGood();
			// The price is taken off the local diamond count right after the request, using the
			// inverted collection as a negative delta.
			Game.Instance.Location.OurResources.DeltaResources(new ResourcesCollection(ResourceType.DIAMOND, forceUpdateDiamondsCount).Invert());
			_refreshGoodsButton.SetDesaturate(_tourneyShop.IsWaitForUpdate || _waitForEndOfTime);
			UpdateDesaturation(true);
		}

		private void UpdateDesaturation(bool clearNeeded)
		{
			if (_lazyScroll == null)
			{
				return;
			}
			// clearNeeded is true after a shop state change or a refresh, and false from Start and
			// OnEnable.
			if (clearNeeded)
			{
				_lazyScroll.StoreInvisible();
			}
			foreach (var category in _lazyScroll.GetComponentsInChildren<PortalShopGoodsCategoryContent>())
			{
				category.WaitForUpdate(_tourneyShop.IsWaitForUpdate, _tourneyShop.ReplaceableGoods.IsReplaceableShopGood);
			}
		}
	}
}
