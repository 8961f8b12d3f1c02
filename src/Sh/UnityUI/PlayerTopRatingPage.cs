/*
 * The player rating page uses the global or local toggle to choose which top list to request.
 * Replies from the static command event are filtered by locale, and an accepted one fills the
 * carousel and a row that is always pinned for the local player.
 */
using Sh.ServerInteraction;
using UnityEngine.UI;
using System.Linq;
using Sh.Clans;
using UnityEngine;

namespace Sh.UnityUI
{
    public class PlayerTopRatingPage : RatingPage
    {
        [SerializeField]
        private CharactersRatingCarousel _topCarousel;

        [SerializeField]
        private PlayersRatingCarouselItem _localCharacterRating;

        protected override void SubscribeToResponseEvent()
        {
            PlayersTopRatingCommand.onRatingTopProcess += OnRatingTopResponse;
        }

        private void OnRatingTopResponse(PlayersTopResponse response)
        {
            // A reply is accepted for Global only when its locale equals the global marker, and
            // for Local only when it differs. For example, with Local selected, a reply carrying
            // the global marker is dropped.
            if (_toggleType == RatingTopToggleType.Global && response.Locale == PlayersTopRatingCommand.GlobalTopRating ||
                _toggleType == RatingTopToggleType.Local && response.Locale != PlayersTopRatingCommand.GlobalTopRating)
            {
                RatingTopCharacterContainerDefault container = new RatingTopCharacterContainerDefault(response.Locale, response.CharactersWithClansInfo, response.EntriesList);
                var list = container.GetRatingEntriesList();

                // The order matches the clan page: the waiting label goes off, the empty label
                // follows the count, the carousel is filled, and the scroll happens only when
                // there is a first entry.
                SetWaitingForResponseVisibility(false);

                SetRatingEmptyVisibility(list.Count == 0);
                
                _topCarousel.Init(list, null);

                if (list.Count > 0)
                    _topCarousel.ScrollTo(list[0], false);

                InitCharacterRatingItem(list);
            }
        }

        protected override void UnsubscribeFromResponseEvent()
        {
            PlayersTopRatingCommand.onRatingTopProcess -= OnRatingTopResponse;
        }

        protected override void MakeRequest()
        {
            switch (_toggleType)
            {
                case RatingTopToggleType.Global:
                    PlayersTopRatingCommand.GetGlobalTopRating();
                    break;
                case RatingTopToggleType.Local:
                    PlayersTopRatingCommand.GetLocalTopRating();
                    break;
                default:
                    throw new System.Exception("unknown rating toggle type");
            }
        }

        private void InitCharacterRatingItem(System.Collections.Generic.List<RatingTopCharacterContainerDefault.RatingEntry> data)
        {
            // The local player is matched by character id against the session's own id.
            RatingTopCharacterContainerDefault.RatingEntry element = data.FirstOrDefault(element1 => element1.Ext.Character.Id == Game.Id);
            if (element == null)
            {
                // If the player is not in the list, a stand-alone entry is built from the session
                // owner. It takes the player's clan when there is one, or null, with no place
                // change.
                RatingTopCharacterContainerDefault.Extension extension = new RatingTopCharacterContainerDefault.Extension();
                extension.Character = Main.Instance.Session.Owner.AsCharacterProto();
                extension.ClanData = (Main.Instance.Session.ClanManager.IsPlayerInClan()) ? Main.Instance.Session.ClanManager.GetPlayerClan() : null;
                extension.PositionDelta = 0;
                element = new RatingTopCharacterContainerDefault.RatingEntry(extension);
                // The entry has no place in the returned list, so it gets the largest int.
                element.Place = int.MaxValue;
            }
            // Unlike the clan page, this row is shown whatever the rating, and the true flag
            // switches the row to the current player's clan name color.
            _localCharacterRating.Init(element, true);
            _localCharacterRating.gameObject.SetActive(true);
        }

        /// <summary>
        /// Waiting hides the player's row, and it comes back only when a matching reply arrives.
        /// </summary>
        protected override void SetWaitingForResponseVisibility(bool visibility)
        {
            base.SetWaitingForResponseVisibility(visibility);
            if (visibility)
            {
                _topCarousel.Clear();
                _localCharacterRating.gameObject.SetActive(false);
            }
        }
    }
}
