/*
 * Hosts the clan pages. Init subscribes to clan data changes, builds a ClanDialogStateContext from
 * the session's clan manager, and calls SetPages. SetPages turns the context's Pages into tabs and
 * opens one page. A tab click maps the tab's id back to a page type through _tabPages. OpenPage
 * closes the previous page before opening the next one with the shared context. Clan data change
 * events are forwarded to whichever page is open, and OnDestroy drops the subscription.
 */
using System;
using System.Collections.Generic;
using Sh.Clans;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// The clan dialog: tabs over the pages of its current state (see ClanDialogStateContext).
    /// Players without a clan start on joining, members on their clan's info.
    /// </summary>
    public class ClanDialog : BaseDialog
    {
        [SerializeField]
        private PageControl _pageControl;

        [SerializeField]
        private ClanPageControlTab _tabPrefab;

        [SerializeField]
        private ClanInfoPage _infoPage;

        [SerializeField]
        private ClanSearchPage _searchPage;

        [SerializeField]
        private CreateClanPage _createPage;

        [SerializeField]
        private Scripts.UnityUI.Dialogs.Clans.ClanEditPage _editPage;

        [SerializeField]
        private ClanSelectEmblemPage _selectEmblemPage;

        [SerializeField]
        private GameObject _spinner;

        private ClanDialogStateContext _context;
        /// <summary>
        /// Holds the page type of each tab, indexed by tab id. SetPages gives ids 0, 1, 2… in the
        /// order of context.Pages.
        /// </summary>
        private readonly List<ClanPageType> _tabPages = new List<ClanPageType>();
        private AbstractClanPage _currentPage;

        public void Init(bool fromRoom, Action backAction = null)
        {
            Subscribe();
            ClanDialogStateContext context = ClanDialogStateContext.CreateContext(Main.Instance.Session.ClanManager, fromRoom, this, backAction);
            SetPages(context, context.GetFirstTabType());
        }

        /// <summary>
        /// Opens straight on the given clan; without one it is the plain entry.
        /// </summary>
        public void Init(bool fromRoom, IClanData clanData, Action backAction)
        {
            if (clanData == null)
            {
                Init(fromRoom, backAction);
                return;
            }
            Subscribe();
            ClanDialogStateContext context = ClanDialogStateContext.CreateContext(Main.Instance.Session.ClanManager, fromRoom, clanData, this, backAction);
            SetPages(context, context.GetFirstTabType());
        }

        private void Subscribe()
        {
            // Removing the handler before adding it keeps a single subscription even when Init
            // runs more than once on the same dialog.
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged -= OnClanDataChanged;
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged += OnClanDataChanged;
        }

        /// <summary>
        /// Rebuilds the tabs for the state and opens the given page.
        /// </summary>
        public void SetPages(ClanDialogStateContext context, ClanPageType pageType)
        {
            _context = context;
            _tabPages.Clear();
            // The true argument also finds inactive tabs, so every old tab is destroyed before the
            // new ones are added.
            foreach (ClanPageControlTab oldTab in _pageControl.GetComponentsInChildren<ClanPageControlTab>(true))
            {
                Destroy(oldTab.gameObject);
            }
            int id = 0;
            foreach (KeyValuePair<string, ClanPageType> page in context.Pages)
            {
                _pageControl.AddTab(id++, Localization.Get(page.Key), _tabPrefab);
                _tabPages.Add(page.Value);
            }
            // The tab is selected without its click handler, which would open the page again.
            _pageControl.clickDelegate = null;
            // A page type with no tab gives -1 from IndexOf. The tab selection is then left as it
            // is, but the page below is still opened.
            int index = _tabPages.IndexOf(pageType);
            if (index >= 0)
            {
                _pageControl.SelectTab(index);
            }
            _pageControl.clickDelegate = OnTabClicked;
            OpenPage(pageType);
        }

        private void OnTabClicked(PageControlTab tab)
        {
            // The tab id is the tab's position in _tabPages, set when SetPages added it.
            OpenPage(_tabPages[tab.GetId()]);
        }

        private void OpenPage(ClanPageType pageType)
        {
            HideSpinner();
            // This is null only until the first page has been opened.
            if (_currentPage != null)
            {
                _currentPage.Close();
            }
            _currentPage = GetPage(pageType);
            // Search and SearchToJoin share one page object, so the join flag is set here, before
            // Open, to be in place when the page initialises.
            if (_currentPage == _searchPage)
            {
                _searchPage.SetToJoin(pageType == ClanPageType.SearchToJoin);
            }
            _currentPage.Open(_context);
        }

        private AbstractClanPage GetPage(ClanPageType pageType)
        {
            switch (pageType)
            {
                case ClanPageType.Info:
                    return _infoPage;
                case ClanPageType.Create:
                    return _createPage;
                case ClanPageType.Edit:
                    return _editPage;
                case ClanPageType.SelectEmblem:
                    return _selectEmblemPage;
                // Search, SearchToJoin and any other value all map to the search page.
                default:
                    return _searchPage;
            }
        }

        private void OnClanDataChanged(IClanDataFull clanData)
        {
            // Only the open page receives the new data; closed pages are not updated.
            if (_currentPage != null)
            {
                _currentPage.RefreshClanData(clanData);
            }
        }

        public void ShowSpinner()
        {
            _spinner.SetActive(true);
        }

        public void HideSpinner()
        {
            _spinner.SetActive(false);
        }

        protected void OnDestroy()
        {
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged -= OnClanDataChanged;
        }
    }
}
