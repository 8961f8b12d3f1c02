/*
 * Small panel listing the current season's leaders, with open and close buttons for the seasons
 * page. On Awake it subscribes to the season state's LeadersChanged event and draws once; every
 * change redraws. Refresh shows a throbber while the leaders are null, a not-ready block when the
 * list is empty, and otherwise rebuilds one SeasonLeaderPanelSmall per leader. The button
 * callbacks come from Init and are called without a null check.
 */
using Sh.Tourney;
using Sh.Tourney.Seasons;
using Sh.Utils.Log;
using Sh.UnityUI.Dialogs.Tourney;
using UnityEngine;
using System;
using System.Linq;
using Sh.UnityUI;

namespace Sh.UnityUI.Dialogs.Tourney
{
    public class TourneyDialogLeadersBlock : MonoBehaviour
    {
        [SerializeField] private GameObject _openLeadersButton;
        [SerializeField] private GameObject _closeLeadersButton;
        [SerializeField] private GameObject _leadersThrobber;
        [SerializeField] private SeasonLeaderPanelSmall _leaderPanelSmallPrefab;
        [SerializeField] private RectTransform _leadersHolder;
        [SerializeField] private GameObject _leadersBlock;
        [SerializeField] private GameObject _notReadyLeadersBlock;

        private Action _openSeasonsCallback;
        private Action _closeSeasonsCallback;

        /// <summary>
        /// Shows exactly one of the two buttons: the close button while the leaders page is open,
        /// the open button otherwise.
        /// </summary>
        public void SetLeadersOpened(bool value)
        {
            _openLeadersButton.SetActive(!value);
            _closeLeadersButton.SetActive(value);
        }

        public void Awake()
        {
            TourneyManager.CurrentSeasonState.LeadersChanged += OnCurrentLeadersChanged;
            Refresh();
        }

        private void OnDestroy()
        {
            TourneyManager.CurrentSeasonState.LeadersChanged -= OnCurrentLeadersChanged;
        }

        private void OnCurrentLeadersChanged()
        {
            Refresh();
        }

        public void OnOpenLeadersClick()
        {
            _openSeasonsCallback();
        }

        public void OnCloseLeadersClick()
        {
            _closeSeasonsCallback();
        }

        /// <summary>
        /// RefreshCurrentLeadersIfNeeded runs before GetLeaders, so a null result means the data is
        /// not there yet, and a later LeadersChanged will draw the list.
        /// </summary>
        private void Refresh()
        {
            TourneyManager.CurrentSeasonState.RefreshCurrentLeadersIfNeeded();
            var currentLeaders = TourneyManager.CurrentSeasonState.GetLeaders();

            if (currentLeaders == null)
            {
                _leadersThrobber.SetActive(true);
                _notReadyLeadersBlock.SetActive(false);
                _leadersBlock.SetActive(false);
            }
            else
            {
                _leadersThrobber.SetActive(false);

                // The result is enumerated twice, once by Any and once by the loop.
                var leadersIterator = currentLeaders.Get();

                if (leadersIterator.Any() == false)
                {
                    _leadersBlock.SetActive(false);
                    _notReadyLeadersBlock.SetActive(true);
                }
                else
                {
                    // Old rows are removed only when a non-empty list arrives; in the loading and
                    // empty cases they stay under the hidden block.
                    Sh.UI.UIUtils.DestroyChildren(_leadersHolder);
                    _leadersBlock.SetActive(true);
                    _notReadyLeadersBlock.SetActive(false);

                    foreach (var leader in leadersIterator)
                    {
                        var panel = Instantiate(_leaderPanelSmallPrefab, _leadersHolder, false);
                        panel.Init(leader);

                        // The check runs after the row is made, so the first leader with a place
                        // above 3 is still shown, then the error is logged and the loop stops.
                        if (leader.Place > 3)
                        {
                            Sh.Utils.Log.Logger.Error("TourneyDialogLeadersBlock.Refresh too much characters");
                            break;
                        }
                    }
                }
            }
        }

        private static TourneyManager TourneyManager
        {
            get { return Main.Instance.Session.TourneyManager; }
        }

        /// <summary>
        /// Must run before any click handler, which calls these delegates directly.
        /// </summary>
        public void Init(Action openSeasonsCallback, Action closeSeasonsCallback)
        {
            _openSeasonsCallback = openSeasonsCallback;
            _closeSeasonsCallback = closeSeasonsCallback;
        }
    }
}
