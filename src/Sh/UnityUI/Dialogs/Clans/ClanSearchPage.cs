/*
 * Runs clan searches through the clan manager. Init subscribes to search results, empties the
 * carousel and, in join mode, requests the clans offered for joining. OnSearchClick requests a
 * search by the typed name. Each request shows the dialog's spinner, and each result hides it and
 * refills the carousel with one item per clan. ClearPage drops the result subscription.
 */
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Clans;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// Clan search. Opened to join, it first lists the clans the server offers for joining; a
    /// typed name searches by name. A click on a clan opens its info.
    /// </summary>
    public class ClanSearchPage : AbstractClanPage
    {
        [SerializeField]
        private InputField _searchInput;

        [SerializeField]
        private ClanListCarousel _carousel;

        /// <summary>
        /// ClanDialog sets this before the page opens; Init reads it.
        /// </summary>
        private bool _toJoin;

        public void SetToJoin(bool toJoin)
        {
            _toJoin = toJoin;
        }

        protected override void Init()
        {
            Main.Instance.Session.ClanManager.EventDispatcher.ClanSearchResult += OnSearchResult;
            _carousel.Init(new List<ClanInfoItem>());
            if (_toJoin)
            {
                Main.Instance.Session.ClanManager.RequestSearchAppropriate();
                _context.Dialog.ShowSpinner();
            }
        }

        protected override void ClearPage()
        {
            Main.Instance.Session.ClanManager.EventDispatcher.ClanSearchResult -= OnSearchResult;
        }

        public void OnSearchClick()
        {
            // An empty input sends no request, so the spinner stays hidden.
            if (string.IsNullOrEmpty(_searchInput.text))
            {
                return;
            }
            Main.Instance.Session.ClanManager.RequestSearch(_searchInput.text);
            _context.Dialog.ShowSpinner();
        }

        private void OnSearchResult(IEnumerable<IClanData> clans)
        {
            _context.Dialog.HideSpinner();
            // The list is rebuilt whole each time; an empty result leaves the carousel empty.
            _carousel.Init(clans.Select(clan => new ClanInfoItem(clan, _context)).ToList());
        }
    }
}
