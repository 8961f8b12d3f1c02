/*
 * Shows the current crusade leaders panel and follows the crusade manager. It subscribes to the
 * manager's state and season events in Awake, unsubscribes in OnDestroy, and rebuilds through
 * Refresh each time either event fires. Refresh shows a throbber, an empty-state block or one cell
 * per top player. The open and close buttons call the callbacks set in Init, so Init must run
 * before either is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Crusade;
using Sh.UI;
using Sh.UnityUI.Dialogs.Crusade.Components;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;


namespace Sh.UnityUI.Dialogs.Tourney
{
    public class CrusadeDialogLeadersBlock : MonoBehaviour
    {
        #region Fields

        [SerializeField] private GameObject _openLeadersButton;
        [SerializeField] private GameObject _closeLeadersButton;
        [SerializeField] private GameObject _leadersThrobber;
        [SerializeField] private CrusadePeriodLeaderSmall _leaderPanelSmallPrefab;
        [SerializeField] private RectTransform _leadersHolder;
        [SerializeField] private GameObject _leadersBlock;
        [SerializeField] private GameObject _notReadyLeadersBlock;

        private Action _openSeasonsCallback;
        private Action _closeSeasonsCallback;
        #endregion

        #region Functions

        public void SetLeadersOpened(bool value)
        {
            // Exactly one of the two buttons is visible, so a single control toggles the panel.
            _openLeadersButton.SetActive(!value);
            _closeLeadersButton.SetActive(value);
        }

        #endregion

        #region Events & Delegates

        public void Awake()
        {
            Manager.ShortStateUpdated += Refresh;
            Manager.PeriodsInfo.OnCurrentSeasonUpdated += Refresh;
            // An initial Refresh shows the current data without waiting for the first event.
            Refresh();
        }

        protected void OnDestroy()
        {
            // Unsubscribing from the same manager objects stops Refresh from being called on a
            // destroyed component.
            Manager.ShortStateUpdated -= Refresh;
            Manager.PeriodsInfo.OnCurrentSeasonUpdated -= Refresh;
        }

        public void OnOpenLeadersClick()
        {
            _openSeasonsCallback();
        }

        public void OnCloseLeadersClick()
        {
            _closeSeasonsCallback();
        }

        private void Refresh()
        {
            List<CrusadeTopPlayer> topPlayers = Manager.PeriodsInfo.CurrentTopLeaders;
            // Null means the leaders are not loaded yet, so only the throbber is shown.
            if (topPlayers == null)
            {
                _leadersThrobber.SetActive(true);
                _notReadyLeadersBlock.SetActive(false);
                _leadersBlock.SetActive(false);
                return;
            }
            _leadersThrobber.SetActive(false);
            // A loaded but empty list shows the not-ready block instead of leader cells.
            if (!topPlayers.Any())
            {
                _leadersBlock.SetActive(false);
                _notReadyLeadersBlock.SetActive(true);
                return;
            }
            // Old cells are removed first, so repeated refreshes do not stack duplicates.
            UIUtils.DestroyChildren(_leadersHolder);
            _leadersBlock.SetActive(true);
            _notReadyLeadersBlock.SetActive(false);
            
            foreach (var player in topPlayers)
            {
                var cell = Instantiate(_leaderPanelSmallPrefab, _leadersHolder, false);
                cell.Init(player);
                // The cell is created before this check, so the first player placed above 3 is
                // still shown, an error is logged and the loop stops after that player.
                if (player.Place > 3)
                {
                    Logger.Error("TourneyDialogLeadersBlock.Refresh too much characters");
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Resolved through Main.Instance on every access, so each subscribe and unsubscribe uses
        /// the session's manager at that moment.
        /// </summary>
        private static CrusadeManager Manager => Main.Instance.Session.CrusadeManager;
        public void Init(Action openSeasonsCallback, Action closeSeasonsCallback)
        {
            _openSeasonsCallback = openSeasonsCallback;
            _closeSeasonsCallback = closeSeasonsCallback;
        }
    }
}
