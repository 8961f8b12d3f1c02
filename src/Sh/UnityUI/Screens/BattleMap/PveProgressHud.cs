/*
 * Drives the battle map HUD for a festival travel zone from a FestivalTravelZoneProgressManager.
 * Init stores the manager, and Refresh shows or hides the HUD and fills the reset button, time
 * label, timer, rewards and global progress bar from it. The global bar is created from its prefab
 * while progress is unfinished or rewards are uncollected, and destroyed otherwise. That choice
 * switches the resources visibility between all resources and food and diamonds, and
 * ResourcesVisivilityChanged fires only when the instance actually changes. Lock and Unlock show
 * and hide the throbber.
 */
using System;
using System.Linq;
using Sh.Festivals.GlobalProgress;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.PveActionProgress;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens.BattleMap.FestivalGlobalProgress;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.BattleMap
{
    public class PveProgressHud : MonoBehaviour
    {
        [SerializeField] private Text _timeLeftLabel;
        [SerializeField] private Timer _timer;
        [SerializeField] private RectTransform _resetButton;
        [SerializeField] private Text _resetButtonText;
        [SerializeField] private RectTransform _throbber;
        [SerializeField] private RewardsSetPanel _rewards;
        [SerializeField] FestivalGlobalProgressBar _globalProgressBarPrefab;
        [SerializeField] RectTransform _globalProgressBarParent;

        public event Action ResourcesVisivilityChanged;

        private FestivalTravelZoneProgressManager _manager;
        /// <summary>
        /// Starts at AllResourcesVisibility.Instance; SetResourcesVisivility compares instances by
        /// reference.
        /// </summary>
        private IFullScreenResourcesVisibility _resourcesVisibility = AllResourcesVisibility.Instance;

        private FestivalGlobalProgressBar _globalProgressProgressBar;

        public void Init(FestivalTravelZoneProgressManager manager)
        {
            _manager = manager;
            _throbber.gameObject.SetActive(false);
            Refresh();
        }

        /// <summary>
        /// When the HUD is hidden, visibility goes back to all resources, but an existing global
        /// bar is kept until a later refresh destroys it.
        /// </summary>
        public void Refresh()
        {
            var value = _manager.NeedShowSpecialHud;
            gameObject.SetActive(value);
            if (!value)
            {
                SetResourcesVisivility(AllResourcesVisibility.Instance);
                return;
            }

            _resetButton.gameObject.SetActive(_manager.CanForceResetZone);
            _resetButtonText.text = _manager.ForceResetZoneLid;
            _timeLeftLabel.text = _manager.ResetZoneTimeLeftLid;
            _timer.Init(_manager.GetLeftTime(), null);
            _rewards.gameObject.SetActive(_manager.NeedShowRewards);
            if (_manager.NeedShowRewards)
            {
                _rewards.Init(_manager);
            }

            RefreshGlobalProgressBar();
        }

        private void RefreshGlobalProgressBar()
        {
            if (ShouldDisplayGlobalProgress())
            {
                // The bar is created only once and reused, so repeated refreshes only re-run Init
                // on it.
                if (_globalProgressProgressBar == null)
                {
                    _globalProgressProgressBar = Instantiate(_globalProgressBarPrefab, _globalProgressBarParent);
                    _globalProgressBarParent.gameObject.SetActive(true);
                }
                // The parent's anchors are reset to the full rect on every refresh while the bar
                // is displayed.
                _globalProgressBarParent.GetComponent<RectTransform>().SetAnchorsToFullRect();
                _globalProgressProgressBar.Init(_manager.GetGlobalProgress());
                SetResourcesVisivility(FoodAndDiamondsResourcesVisibility.Instance);
            }
            else if (_globalProgressProgressBar != null)
            {
                Destroy(_globalProgressProgressBar.gameObject);
                _globalProgressProgressBar = null;
                SetResourcesVisivility(AllResourcesVisibility.Instance);
            }
        }

        private void SetResourcesVisivility(IFullScreenResourcesVisibility value)
        {
            // Returning on the same instance keeps ResourcesVisivilityChanged from firing on
            // refreshes that change nothing.
            if (_resourcesVisibility == value)
            {
                return;
            }
            _resourcesVisibility = value;
            ResourcesVisivilityChanged?.Invoke();
        }

        /// <summary>
        /// The bar stays while either the value is below its max or any reward is uncollected; e.g.
        /// 100 of 100 with one uncollected reward still displays it.
        /// </summary>
        private bool ShouldDisplayGlobalProgress()
        {
            if (!_manager.HasGlobalProgress())
            {
                return false;
            }

            var globalProgress = _manager.GetGlobalProgress();
            return globalProgress.GetCurrentValue() < globalProgress.GetMaxValue() || 
                globalProgress.GetAllSortedRewards().Any(reward => !reward.IsCollected());
        }

        public void OnResetClickHandler()
        {
            _manager.TryForceResetZone();
        }

        public void Lock()
        {
            _throbber.gameObject.SetActive(true);
        }

        public void Unlock()
        {
            _throbber.gameObject.SetActive(false);
        }

        public IFullScreenResourcesVisibility GetResourcesVisibility()
        {
            return _resourcesVisibility;
        }
    }
}
