/*
 * Shows the clan's resource progress for the current period: a row of reward chests, a progress
 * bar across them, an arrow over the earned chest, remaining time, and the previous period's
 * reward. All data comes from the clan resource manager through the static Manager property. Awake
 * subscribes to its value, period and payout events plus the time step, and OnDestroy removes the
 * same handlers. Init runs the first FullRefresh; afterwards each event refreshes only its own
 * block, and every timer tick updates the countdown and calls the manager's auto update.
 */
using System.Collections.ObjectModel;
using Sh.Clans;
using Sh.Clans.ClanResource;
using Sh.UI;
using Sh.UnityUI.Dialogs.ClanWars.ClanRewards;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ResourcePanel
{
    public class ClanResourcePanel : MonoBehaviour
    {
        [SerializeField] private ClanResourceRewardSlot _rewardSlotPrefab;
        [SerializeField] private Transform _chestsParentTransform;
        [SerializeField] private RectTransform _progressBar;
        [SerializeField] private RectTransform _progressBarArrow;
        [SerializeField] private RectTransform _progressBarArrowContainer;
        [SerializeField] private FullResourcePanel _fullResourcePanel;
        [SerializeField] private NotFullResourcePanel _notFullResourcePanel;
        [SerializeField] private RewardPanel _rewardPanel;
        [SerializeField] private GameObject _playerCanPretendOnRewardMark;
        [SerializeField] private GameObject _tooltipButton;
        [SerializeField] private GameObject _chestButtonGlowEffect;
        [SerializeField] private ScrollRect _scroll;

        protected void Awake()
        {
            Main.Instance.TimeUpdater.TimeStepPerformed += OnTimer;
            Manager.ResourceValueChanged += OnResourceValueChanged;
            Manager.PeriodChanged += FullRefresh;
            Manager.PreviousPeriodRewardGivedOut += OnRewardsGiveout;
        }

        private void OnRewardsGiveout()
        {
            RefreshRewards();
        }

        private void OnResourceValueChanged()
        {
            RefreshProgressBarBlock();
        }

        protected void OnDestroy()
        {
            Main.Instance.TimeUpdater.TimeStepPerformed -= OnTimer;
            Manager.ResourceValueChanged -= OnResourceValueChanged;
            Manager.PeriodChanged -= FullRefresh;
            Manager.PreviousPeriodRewardGivedOut -= OnRewardsGiveout;
        }

        private void OnTimer()
        {
            RefreshTimeLabels();
            Manager.AutoUpdateIfNeeded();
        }

        /// <summary>
        /// Rebuilds everything that depends on the period: the next-period eligibility mark, the
        /// previous reward panel and the progress block.
        /// </summary>
        private void FullRefresh()
        {
            _playerCanPretendOnRewardMark.SetActive(Manager.PlayerCanPretendForRewardInNextPeriod());
            RefreshRewards();
            RefreshProgressBarBlock();
        }

        private void RefreshRewards()
        {
            // The reward panel appears only when a previous reward exists; its caption says
            // whether that reward is still undistributed or already distributed.
            if (Manager.HasPreviousPeriodReward() && Manager.GetPreviousPeriodReward() != null)
            {
                string text = Manager.HasUndistributedRewardsForPreviousPeriod()
                    ? Localization.Get("LID.ClanWar.Resource.RewardCaption") : Localization.Get("LID.ClanWar.Resource.RewardsDistributed");
                _rewardPanel.SetRewardLabel(text);
                _rewardPanel.Enable(Manager.GetPreviousPeriodReward().GetSprite());
            }
            else
            {
                _rewardPanel.Disable();
            }
        }

        private void RefreshProgressBarBlock()
        {
            int currentResourceValue = Manager.GetCurrentResourceValue();
            int maxResourceValue = Manager.GetMaxResourceValue();
            // Exactly one of the two panels is visible, switched at current >= max.
            _fullResourcePanel.SetVisible(currentResourceValue >= maxResourceValue);
            _notFullResourcePanel.SetVisible(currentResourceValue < maxResourceValue);

            // A negative index means no chest has been earned in this period yet, as the checks
            // below rely on.
            int earnedRewardIndex = Manager.GetEarnedInCurrentPeriodRewardIndex();

            if (currentResourceValue < maxResourceValue)
            {
                int nextRewardValue = Manager.GetNextRewardResourceValue();
                _notFullResourcePanel.SetLeftResources(nextRewardValue - currentResourceValue, earnedRewardIndex >= 0);
                // Before the first chest, a small positive amount is drawn as at least 30% of the
                // way to the first chest, so 10 of 100 is drawn as 30. Only the drawn value
                // changes; the remaining count above already used the real value.
                if (earnedRewardIndex < 0 && currentResourceValue > 0 && currentResourceValue < nextRewardValue * _minVisibleResourceThreshold)
                {
                    currentResourceValue = (int) (nextRewardValue * _minVisibleResourceThreshold);
                }
            }

            RefreshTimeLabels();

            ReadOnlyCollection<ClanResourceRewardChest> rewards = Manager.GetAllSortedRewards();

            // Read before EnsureChildrenCount changes the child count, so the scroll is
            // repositioned only when the number of chests changed.
            bool chestCountWasChange = _chestsParentTransform.childCount != rewards.Count;
            
            _chestsParentTransform.EnsureChildrenCount(_rewardSlotPrefab, rewards.Count);
            float slotWidth = 0f;
            for (int i = 0; i < rewards.Count; i++)
            {
                ClanResourceRewardSlot slot = _chestsParentTransform.GetChild(i).GetComponent<ClanResourceRewardSlot>();
                slot.Init(rewards[i], DataHelperClans.GetChestRewardStateFromIndexes(i, earnedRewardIndex));
                // All slots come from one prefab, so the width read from the last slot is used for
                // every pitch.
                slotWidth = slot.GetComponent<LayoutElement>().preferredWidth;
            }
            float spacing = _chestsParentTransform.GetComponent<HorizontalLayoutGroup>().spacing;
            // This is a full slot pitch, width plus spacing, which is the distance between the
            // centres of neighbouring chests.
            float halfSlotWidth = slotWidth + spacing;
            float progressBarSizeDelta;
            if (Manager.EarnedMaxRewardInThisPeriod())
            {
                progressBarSizeDelta = 1;
            }
            else
            {
                // The bar length at which the first chest is reached, taken from the difference of
                // the left offsets of the arrow container and the bar's parent.
                float minProgressBarMaxX = _progressBarArrowContainer.offsetMin.x
                                           - _progressBar.parent.GetComponent<RectTransform>().offsetMin.x;
                float maxProgressBarMaxX;
                if (earnedRewardIndex < 0)
                {
                    // Before any chest the bar grows linearly over that lead-in, so 40 of 100
                    // resources fills 40% of it.
                    maxProgressBarMaxX = minProgressBarMaxX * currentResourceValue / Manager.GetNextRewardResourceValue();
                }
                else
                {
                    int earnedRequiredResources = rewards[earnedRewardIndex].GetRequiredClanResources();
                    int nextRequiredResources = rewards[earnedRewardIndex + 1].GetRequiredClanResources();
                    // Progress between the earned chest and the next one, capped at 1 and guarded
                    // against a zero gap. Example: earned at 100, next at 300, current 200 gives
                    // 0.5, so the bar ends at lead-in + index × pitch + half a pitch.
                    float localProgress = (float) (currentResourceValue - earnedRequiredResources) / Mathf.Max(1, nextRequiredResources - earnedRequiredResources);
                    maxProgressBarMaxX =
                        minProgressBarMaxX + earnedRewardIndex * halfSlotWidth + Mathf.Min(1, localProgress) * halfSlotWidth;
                }
                // Total length is the lead-in at both ends plus one pitch per gap between chests.
                // With 4 chests, a lead-in of 50 and a pitch of 120, that gives 460, and the
                // anchor fraction is the drawn length divided by it.
                float minProgressBarFullX = minProgressBarMaxX * 2 + (rewards.Count - 1) * halfSlotWidth;
                progressBarSizeDelta = maxProgressBarMaxX / minProgressBarFullX;
            }
            _progressBar.anchorMax = new Vector2(progressBarSizeDelta, 1);
            // A zero offset puts the bar's right edge exactly at anchorMax.
            _progressBar.offsetMax = Vector2.zero;

            if (earnedRewardIndex < 0)
            {
                _progressBarArrow.gameObject.SetActive(false);
            }
            else
            {
                int chestCount = Manager.GetAllSortedRewards().Count;
                // Spreads the arrow evenly by chest index: with 5 chests, index 2 gives 0.5, and a
                // single chest centres it.
                float pivotX = chestCount <= 1 ? 0.5f : (float) (earnedRewardIndex) / (chestCount - 1);
                _progressBarArrow.anchorMax = _progressBarArrow.anchorMin = new Vector2(pivotX, 1);
                _progressBarArrow.gameObject.SetActive(true);
            }

            if (chestCountWasChange)
            {
                RectTransform rewardContainerTransform = _scroll.GetComponent<RectTransform>();
                _scroll.content.ForceRebuild();
                HorizontalLayoutGroup horizontalLayout = _scroll.content.GetComponent<HorizontalLayoutGroup>();
                // Centres the earned chest by shifting the content left one pitch per index,
                // measured from the middle of the row. For 5 chests, a pitch of 100 and index 3:
                // -300 + 250 - 50 = -100. The result is then clamped to half the overflow, or set
                // to 0 when the content fits.
                float contentPositionX = -earnedRewardIndex * halfSlotWidth + halfSlotWidth * rewards.Count / 2 - halfSlotWidth / 2;
                float contentWidth = halfSlotWidth * rewards.Count - spacing + horizontalLayout.padding.left + horizontalLayout.padding.right;
                float maxX = (contentWidth - rewardContainerTransform.rect.width) / 2;
                if (maxX > 0)
                {
                    contentPositionX = Mathf.Clamp(contentPositionX, -maxX, maxX);
                }
                else
                {
                    contentPositionX = 0;
                }
                _scroll.content.anchoredPosition = new Vector2(contentPositionX, 0);
            }
        }

        private void RefreshTimeLabels()
        {
            // Remaining seconds of the period, never negative; at 0 the panels show the wait text
            // instead of a countdown.
            int leftTime = Mathf.Max(0, Manager.GetCurrentPeriodFinishTime() - GameTime.ServerTime);
            _fullResourcePanel.SetLeftTime(leftTime);
            _notFullResourcePanel.SetLeftTime(leftTime);
        }

        public void OnChestInfoClick()
        {
            // The tooltip compares the player's own resources earned in this period with the
            // amount needed.
            Main.Instance.GuiManager.ShowTooltip<ClanResourcePanelTooltip>(GetComponentInParent<GuiBase>(),
                    _tooltipButton.transform.position)
                .Init(Manager.GetPlayerResourcesEarnedInThisPeriod(), Manager.GetNeededPlayerResourcesInThisPeriod());
        }

        public void OnOpenRewardClick()
        {
            Main.Instance.GuiManager.ShowDialog<ClanRewardsDialog>().Init();
        }

        private static IClanResourceManager Manager
        {
            // Looked up on every access rather than cached.
            get { return Main.Instance.Session.ClanManager.GetClanResourceManager(); }
        }

        public void Init(bool highlightChestButton)
        {
            FullRefresh();
            _chestButtonGlowEffect.SetActive(highlightChestButton);
        }

        /// <summary>
        /// Fraction of the first chest's requirement used as the minimum drawn size for a small
        /// amount collected before the first chest.
        /// </summary>
        private static float _minVisibleResourceThreshold = 0.3f;

        /// <summary>
        /// Inspector-configured view group, one root object with its labels; the same pattern is
        /// used by the two structs below.
        /// </summary>
        [System.Serializable]
        private struct FullResourcePanel
        {
            [SerializeField] private GameObject _object;
            [SerializeField] private Text _leftTimeText;

            public void SetVisible(bool value)
            {
                _object.SetActive(value);
            }

            public void SetLeftTime(int value)
            {
                _leftTimeText.text = Localization.Get("LID.ClanWar.Resource.FullRewardLeftTime$1",
                    value <= 0 ? Localization.Get("LID.ClanWar.Resource.Wait") : DateUtils.FormatSeconds(value, 2));
            }
        }

        [System.Serializable]
        private struct NotFullResourcePanel
        {
            [SerializeField] private GameObject _object;
            [SerializeField] private Text _descriptionText;
            [SerializeField] private Text _leftTimeText;
            [SerializeField] private Text _leftPointsText;

            public void SetVisible(bool value)
            {
                _object.SetActive(value);
            }

            public void SetLeftTime(int value)
            {
                _leftTimeText.text = Localization.Get("LID.ClanWar.Resource.LeftTime$1",
                    value <= 0 ? Localization.Get("LID.ClanWar.Resource.Wait") : DateUtils.FormatSeconds(value, 2));
            }

            /// <summary>
            /// The description changes once a chest has been earned in this period.
            /// </summary>
            public void SetLeftResources(int value, bool earnedFirstReward)
            {
                _leftPointsText.text = StringUtils.FormatInt(value);
                _descriptionText.text = Localization.Get(earnedFirstReward
                    ? "LID.ClanWar.Resource.Collect" : "LID.ClanWar.Resource.CollectNoReward");
            }
        }

        [System.Serializable]
        private struct RewardPanel
        {
            [SerializeField] private GameObject _object;
            [SerializeField] private Image _chestIcon;
            [SerializeField] private Text _rewardLabel;

            /// <summary>
            /// The icon keeps its aspect ratio and native size before the panel is shown.
            /// </summary>
            public void Enable(Sprite chestSprite)
            {
                _chestIcon.sprite = chestSprite;
                _chestIcon.preserveAspect = true;
                _chestIcon.SetNativeSize();
                _object.SetActive(true);
            }

            public void SetRewardLabel(string text)
            {
                _rewardLabel.text = text;
            }

            public void Disable()
            {
                _object.SetActive(false);
            }
        }
    }
}
