/*
 * Hosts the crusade screen. A sliding page container switches between a default page, a shop page
 * and a season-leaders page, and tutorial calls are passed to a tutorial helper. Awake wires the
 * shop and leaders blocks to the page-switch methods, opens the default page and pushes the
 * crusade UI style. OnDestroy pops that style, so the two calls stay paired. Every page switch
 * goes through ShowPage, which then syncs both blocks' open/close buttons with the page group.
 */
using Sh.Settings;
using Sh.Tutorial;
using Sh.UnityUI.Dialogs.Crusade.Pages;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.GuiSystem;
using Sh.Units;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.UnityUI
{
	public class CrusadeDialog : BaseDialog, ICustomTutorialDialog
	{
		[SerializeField]
		private CrusadeDialogShopBlock _shopBlock;

		[SerializeField]
		private CrusadeDialogLeadersBlock _leadersBlock;

		[SerializeField]
		private SlidingDialogPageContainer _pageContainer;

		[SerializeField]
		private CrusadeDialogTutorial _tutorial;

		protected void Awake()
		{
			_leadersBlock.Init(ShowSeasonsPage, ShowDefaultPage);
			// The tutorial's NpcIconLoaded is handed over as the callback the shop block fires
			// once its NPC icon has loaded.
			_shopBlock.Init(ShowShopPage, ShowDefaultPage, _tutorial.NpcIconLoaded);
			ShowDefaultPage();
			Main.Instance.GuiManager.Styles.PushStyle(StyleType.Crusade);
		}

		public void StartTutorial()
		{
			_tutorial.StartTutorial();
		}

		public bool IsComplete()
		{
			return _tutorial.IsFinished();
		}

		public void OnInput(GameObject ui)
		{
			_tutorial.OnClick();
		}

		public void ShowNavigationToCrusade()
		{
			ShowDefaultPage();
		}

		private void ShowDefaultPage()
		{
			ShowPage<CrusadePageDefault>(SlidingDialogPageGroup.Default, OnDefaultPageOpened);
		}

		private void OnDefaultPageOpened(CrusadePageDefault defaultPage)
		{
			_tutorial.OnDefaultPageShown(defaultPage);
		}

		private void ShowShopPage()
		{
			ShowPage<CrusadePageShop>(SlidingDialogPageGroup.Shop, OnShopPageOpened);
		}

		private void OnShopPageOpened(CrusadePageShop shopPage)
		{
			shopPage.Init(ShowDefaultPage);
		}

		private void ShowSeasonsPage()
		{
			ShowPage<CrusadePageSeasonTop>(SlidingDialogPageGroup.Leaders, OnSeasonsPageOpened);
		}

		private void OnSeasonsPageOpened(CrusadePageSeasonTop seasonsPage)
		{
			seasonsPage.Init(Main.Instance.Session.CrusadeManager.PeriodsInfo, OnBackFromLeaders);
		}

		private void OnBackFromLeaders()
		{
			// Passes no callback, so unlike ShowDefaultPage the tutorial is not told that the
			// default page was shown.
			ShowPage<CrusadePageDefault>(SlidingDialogPageGroup.Default, null);
		}

		private void ShowPage<TPageType>(SlidingDialogPageGroup group, System.Action<TPageType> onPageCreated, bool immediately = false) where TPageType : SlidingDialogPage
		{
			// Если пытаемся открыть текущую страницу - просто не даём ей закрыться
			if (_pageContainer.CurrentPage is TPageType)
			{
				// In this branch onPageCreated is never used, so a page's Init callback, such as
				// OnShopPageOpened, does not run again.
				_pageContainer.StopHidingPage();
			}
			else
			{
				_pageContainer.ShowPage(group, onPageCreated, immediately);
			}

			RefreshButtons();
		}

		private void RefreshButtons()
		{
			// NextOrCurrentPageGroup makes the buttons reflect the target page even while a slide
			// transition is still running.
			_shopBlock.SetShopOpened(_pageContainer.NextOrCurrentPageGroup == SlidingDialogPageGroup.Shop);
			_leadersBlock.SetLeadersOpened(_pageContainer.NextOrCurrentPageGroup == SlidingDialogPageGroup.Leaders);
		}

		public override bool ShouldBeClosedByClickOutside()
		{
			// The crusade screen never closes when the player clicks outside it.
			return false;
		}

		private void OnDestroy()
		{
			Main.Instance.GuiManager.Styles.PopStyle(StyleType.Crusade);
		}
	}
}
