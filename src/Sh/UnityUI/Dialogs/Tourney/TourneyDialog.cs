/*
 * Main tourney window, built from a sliding page container with a shop block and a leaders block
 * whose buttons open and close the shop, seasons and season-top pages. Awake subscribes to
 * TourneyManager.StateChanged, gives both blocks their callbacks, shows the default page, tries
 * the tutorial and pushes the Tourney style; OnDestroy removes the subscription and pops that
 * style. The default page is drawn by the current tourney state's UI helper. When the state can no
 * longer be shown in this dialog, the dialog hides and asks the manager to open its UI. Every page
 * switch goes through ShowPage, which then updates the open/close buttons of both blocks.
 */
using System;
using Sh.Tourney;
using Sh.Tourney.Seasons;
using Sh.Tourney.Windows;
using Sh.UI;
using Sh.UnityUI.Dialogs.Tourney.Pages;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney
{
    public class TourneyDialog : BaseDialog
    {
        [SerializeField]
        private TourneyDialogShopBlock _shopBlock;

        [SerializeField]
        private TourneyDialogLeadersBlock _leadersBlock;

        [SerializeField]
        private SlidingDialogPageContainer _pageContainer;

        [SerializeField]
        private TourneyDialogTutorial _tutorial;

        protected void Awake()
        {
            TourneyManager.StateChanged += OnStateChanged;
            // The blocks get their callbacks here, after their own Awake, so a click on a block
            // before this point would invoke a null delegate.
            _shopBlock.Init(ShowShopPage,ShowDefaultPage,_tutorial.NpcIconLoaded);
            _leadersBlock.Init(ShowSeasonsPage,ShowDefaultPage);
            ShowDefaultPage();
            _tutorial.TryStartTutorial();
            Main.Instance.GuiManager.Styles.PushStyle(StyleType.Tourney);
        }

        private void ShowShopPage()
        {
            ShowPage<TourneyPageShop>(SlidingDialogPageGroup.Shop);
        }

        public void ShowShopPageImmediately()
        {
            ShowPage<TourneyPageShop>(SlidingDialogPageGroup.Shop, null, true);
        }

        private void ShowSeasonsPage()
        {
            ShowPage<TourneyPageSeasons>(SlidingDialogPageGroup.Leaders, OnSeasonsPageOpened);
        }

        /// <summary>
        /// The seasons page gets a callback that opens one season's top list, and that page gets a
        /// callback that returns to the seasons page.
        /// </summary>
        private void OnSeasonsPageOpened(TourneyPageSeasons seasonsPage)
        {
            seasonsPage.Init(ShowSeasonTopCallback);
        }

        private void ShowSeasonTopCallback(int seasonNumber)
        {
            ShowPage<TourneyPageSeasonTop>(SlidingDialogPageGroup.Leaders,topPage =>
            {
                topPage.Init(seasonNumber,ShowSeasonsPage);
            });
        }

        private void ShowPage<TPageType>(SlidingDialogPageGroup group)
                                    where TPageType : SlidingDialogPage
        {
            ShowPage<TPageType>(group, null);
        }

        /// <summary>
        /// If the current page already has the requested type, the container only stops hiding it
        /// and nothing is created; in that case onPageCreated and immediately are not used. Buttons
        /// are refreshed in both cases.
        /// </summary>
        public void ShowPage<TPageType>(SlidingDialogPageGroup group, Action<TPageType> onPageCreated, bool immediately = false)
                                    where TPageType : SlidingDialogPage
        {
            if (_pageContainer.CurrentPage is TPageType)
            {
                _pageContainer.StopHidingPage();
            }
            else
            {
                _pageContainer.ShowPage(group, onPageCreated, immediately);
            }

            RefreshButtons();
        }

        /// <summary>
        /// Uses NextOrCurrentPageGroup, so during a slide the buttons follow the page being moved
        /// to, not the one on screen.
        /// </summary>
        private void RefreshButtons()
        {
            _shopBlock.SetShopOpened(_pageContainer.NextOrCurrentPageGroup == SlidingDialogPageGroup.Shop);
            _leadersBlock.SetLeadersOpened(_pageContainer.NextOrCurrentPageGroup == SlidingDialogPageGroup.Leaders);
        }

        private void OnDestroy()
        {
            TourneyManager.StateChanged -= OnStateChanged;
            Main.Instance.GuiManager.Styles.PopStyle(StyleType.Tourney);
        }

        /// <summary>
        /// If the new state still fits this dialog, only a dialog showing the default group redraws
        /// it; shop and leaders pages stay as they are.
        /// </summary>
        private void OnStateChanged()
        {
            if (TourneyManager.GetState().GetUiHelper().CanDisplayInPrepareDialog() == false)
            {
                Hide(false);
                TourneyManager.TryOpenUi();
            }
            else
            {
                if (_pageContainer.CurrentPageGroup == SlidingDialogPageGroup.Default)
                {
                    ShowDefaultPage();
                }
            }
        }

        private void ShowDefaultPage()
        {
            TourneyManager.GetState().GetUiHelper().DisplayInPrepareDialog(this);
        }

        /// <summary>
        /// The same manager is read each time from the current session.
        /// </summary>
        private static TourneyManager TourneyManager
        {
            get { return Main.Instance.Session.TourneyManager; }
        }

        public void ShowNavigationToTourney()
        {
            ShowDefaultPage();
        }

        /// <summary>
        /// The scroll runs as the page-created callback, so it applies when a new shop page is
        /// created.
        /// </summary>
        public void ShowTicketsInShop()
        {
            ShowPage<TourneyPageShop>(SlidingDialogPageGroup.Shop, page => { page.ScrollToTickets(); });
        }

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }
    }
}
