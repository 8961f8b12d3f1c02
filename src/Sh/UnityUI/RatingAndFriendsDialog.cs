/*
 * This dialog has three tabbed pages: player rating, clan rating and friends. Awake creates the
 * tabs, sends tab clicks to ShowPage, which shows the page of the matching type and hides the
 * rest, and opens on player rating. On destroy, the visible page and its global or local toggle
 * are saved to static fields, so that RestoreLastState on a later instance can return to them. The
 * friends tab shows a gift counter that follows gift events and social login events.
 */
using System;
using System.Collections.Generic;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Sh.UnityUI.Screens;

namespace Sh.UnityUI
{
public class RatingAndFriendsDialog : BaseDialog {
    [Serializable]
    public enum PageType {
        ClansRating,
        Rating,
        Friends
    }
    [SerializeField]
    private RatingPageControlTab _tabPrefab;
    [SerializeField]
    private PageControl _pageControl;

    [SerializeField]
    private AbstractRatingPage[] _pages;

    private RatingPageControlTab _friendsTab;

    /// <summary>
    /// These fields are static so they outlive the dialog, and until the first save they hold
    /// Rating and Local.
    /// </summary>
    private static PageType _lastPageType = PageType.Rating;
    private static RatingPage.RatingTopToggleType _lastPageLocation = RatingPage.RatingTopToggleType.Local;

    private void Awake()
    {
        // Each tab's id is its PageType cast to int, and OnTabPressed casts the id back to a
        // PageType.
        RatingPageControlTab ratingTab = _pageControl.AddTab<RatingPageControlTab>((int) PageType.Rating, Localization.Get("LID.RatingDialog.Top"), _tabPrefab);
        ratingTab.gameObject.name = "TabRating";
        ratingTab.SetIdentifierData(RatingPageType.TopRating);

        RatingPageControlTab clansRatingTab = _pageControl.AddTab<RatingPageControlTab>((int) PageType.ClansRating, Localization.Get("LID.RatingDialog.Clans"), _tabPrefab);
        clansRatingTab.gameObject.name = "TabClansRating";
        clansRatingTab.SetIdentifierData(RatingPageType.TopRating);

        _friendsTab = _pageControl.AddTab<RatingPageControlTab>((int) PageType.Friends, Localization.Get("LID.RatingDialog.Friends"), _tabPrefab);
        _friendsTab.gameObject.name = "TabFriends";
        _friendsTab.SetIdentifierData(RatingPageType.FriendsRating);

        _pageControl.clickDelegate = OnTabPressed;
        _pageControl.SelectTab((int) PageType.Rating);
        ShowPage(PageType.Rating);
    }

    private void ShowPage(PageType type) {
        foreach (var page in _pages) {
            if (page.PageType == type) {
                page.Show();
            } else {
                page.Hide();
            }
        }
    }

    protected void Start()
    {
        Main.Instance.Session.GiftsManager.OnReceivedGiftsCountChanged += OnGiftsCountChanged;
        FacebookManager.LoggedInEvent += FacebookLoggedInStateChanged;

        // The first call sets the friends counter before any event has fired.
        OnGiftsCountChanged();
    }

    void OnDestroy()
    {
        // OnDestroy saves the state before unsubscribing, so the state is recorded however the
        // dialog is closed.
        SaveLastState();

        Main.Instance.Session.GiftsManager.OnReceivedGiftsCountChanged -= OnGiftsCountChanged;
        FacebookManager.LoggedInEvent -= FacebookLoggedInStateChanged;
    }

    private void FacebookLoggedInStateChanged(bool fromUserAction)
    {
        OnGiftsCountChanged();
    }

    private void OnGiftsCountChanged()
    {
        if (FacebookManager.IsLoggedIn())
        {
            GiftsManager giftsManager =  Main.Instance.Session.GiftsManager;
            // The badge is capped at LeastTakeAmount: with 12 received gifts and a cap of 5, it
            // shows 5.
            _friendsTab.SetCount(Math.Min(giftsManager.LeastTakeAmount, giftsManager.ReceivedGifts.Count));
        }
        else
        {
            // When the player is logged out, the badge shows 0 whatever gifts are stored.
            _friendsTab.SetCount(0);
        }
    }

    public void OnClosePressed() {
        Hide(false);
    }

    public void SelectTab(PageType pageType)
    {
        _pageControl.SelectTab((int) pageType);
    }

    protected virtual void OnTabPressed(PageControlTab tab)
    {
        ShowPage((PageType)tab.GetId());
    }

    private void SaveLastState()
    {
        // The defaults are Rating and Global. They are kept when no page is visible, and only the
        // location default is kept when the visible page is not a RatingPage, such as friends.
        _lastPageType = PageType.Rating;
        _lastPageLocation = RatingPage.RatingTopToggleType.Global;
        foreach(var page in _pages)
        {
            if(!page.IsVisible())
                continue;

            _lastPageType = page.PageType;
            var ratingPage = page as RatingPage;
            if (ratingPage != null)
            {
                _lastPageLocation = ratingPage.ToggleType;
            }
            // Only the first visible page in array order is saved.
            break;
        }
    }

    public void RestoreLastState()
    {
        // After the tab is selected, any rating page that is visible at that moment re-requests
        // with the saved global or local choice.
        SelectTab(_lastPageType);

        foreach (var page in _pages)
        {
            if(page.IsVisible() && page is RatingPage)
            {
                ((RatingPage)page).ProcessRating(_lastPageLocation);
            }
        }
    }

    public void PlayFriendGiftsRewardAnimation(IList<Reward> rewards)
    {
        if (_friendsTab == null)
        {
            return;
        }

        // First needs at least one visible page and throws if there is none.
        var page = _pages.First(item => item.IsVisible());
        FriendsPage friendsPage = page as FriendsPage;
        if (friendsPage != null)
        {
            // Effects fly to the friends page's own point when that page is open, and to the
            // friends tab otherwise.
            RewardsManager.PlayEffectsOnGui(friendsPage.RewardAnimationPoint, rewards, gameObject);
        }
        else
        {
            RewardsManager.PlayEffectsOnGui(_friendsTab.gameObject, rewards, gameObject);
        }
    }
}
}
