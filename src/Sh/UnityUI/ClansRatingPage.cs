/*
 * The clan rating page has two categories, general rating and clan wars, and each can be viewed
 * with the inherited global or local toggle. Changing either stores the choice, recolors the
 * buttons, clears the list behind a waiting label and sends a request. Replies arrive through
 * static command events and are dropped unless they match the current category and locale. An
 * accepted reply fills the carousel, scrolls to the top, and pins a row for the player's clan when
 * that clan has a positive rating, shrinking the carousel to make room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scripts.ServerInteraction.Commands;
using Sh.Clans;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ClansRatingPage : RatingPage
    {
        [SerializeField]
        private ClansRatingCarousel _topCarousel;

        [SerializeField]
        private ClanRatingCarouselItem _characterRatingItem;

        [SerializeField]
        private RectTransform _characterRatingItemContainer;

        [SerializeField]
        private Button _clanWarCategoryButton;

        [SerializeField]
        private Button _ratingCategoryButton;

        private ClanTopCategoryType _topCategory;

        protected override void Start()
        {
            // The category has to be set before base.Start sends the first request. Otherwise
            // _topCategory would still hold its default, ClanWars (value 0), and the page would
            // open on the clan war list.
            ProcessCategory(ClanTopCategoryType.Rating);
            base.Start();
        }

        /// <summary>
        /// These events are static, so every live clan page receives every reply, whichever page
        /// asked. The handlers filter by category and locale for that reason.
        /// </summary>
        protected override void SubscribeToResponseEvent()
        {
            ClansTopRatingCommand.onRatingTopProcess += OnRatingTop;
            ClansTopRatingCommand.onClanWarTopProcess += OnClanWarTop;
        }

        private void OnRatingTop(ClansTopResponse response)
        {
            // A rating reply that arrives after the player has switched to clan wars is ignored
            // here, and the reverse check happens in OnClanWarTop.
            if (_topCategory != ClanTopCategoryType.Rating)
                return;
            if (!CheckForRatingLocale(response.Locale))
            {
                return;
            }
            RatingTopClanContainer container = new RatingTopClanContainer(response.Locale, response.EntriesList);
            List<RatingTopEntry<RatingTopClanContainer.Extension>> list = container.GetRatingEntriesList();

            InitRatingCarousel(list);
        }

        private void OnClanWarTop(ClanWarTopResponse response)
        {
            if (_topCategory != ClanTopCategoryType.ClanWars)
                return;
            if (!CheckForRatingLocale(response.Locale))
            {
                return;
            }
            RatingTopClanContainer container = new RatingTopClanContainer(response.Locale, response.TopEntriesList);
            List<RatingTopEntry<RatingTopClanContainer.Extension>> list = container.GetRatingEntriesList();

            InitRatingCarousel(list);
        }

        /// <summary>
        /// Global accepts only the global locale id. Local accepts only the id from GetLocaleId, so
        /// for a player without a clan, Local also expects the global id.
        /// </summary>
        private bool CheckForRatingLocale(int ratingLocale)
        {
            if (_toggleType == RatingTopToggleType.Global && ratingLocale != ClansTopRatingCommand.globalLocaleId)
            {
                return false;
            }

            if (_toggleType == RatingTopToggleType.Local && ratingLocale != GetLocaleId())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The waiting label goes off first and the empty label follows the entry count. The scroll
        /// runs only when there is a first entry to scroll to, and the pinned own-clan row is
        /// refreshed last.
        /// </summary>
        private void InitRatingCarousel(IList<RatingTopEntry<RatingTopClanContainer.Extension>> data)
        {
            SetWaitingForResponseVisibility(false);

            SetRatingEmptyVisibility(data.Count == 0);

            _topCarousel.Init(data, null);

            if (data.Count > 0)
            {
                _topCarousel.ScrollTo(data[0], false);
            }

            InitOurClanRatingItem(data);
        }

        protected override void UnsubscribeFromResponseEvent()
        {
            ClansTopRatingCommand.onRatingTopProcess -= OnRatingTop;
            ClansTopRatingCommand.onClanWarTopProcess -= OnClanWarTop;
        }

        /// <summary>
        /// This uses the clan's locale when the player is in a clan and falls back to the global id
        /// otherwise.
        /// </summary>
        private static int GetLocaleId()
        {
            if (Main.Instance.Session.ClanManager.IsPlayerInClan())
            {
                return Main.Instance.Session.ClanManager.GetPlayerClanSafe().Locale.Id;
            }
            return ClansTopRatingCommand.globalLocaleId;
        }

        protected override void MakeRequest()
        {
            // The global toggle always sends the global id. Local sends the player's clan locale,
            // and the category decides which command is used.
            int localeId = _toggleType == RatingTopToggleType.Global ? ClansTopRatingCommand.globalLocaleId : GetLocaleId();
            switch (_topCategory)
            {
                case ClanTopCategoryType.Rating:
                    ClansTopRatingCommand.GetRating(localeId);
                    break;
                case ClanTopCategoryType.ClanWars:
                    ClansTopRatingCommand.GetClanWarsRating(localeId);
                    break;
                default:
                    throw new Exception("unknown clan rating toggle type");
            }
        }
        
        /// <summary>
        /// The player's clan is looked up in the received list by id. If it is missing, an entry is
        /// built from the session's clan data: a clan war entry gets the clan's war rating passed
        /// in, while a rating entry is built from the extension alone.
        /// </summary>
        private void InitOurClanRatingItem(IList<RatingTopEntry<RatingTopClanContainer.Extension>> list)
        {
            if (Main.Instance.Session.ClanManager.IsPlayerInClan())
            {
                var ourClan = Main.Instance.Session.ClanManager.GetPlayerClan();
                int ourClanRating = GetSelectedCategoryRating(ourClan);
                var element = list.FirstOrDefault(element1 => element1.Ext.Clan.Id == ourClan.Id);
                if (element == null)
                {
                    RatingTopClanContainer.Extension extension = new RatingTopClanContainer.Extension(0, Main.Instance.Session.ClanManager.GetPlayerClan(), _topCategory);
                    if (_topCategory == ClanTopCategoryType.Rating)
                    {
                        element = new RatingTopClanContainer.RatingEntry(extension);
                    }
                    else
                    {
                        element = new RatingTopClanContainer.ClanRatingEntry(extension, ourClanRating);
                    }
                    // The clan has no position in the returned list, so its place is set to the
                    // largest int.
                    element.Place = int.MaxValue;
                }

                // The row is pinned only when the rating is above zero. A zero rating hides it and
                // gives the carousel its full height back.
                if (element.GetRating() > 0)
                {
                    // Clear runs first because Init adds a fresh emblem, and without it the
                    // emblems from earlier replies would pile up.
                    _characterRatingItem.Clear();
                    _characterRatingItem.Init(element);
                    SetOwnClanVisible(true);
                }
                else
                {
                    SetOwnClanVisible(false);
                }
            }
            else
            {
                SetOwnClanVisible(false);
            }
        }

        private int GetSelectedCategoryRating(IClanDataFull clan)
        {
            return _topCategory == ClanTopCategoryType.Rating ? clan.Rating : clan.ClanWarRating;
        }

        private void SetOwnClanVisible(bool value)
        {
            // Only the carousel height changes: it is 735 with the own-clan row showing and 865
            // without it, a difference of 130, and the width is kept.
            _characterRatingItemContainer.gameObject.SetActive(value);
            (_topCarousel.transform as RectTransform).sizeDelta = new Vector2((_topCarousel.transform as RectTransform).sizeDelta.x, value ? 735 : 865);
        }

        /// <summary>
        /// When waiting starts, the list and the pinned row are emptied, so rows from the previous
        /// category or locale don't stay on screen until the reply arrives.
        /// </summary>
        protected override void SetWaitingForResponseVisibility(bool visibility)
        {
            base.SetWaitingForResponseVisibility(visibility);

            if (visibility)
            {
                _topCarousel.Clear();
                SetOwnClanVisible(false);
            }
        }

        /// <summary>
        /// A click on the category already active is ignored. Otherwise the category changes and a
        /// new request goes out with the current global or local toggle.
        /// </summary>
        public void OnClickByClanWars()
        {
            if (_topCategory == ClanTopCategoryType.ClanWars)
                return;

            ProcessCategory(ClanTopCategoryType.ClanWars);
            ProcessRating(_toggleType);
        }

        public void OnClickByRating()
        {
            if (_topCategory == ClanTopCategoryType.Rating)
                return;

            ProcessCategory(ClanTopCategoryType.Rating);
            ProcessRating(_toggleType);
        }
        
        /// <summary>
        /// This only stores the category and colors the two buttons. Sending the request is left to
        /// the caller.
        /// </summary>
        private void ProcessCategory(ClanTopCategoryType type)
        {
            _topCategory = type;

            _clanWarCategoryButton.image.color = Palette.GetColor(_topCategory == ClanTopCategoryType.ClanWars ? _activeColor : _inactiveColor);
            _ratingCategoryButton.image.color = Palette.GetColor(_topCategory == ClanTopCategoryType.Rating ? _activeColor : _inactiveColor);
        }

        /// <summary>
        /// ClanWars is declared first, so it is the default value of an unset field.
        /// </summary>
        public enum ClanTopCategoryType
        {
            ClanWars,
            Rating,
        }
    }
}
