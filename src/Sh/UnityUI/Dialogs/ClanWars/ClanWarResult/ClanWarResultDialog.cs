/*
 * Shows the final standings of a clan war, with one row per clan ordered by place. It also shows
 * the player's clan totals for rating and resource, and tooltips that break those totals down.
 * Buttons lead back to the main state or to this war's map. Init must run before the icon clicks,
 * since they read the player's clan entry that it stores.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarResult
{
    public class ClanWarResultDialog : BaseDialog
    {
        [SerializeField]
        private ClanWarResultPositionItem _clanPositionPrefab;
        [SerializeField]
        private Text _clanResourceValue;
        [SerializeField]
        private Text _clanRatingValue;
        [SerializeField]
        private ScrollRect _scrollRect;
        [SerializeField]
        private Transform _ratingButton;
        [SerializeField]
        private Transform _resourceButton;

        private long _clanWarId;
        /// <summary>
        /// The player's clan entry from the results, or null when that clan is not listed. It gates
        /// the totals and both tooltips.
        /// </summary>
        private ClanWarScoresResult.Types.ClanScore _clanScores;

        public void Init(long clanWarId, ClanWarScoresResult result)
        {
            _clanWarId = clanWarId;

            Main.Instance.GuiManager.AddChatTo(transform);

            // The scores are copied and sorted ascending by Place, so first place becomes the top
            // row.
            var sortedList = new List<ClanWarScoresResult.Types.ClanScore>(result.ScoresList);
            sortedList.Sort((s1, s2) => s1.Place.CompareTo(s2.Place));
            for (var i = 0; i < sortedList.Count; i++)
            {
                var clanScoreResult = Instantiate(_clanPositionPrefab);
                clanScoreResult.transform.SetParent(_scrollRect.content, false);
                clanScoreResult.Init(sortedList[i]);

                // If several entries matched the player's clan, the last one in place order would
                // be kept.
                if (sortedList[i].Clan.Id == Main.Instance.Session.ClanManager.GetPlayerClan().Id)
                {
                    _clanScores = sortedList[i];
                }
            }

            if (_clanScores != null)
            {
                var rating = 0;
                var resource = 0;

                for (var i = 0; i < _clanScores.ClanRatingsList.Count; i++)
                {
                    rating += _clanScores.ClanRatingsList[i].Value;
                }

                for (var i = 0; i < _clanScores.ClanResourceList.Count; i++)
                {
                    resource += _clanScores.ClanResourceList[i].Value;
                }

                // Each total is the sum of every entry in its list, shown after an "x" prefix.
                _clanRatingValue.text = $"x{StringUtils.FormatInt(rating)}";
                _clanResourceValue.text = $"x{StringUtils.FormatInt(resource)}";
            }
            else
            {
                _clanRatingValue.text = string.Empty;
                _clanResourceValue.text = string.Empty;
            }

            // Scrolling is enabled only with seven or more rows; with six or fewer the list stays
            // still.
            _scrollRect.enabled = sortedList.Count > 6;
        }

        public void OnHomeButtonClick()
        {
            // Switches the location to the default main state and asks clan wars to open their
            // main UI.
            Hide(false);
            Game.Instance.Location.StateManager.SetState(Sh.LocationState.MainStateDefault.Instance);
            Main.Instance.Session.ClanManager.ClanWars.TryOpenMainUi(false);
        }

        public void OnBackButtonClick()
        {
            // Closes every active dialog and returns to the map of the war whose id Init stored.
            Hide(false);
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.SetState(new Sh.LocationState.MainStateClanWarMap(_clanWarId));
        }

        public void OnResourceIconClick()
        {
            // An empty list or one that sums to zero shows no tooltip.
            if (_clanScores != null && GetTotalValue(_clanScores.ClanResourceList) > 0)
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<ClanWarResultTooltip>(this, _resourceButton.position);
                tooltip.InitForClanResources(_clanScores.ClanResourceList);
            }
        }

        public void OnRatingIconClick()
        {
            if (_clanScores != null && GetTotalValue(_clanScores.ClanRatingsList) > 0)
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<ClanWarResultTooltip>(this, _ratingButton.position);
                tooltip.InitForClanRating(_clanScores.ClanRatingsList);
            }
        }

        /// <summary>
        /// Plain sum of Value over every entry; 0 for an empty list.
        /// </summary>
        private int GetTotalValue(IList<ClanWarScoresResult.Types.ActivityScoreValue> scores)
        {
            var value = 0;

            for (int i = 0; i < scores.Count; i++)
            {
                value += scores[i].Value;
            }

            return value;
        }

        public override bool ShouldCloseChat() => true;

        public override bool ShouldBeClosedByClickOutside() => false;
    }
}
