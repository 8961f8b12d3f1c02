/*
 * Shows the crusade season leaderboard for either the current or the previous period, placing
 * reward entries among the players in a carousel. Init must run first: it stores the periods info,
 * subscribes to its period events and to the time updater, and selects the current period;
 * OnDestroy removes those subscriptions. Each selection shows a throbber and asks the periods info
 * for that period's top, keeping the requested start time so a pending callback can be removed
 * when the selection changes or the page is disabled. When the list arrives, OnShowPeriodTop
 * merges in reward bands and fills the carousel, and for the current period also shows the
 * player's own score.
 */
using Sh.Crusade;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Crusade.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.Pages
{
    public class CrusadePageSeasonTop : SlidingDialogPage
    {
        [SerializeField] private CrusadePeriodTopCarousel _carousel;
        [SerializeField] private RectTransform _throbber;
        [SerializeField] private CrusadePeriodTopPlayerPanel _myScorePanel;
        [SerializeField] private Text _periodLabel;
        [SerializeField] private RectTransform _currentPeriodView;
        [SerializeField] private RectTransform _previousPeriodView;
        [SerializeField] private Text _currentPeriodLeftTime;
        [SerializeField] private RectTransform _myScoreContainer;

        private Action _backButtonCallback;

        private CrusadeTopPeriodsInfo _info;

        /// <summary>
        /// True when the current period is shown, false for the previous one; it picks the start
        /// time, the label and which views are visible.
        /// </summary>
        private bool _currentPeriodSelected;

        /// <summary>
        /// Start time of the period whose top is still awaited, or null when nothing is pending.
        /// </summary>
        private int? _currentRequestedPeriod;

        public override string GetCaption()
        {
            return Localization.Get("LID.Crusade.GemstoneCove");
        }

        public void Init(CrusadeTopPeriodsInfo periodInfo, Action backButtonCallback)
        {
            _info = periodInfo;

            _info.SeasonPeriodExpired += OnSeasonExpired;
            _info.SeasonPeriodChanged += OnSeasonChanged;

            _backButtonCallback = backButtonCallback;

            _carousel.gameObject.SetActive(false);
            _throbber.gameObject.SetActive(true);
            Main.Instance.TimeUpdater.TimeStepPerformed += TimeStepTick;
            SelectPeriod(true);
        }

        private void OnSeasonExpired()
        {
            // An expired period switches to the previous-period view.
            SelectPeriod(false);
        }

        private void OnSeasonChanged()
        {
            // Reloads whichever period is shown now.
            SelectPeriod(_currentPeriodSelected);
        }

        private void TimeStepTick()
        {
            if (_currentPeriodSelected)
            {
                SetLeftTime();
            }
        }

        private void SetLeftTime()
        {
            // Clamped at zero, so a passed end time shows the wait text instead of a negative
            // countdown.
            var diff = Math.Max(_info.CurrentPeriodEndTime - GameTime.ServerTime, 0);
            _currentPeriodLeftTime.text = diff <= 0 ? Localization.Get("LID.TourneyScreen.Wait") : DateUtils.FormatSeconds(diff, 3);
        }

        private void SelectPeriod(bool currentPeriod)
        {
            // Drops any pending callback first, so a late answer for the earlier selection cannot
            // fill the carousel.
            DisposeRequestCallback();
            _currentPeriodSelected = currentPeriod;
            _carousel.gameObject.SetActive(false);
            _throbber.gameObject.SetActive(true);
            _periodLabel.text = GetTextForselectedPeriod();
            _currentPeriodView.gameObject.SetActive(_currentPeriodSelected);
            _previousPeriodView.gameObject.SetActive(!_currentPeriodSelected);
            _myScoreContainer.gameObject.SetActive(_currentPeriodSelected);
            if (_currentPeriodSelected)
            {
                SetLeftTime();
            }
            // No request is made while the periods info reports IsUpdated.
            if (_info.IsUpdated)
            {
                return;
            }
            _currentRequestedPeriod = PeriodStartTime;
            _info.TryGetPeriodTop(PeriodStartTime, OnShowPeriodTop);
        }

        public int PeriodStartTime
        {
            get { return !_currentPeriodSelected ? _info.PreviousPeriodStartTime : _info.CurrentPeriodStartTime; }
        }

        private string GetTextForselectedPeriod()
        {
            return Localization.Get(!_currentPeriodSelected ? "LID.Crusade.PeriodTop.Previous" : "LID.Crusade.PeriodTop.Current");
        }

        private void OnDisable()
        {
            DisposeRequestCallback();
        }

        private void DisposeRequestCallback()
        {
            if (_currentRequestedPeriod.HasValue)
            {
                _info.RemoveCallback(_currentRequestedPeriod.Value, OnShowPeriodTop);
            }
            _currentRequestedPeriod = null;
        }

        private void OnShowPeriodTop(List<CrusadeTopPlayer> list, bool showFakeRewards)
        {
            // Cleared because the callback has run, so DisposeRequestCallback has nothing left to
            // remove.
            _currentRequestedPeriod = null;
            _throbber.gameObject.SetActive(false);

            var players = list.Select(item => new CrusadePeriodTopCarouselItem.ItemData(item)).ToList();
            AddRewardsToList(players, showFakeRewards);

            _carousel.gameObject.SetActive(true);
            _carousel.Init(players);
            if (_currentPeriodSelected)
            {
                _myScorePanel.Show(_info.MyScore);
            }
        }

        private void AddRewardsToList(IList<CrusadePeriodTopCarouselItem.ItemData> items, bool showFakeRewards)
        {
            var rewards = new List<CrusadePeriodTopCarouselItem.ItemData>();

            var max = DataHelper.Crusade.GetCrusadeTop();
            // Fake top rewards are used only when requested and present; otherwise the real place
            // rewards are used.
            var list = showFakeRewards && !max.FakeTopRewardsNullOrEmpty ? max.FakeTopRewardsList.ToList() : max.PlaceRewardsList.ToList();

            // Sorted by Place descending so the loop walks from the worst rewarded place upward.
            list.Sort((a, b) => b.Place - a.Place);

            // Each reward is paired with the last place of its band: with TopSize 100 and rewards
            // at places 1, 10 and 50, the reward for 50 gets 100, the one for 10 gets 49, and the
            // one for 1 gets 9.
            var nextStartPlace = max.TopSize;
            foreach (var topPlaceReward in list)
            {
                rewards.Add(new CrusadePeriodTopCarouselItem.ItemData(topPlaceReward, nextStartPlace));
                nextStartPlace = topPlaceReward.Place - 1;
            }

            // Back to ascending Place, so rewards[0] is the best-placed reward still to insert.
            rewards.Reverse();

            var item = rewards[0];

            for (int i = 0; i < items.Count; i++)
            {
                var cur = items[i];
                // When a player holds a reward's Place, a spacer and then the reward are inserted
                // before that player.
                if (cur.Player.Place == item.Reward.Place)
                {
                    rewards.RemoveAt(0);
                    items.Insert(i, CrusadePeriodTopCarouselItem.ItemData.CreateForSpacing());
                    items.Insert(i + 1, item);

                    if (rewards.Count == 0)
                    {
                        break;
                    }
                    // Skips the two inserted entries; the loop's increment then moves past the
                    // matched player.
                    i += 2;
                    item = rewards[0];
                }
            }

            // Rewards whose place no listed player holds are appended at the end, each followed by
            // a spacer.
            foreach (var reward in rewards)
            {
                items.Add(reward);
                items.Add(CrusadePeriodTopCarouselItem.ItemData.CreateForSpacing());
            }
        }

        public override bool HasInfoButton()
        {
            return false;
        }

        public override void HandleInfoButton(GameObject buttonObject)
        {
        }

        public override bool HasBackButton()
        {
            return true;
        }

        public override void HandleBackButton()
        {
            if (_backButtonCallback != null)
            {
                _backButtonCallback();
            }
        }

        public void OnSwitchPeriodClicked()
        {
            // Toggles between the current and the previous period.
            SelectPeriod(!_currentPeriodSelected);
        }

        protected void OnDestroy()
        {
            Main.Instance.TimeUpdater.TimeStepPerformed -= TimeStepTick;
            _info.SeasonPeriodExpired -= OnSeasonExpired;
            _info.SeasonPeriodChanged -= OnSeasonChanged;
        }
    }
}
