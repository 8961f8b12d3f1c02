/*
 * A carousel item for one achievement. It shows the descriptions, reward views, one crown per
 * level, a progress bar and the collect and go-to buttons. Init rebuilds the crowns only when the
 * achievement Id changes, but refreshes texts, rewards and buttons on each call. Clicking a crown
 * opens a tooltip for that level; AnimateLastCrown plays the first crown not yet completed. Clear
 * drops the data and destroys all generated children so the panel can be reused.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Audio;
using Sh.ServerInteraction;
using Sh.Settings;
using static Sh.Settings.Achievement.Types;
using Sh.UI;
using Sh.UnityUI.ProgressBars;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Achievements
{
    public class AchievementPanel : CarouselItem<AchievementData>
    {
        /// <summary>
        /// Scale for the lone crown of a single-level achievement.
        /// </summary>
        private static readonly Vector3 OneCrownScale = new Vector3(1.2f, 1.2f, 1.0f);

        [SerializeField] private Text _shortDescription;
        [SerializeField] private Text _longDescription;

        [SerializeField] private GameObject _achievementProgressPanel;
        [SerializeField] private GameObject _achievementCompletePanel;

        [SerializeField] private HorizontalLayoutGroup _topCrownLayout;
        [SerializeField] private HorizontalLayoutGroup _centerCrownLayout;
        [SerializeField] private HorizontalLayoutGroup _bottomCrownLayout;
        [SerializeField] private AchievementCrown _crownPrefab;

        [SerializeField] private Text _rewardTitle;
        [SerializeField] private HorizontalLayoutGroup _rewardLayout;
        [SerializeField] private PriceView _rewardPrefab;

        [SerializeField] private ValueProgressBar _progress;

        [SerializeField] private Button _buttonCollectReward;
        [SerializeField] private Button _buttonGoTo;

        /// <summary>
        /// Crowns in level order, index 0 being level 1; AnimateLastCrown searches them in this
        /// order.
        /// </summary>
        private readonly List<AchievementCrown> _crowns = new List<AchievementCrown>();

        public override AchievementData Data { get; protected set; }
        public RectTransform Rect { get; private set; }

        protected void Awake()
        {
            Rect = GetComponent<RectTransform>();
        }

        public override void Init(AchievementData achievement)
        {
            // Same Id means the crowns are kept, along with any completed state set by
            // PlayAnimation.
            bool changed = Data == null || Data.Id != achievement.Id;
            Data = achievement;

            if (changed)
            {
                RefreshCrowns();
            }

            Refresh();
        }

        private void Refresh()
        {
            var levelInfo = Data.GetRewardedLevelInfo();
            _shortDescription.text = Localization.Get(Data.Achievement.ShortDescription);
            _longDescription.text = Localization.Get(levelInfo.Description);

            // Old reward views are destroyed first so they do not pile up on each refresh.
            UIUtils.DestroyChildren(_rewardLayout.transform);

            foreach (Reward reward in levelInfo.RewardsList)
            {
                if (reward.Type != Reward.Types.Type.RESOURCES_REWARD)
                {
                    Logger.ErrorFormat("reward {0} is not resource!", reward.Type);
                    continue;
                }

                ResourcesReward resourcesReward = reward.GetExtension(ResourcesReward.Ext);

                // Unlike the crown tooltip, every resource type gets its own view here.
                foreach (Sh.Settings.Resources.Types.ResourceValue rv in resourcesReward.Resources.ValuesList)
                {
                    PriceView priceView = Instantiate(_rewardPrefab);
                    priceView.Init(rv.Type, rv.Value, false, true, true);
                    priceView.transform.SetParent(_rewardLayout.transform, false);
                }
            }

            // Rewards are shown only for our achievements.
            _rewardTitle.gameObject.SetActive(Data.IsOurAchievement);
            _rewardLayout.gameObject.SetActive(Data.IsOurAchievement);

            // The complete panel needs both a finished achievement and one of ours; any other
            // achievement shows the progress panel.
            bool achievementCompleted = Data.IsAchievementComplete() && Data.IsOurAchievement;
            _achievementCompletePanel.SetActive(achievementCompleted);
            _achievementProgressPanel.SetActive(!achievementCompleted);
            if (!achievementCompleted)
            {
                bool collectButtonActive = Data.CanClaimReward();
                _buttonCollectReward.gameObject.SetActive(collectButtonActive);
                // The go-to button needs the "joinCommunity" tag and no claimable reward, and it
                // is hidden for achievements that are not ours.
                _buttonGoTo.gameObject.SetActive(Data.Achievement.TagsList.Contains("joinCommunity") && !collectButtonActive);

                if (!Data.IsOurAchievement)
                {
                    _buttonGoTo.gameObject.SetActive(false);
                }

                // The collect button takes the progress bar's place when a reward can be claimed.
                _progress.gameObject.SetActive(!collectButtonActive);
                if (!collectButtonActive)
                {
                    int currentProgress = Data.Progress;
                    // LevelsList is zero-based and Entry.Level one-based; e.g. at Entry.Level 2
                    // the limit comes from LevelsList[1].
                    int maxProgress = Data.Achievement.LevelsList[Data.Entry.Level - 1].Limit;
                    _progress.SetProgress(maxProgress, currentProgress);
                }
            }
            else
            {
                _buttonGoTo.gameObject.SetActive(false);
            }
        }

        private void RefreshCrowns()
        {
            // For our achievements a crown is done when its level's reward is claimed. For others,
            // every level below the entry level is done, and the entry level too when its progress
            // is positive and equals its limit; e.g. Entry.Level 3 with progress 10 of 10 gives
            // levels 1 to 3, while 4 of 10 gives levels 1 and 2.
            System.Func<int, bool> getCrownStatus = level =>
            {
                if (!Data.IsOurAchievement)
                {
                    bool isLevelCompleted = level == Data.Entry.Level && Data.Entry.Progress > 0
                                            && Data.Achievement.LevelsList[Data.Entry.Level - 1].Limit == Data.Entry.Progress;
                    return level <= (Data.Entry.Level - 1) || isLevelCompleted;
                }

                return Data.IsRewardClaimed(level);
            };

            // The list and all three rows are emptied before rebuilding, so old crowns and their
            // click handlers go.
            _crowns.Clear();

            UIUtils.DestroyChildren(_topCrownLayout.transform);
            UIUtils.DestroyChildren(_centerCrownLayout.transform);
            UIUtils.DestroyChildren(_bottomCrownLayout.transform);

            var maxLevel = Data.GetMaxLevel();

            // One level gives a single enlarged crown in the centre row; two or three levels share
            // the centre row; more levels put the first three in the top row and the rest below,
            // e.g. five levels as three on top and two under.
            if (maxLevel == 1)
            {
                var status = getCrownStatus(maxLevel);
                var crown = Instantiate(_crownPrefab);
                crown.Init(maxLevel, maxLevel, status);
                crown.transform.localScale = OneCrownScale;
                crown.transform.SetParent(_centerCrownLayout.transform, false);
                crown.ClickEvent += CrownOnClickEvent;

                _crowns.Add(crown);
            }
            else if (maxLevel <= 3)
            {
                for (int i = 0; i < maxLevel; ++i)
                {
                    int crownLevel = i + 1;

                    bool status = getCrownStatus(crownLevel);
                    var crown = Instantiate(_crownPrefab);
                    crown.Init(crownLevel, maxLevel, status);
                    crown.transform.SetParent(_centerCrownLayout.transform, false);
                    crown.ClickEvent += CrownOnClickEvent;

                    _crowns.Add(crown);
                }
            }
            else
            {
                for (int i = 0; i < maxLevel; ++i)
                {
                    int crownLevel = i + 1;

                    bool status = getCrownStatus(crownLevel);
                    var crown = Instantiate(_crownPrefab);
                    crown.Init(crownLevel, maxLevel, status);
                    crown.transform.SetParent(i >= 3 ? _bottomCrownLayout.transform : _topCrownLayout.transform, false);
                    crown.ClickEvent += CrownOnClickEvent;

                    _crowns.Add(crown);
                }
            }
        }

        private void CrownOnClickEvent(AchievementCrown crown, int level)
        {
            // Crown levels start at 1, so level 2 becomes argument 1 here.
            var info = Data.GetLevelInfo(level - 1);
            var tooltip = Main.Instance.GuiManager.ShowTooltip<AchievementCrownTooltip>(transform.GetComponentInParent<GuiBase>(), crown.transform.position);
            tooltip.Init(info);

            var carouselPosition = transform.GetComponentInParent<AchievementCarousel>().transform.position;
            // A crown above the carousel's position gets a flipped tooltip.
            if (carouselPosition.y < crown.transform.position.y)
            {
                tooltip.Flip();
            }
        }

        private AchievementCrown GetFirstNotCompletedCrown()
        {
            // Returns null when every crown is completed, in which case AnimateLastCrown does
            // nothing.
            return _crowns.FirstOrDefault(element => !element.IsCompleted());
        }

        public void AnimateLastCrown()
        {
            AchievementCrown targetCrown = GetFirstNotCompletedCrown();
            if (targetCrown != null)
            {
                targetCrown.PlayAnimation();
            }
        }

        public void OnGoToClick()
        {
            // Sets this achievement's progress to 1 before opening the community page.
            AchievementCommand.SetAchievementProgress(Data.Id, 1);
            FacebookManager.OpenCommunity();
        }

        public void OnCollectRewardClick()
        {
            Main.Instance.Audio.PlaySound(SoundIds.UI_Get_AchivReward, 1.0f);
            Main.Instance.Session.Achievements.TryCollectActiveAchievementReward(Data);
        }

        public override void Clear()
        {
            Data = null;
            _crowns.Clear();

            UIUtils.DestroyChildren(_topCrownLayout.transform);
            UIUtils.DestroyChildren(_centerCrownLayout.transform);
            UIUtils.DestroyChildren(_bottomCrownLayout.transform);

            UIUtils.DestroyChildren(_rewardLayout.transform);
        }
    }
}
