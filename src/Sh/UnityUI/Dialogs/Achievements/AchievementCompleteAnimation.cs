/*
 * Shows a popup, one at a time, for each achievement whose reward can be claimed and that has not
 * yet been shown at its current level. Start subscribes to the achievements manager's
 * ChangedEvent, which rebuilds the queue, and starts a coroutine. The coroutine waits until no
 * dialog is open or queued and the main screen is current, then displays each queued achievement
 * for four seconds. The shown flags are saved per account in SharedData and cached in memory.
 * Clicking the popup hides it and opens the achievement dialog for our location.
 */
using System.Collections;
using System.Collections.Generic;
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Achievements
{
    public class AchievementCompleteAnimation : MonoBehaviour
    {
        [SerializeField] private RectTransform _panelRect;
        [SerializeField] private AchievementCrown _crown;
        [SerializeField] private Text _achievementDescriptionLabel;
        [SerializeField] private Animator _animator;
        [SerializeField] private CanvasGroup _achievementButtonCanvasGroup;

        /// <summary>
        /// Kept so OnEnable can resume the same enumerator, because Unity stops a behaviour's
        /// coroutines when it is disabled.
        /// </summary>
        private IEnumerator _animationRoutined;
        /// <summary>
        /// Both true and false results are cached, but only a cached true is trusted; a cached
        /// false is loaded again from storage.
        /// </summary>
        private readonly Dictionary<AchievementData, bool> _achievementShownCache = new Dictionary<AchievementData, bool>();
        private readonly Queue<AchievementData> _achievementsToShow = new Queue<AchievementData>();

        protected void Start()
        {
            _panelRect.gameObject.SetActive(false);

            var achievementsManager = Main.Instance.Session.Achievements;
            achievementsManager.ChangedEvent.Add(OnAchievementsChanged);

            // Fills the queue from the achievements that exist now, not only on later changes.
            OnAchievementsChanged();

            // Stored before starting so a later re-enable can restart this same enumerator.
            _animationRoutined = AnimationRoutined();
            StartCoroutine(_animationRoutined);
        }

        protected void OnDestroy()
        {
            var achievementsManager = Main.Instance.Session.Achievements;
            if (achievementsManager != null)
            {
                achievementsManager.ChangedEvent.Remove(OnAchievementsChanged);
            }
        }

        protected void OnEnable()
        {
            // On first activation OnEnable runs before Start, so the field is still null and Start
            // launches the coroutine; on later re-enables the existing enumerator continues from
            // where it stopped.
            if (_animationRoutined != null)
            {
                StartCoroutine(_animationRoutined);
            }
        }

        private string GetAchievementShownSharedDataName(AchievementData achievement)
        {
            // The level is part of the key, so each level of an achievement pops up once; e.g. id
            // 5 at level 2 gives "ACHIEVEMENT_5_2_WAS_SHOWN".
            return string.Format("ACHIEVEMENT_{0}_{1}_WAS_SHOWN", achievement.Id, achievement.Level);
        }

        private bool IsAchievementShown(AchievementData achievement)
        {
            bool isShown;
            if (_achievementShownCache.ContainsKey(achievement) && _achievementShownCache[achievement])
            {
                isShown = true;
            }
            else
            {
                var shownAchievement = SharedData.AccountDependent.LoadBool(GetAchievementShownSharedDataName(achievement), false);
                _achievementShownCache[achievement] = shownAchievement;
                isShown = shownAchievement;
            }

            return isShown;
        }

        private void SetAchievementShown(AchievementData achievement)
        {
            _achievementShownCache[achievement] = true;
            // Saved at once so the same id and level is not shown again in a later session.
            SharedData.AccountDependent.SaveBool(GetAchievementShownSharedDataName(achievement), true);
        }

        private void OnAchievementsChanged()
        {
            // The queue is rebuilt on every change. An entry queued but not yet shown is not yet
            // marked as shown, so it is queued again here.
            _achievementsToShow.Clear();

            foreach (AchievementData achievement in Main.Instance.Session.Achievements)
            {
                if (achievement.CanClaimReward() && !IsAchievementShown(achievement))
                {
                    _achievementsToShow.Enqueue(achievement);
                }
            }
        }

        private IEnumerator AnimationRoutined()
        {
            while (true)
            {
                // Polls once per second until all four conditions allow a popup.
                while (_achievementsToShow.Count == 0
                       || Main.Instance.GuiManager.HasActiveDialogs()
                       || Main.Instance.GuiManager.DialogsQueue.HasQueuedDialogs()
                       || !Main.Instance.ScreenManager.IsCurrentScreen<MainScreen>())
                {
                    yield return new WaitForSeconds(1.0f);
                }

                AchievementData achievement = _achievementsToShow.Dequeue();
                // Marked as shown when displayed, not when queued.
                SetAchievementShown(achievement);
                var levelInfo = achievement.GetRewardedLevelInfo();
                int currentLevel = levelInfo.Level;
                int maxLevel = achievement.GetMaxLevel();
                _crown.Init(currentLevel, maxLevel, true);
                _achievementDescriptionLabel.text = Localization.Get(achievement.Achievement.ShortDescription);

                // Rebind resets the animator and speed 0 holds the clip on its first frame; it is
                // released one frame after the panel becomes active.
                _animator.Rebind();
                _animator.Play("AchievementCompleteAnimation");
                _animator.speed = 0.0f;

                // The achievement button is hidden while the popup is up and restored once it
                // closes.
                SetAchievementButtonVisibility(0.0f);
                _panelRect.gameObject.SetActive(true);

                yield return new WaitForEndOfFrame();

                _animator.speed = 1.0f;
                
                // After four seconds the popup hides and the loop goes back to waiting for the
                // next queued achievement.
                yield return new WaitForSeconds(4.0f);

                _panelRect.gameObject.SetActive(false);
                SetAchievementButtonVisibility(1.0f);
            }
        }

        private void SetAchievementButtonVisibility(float value)
        {
            if (_achievementButtonCanvasGroup != null)
            {
                _achievementButtonCanvasGroup.alpha = value;
            }
        }

        public void OnClicked()
        {
            var mainScreen = Game.Instance.GetMainScreen();
            if (mainScreen != null)
            {
                mainScreen.TryRefreshMainButtons();
            }

            // Resets the animator to the paused first frame and hides the popup, as the coroutine
            // does at the end of a display.
            _animator.Rebind();
            _animator.Play("AchievementCompleteAnimation");
            _animator.speed = 0.0f;

            _panelRect.gameObject.SetActive(false);
            SetAchievementButtonVisibility(1.0f);

            var ourAchievementsContainer = AchievementsContainer.CreateForOurLocation();
            var dialog = Main.Instance.GuiManager.ShowDialog<AchievementDialog>();
            dialog.Init(ourAchievementsContainer);
        }
    }
}
