/*
 * A dialog listing achievements in a carousel with an overall progress bar and platform buttons.
 * Init must supply the container before Start runs, because Start's refresh and progress update
 * read it. Start subscribes Refresh to ChangedEvent and the refresh-and-scroll handler to
 * ClaimRewardEvent, and OnDestroy unsubscribes both. A claimed reward animates that achievement's
 * next crown, then scrolls after a one-second pause.
 */
using System.Collections;
using Sh.UnityUI.ProgressBars;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Achievements
{
    public class AchievementDialog : BaseDialogWithResources
    {
        [SerializeField] private AchievementCarousel _carousel;

        [SerializeField] private GameObject _googlePlayButton;
        [SerializeField] private GameObject _gameCenterButton;
        [SerializeField] private ValueProgressBar _overallProgress;

        private AchievementsContainer _achievementsContainer;

        public override void BaseInit(Sh.UnityUI.GuiSystem.DialogsManager manager)
        {
            // Shows the resources bar before the base initialisation runs.
            ShowResources();
            base.BaseInit(manager);
        }

        public void Init(AchievementsContainer achievementsContainer)
        {
            _achievementsContainer = achievementsContainer;

            // The Google Play button is shown only for our achievements; the Game Center button is
            // always hidden here.
            var ourFacebookAchievements = _achievementsContainer.IsOurAchievements;
            _googlePlayButton.SetActive(ourFacebookAchievements);
            _gameCenterButton.SetActive(false);
        }

        protected void Start()
        {
            var achievementsManager = Main.Instance.Session.Achievements;
            achievementsManager.ChangedEvent.Add(Refresh);
            achievementsManager.ClaimRewardEvent += RefreshAndScrollToFirstAvailableAchievement;

            // If the manager is not initialised yet, the carousel stays empty until ChangedEvent
            // calls Refresh.
            if (achievementsManager.IsInited())
            {
                RefreshAndScrollToFirstAvailableAchievement(null);
            }

            UpdateOverallProgress();
        }

        protected override void OnDestroy()
        {
            var achievementsManager = Main.Instance.Session.Achievements;
            if (achievementsManager != null)
            {
                achievementsManager.ChangedEvent.Remove(Refresh);
                achievementsManager.ClaimRewardEvent -= RefreshAndScrollToFirstAvailableAchievement;
            }

            base.OnDestroy();
        }

        private void UpdateOverallProgress()
        {
            // Total first and then current, the same argument order AchievementPanel uses.
            _overallProgress.SetProgress(_achievementsContainer.TotalProgress, _achievementsContainer.CurrentProgress);
        }

        private void Refresh()
        {
            // The container goes straight to the carousel as its data list.
            _carousel.Init(_achievementsContainer);
            UpdateOverallProgress();
        }

        private void RefreshAndScrollToFirstAvailableAchievement(AchievementData achievement)
        {
            Refresh();

            // Null comes from Start and only scrolls; a non-null achievement comes from a claimed
            // reward and animates its crown first.
            if (achievement != null)
            {
                StartCoroutine(AnimateLastCrownAndScrollToFirstAvailableAchievement(achievement));
            }
            else
            {
                _carousel.TryScrollToFirstAvailableAchievement();
            }
        }

        private IEnumerator AnimateLastCrownAndScrollToFirstAvailableAchievement(AchievementData achievement)
        {
            if (_carousel != null)
            {
                _carousel.AnimateSuitableItem(achievement);
            }

            yield return new WaitForSeconds(1.0f);

            // Scrolls away only if this achievement has no further reward to claim, so a panel
            // with another claimable level stays in view.
            if (_carousel != null && !achievement.CanClaimReward())
            {
                _carousel.TryScrollToFirstAvailableAchievement();
            }
        }

        public void OpenPlatformAchievements()
        {
            AchievementsHelper.OpenAchievements();
        }
    }
}
