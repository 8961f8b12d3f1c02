/*
 * Shows a chest that is earned by watching ads: its icon, name, rarity gradient, guaranteed and
 * possible rewards, the reward for each watch, watch progress, and one action button whose content
 * follows the chest's state. Init reads the chest's reward pack and builds the view, then
 * subscribes to the chest's refresh and watch-reward events and to the game's time step. OnDestroy
 * removes the same three handlers. The cached state changes on refresh events, or on a time step
 * when a cooldown runs out, and ChangeState maps it to button content and desaturation.
 * OnButtonClick acts on the cached state.
 */
using System;
using System.Collections.Generic;
using Sh.Rewards;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.ProgressBars;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Chests
{
    public class AdsChestContentInfoDialog : BaseDialog, IPurchaseInfoDialog, IDialogWithBottomContent
    {
        [SerializeField] private Image _chestIcon;

        [SerializeField] private Text _chestName;

        [SerializeField] private VerticalLayoutGroup _definitelyLayout;

        [SerializeField] private VerticalLayoutGroup _definitelyRewardsLayout;

        [SerializeField] private VerticalLayoutGroup _probablyLayout;

        [SerializeField] private VerticalLayoutGroup _probablyRewardsLayout;

        [SerializeField] protected ScrollRect _scroll;

        [SerializeField] private Text _hintLabel;

        [SerializeField] private Text _intervalHintLabel;

        [SerializeField] private RectTransform _rewardHintLayout;

        [SerializeField] private PriceView _rewardPricePrefab;

        [SerializeField] private ValueProgressBar _progress;

        [SerializeField] private Button _buyButton;

        [SerializeField] private RectTransform _openButtonContent;

        [SerializeField] private RectTransform _watchButtonContent;

        [SerializeField] private RectTransform _cooldownButtonContent;

        [SerializeField] private Text _cooldownText;

        [SerializeField] private Image _chestGradient;

        private AdsChestGoodEntity _good;

        private AdsChestGoodEntity.AdsChestState _currentState;

        /// <summary>
        /// Price view for each watching-reward resource. InitHints builds these, and they serve as
        /// the start points of reward flights.
        /// </summary>
        private Dictionary<ResourceType, GameObject> _rewards;
        
        public void Init(AdsChestGoodEntity adsChest)
        {
            _good = adsChest;
            _good.OnRefresh += Refresh;
            _good.OnGetRewardForWatching += ShowFlyingRewards;
            _chestIcon.sprite = _good.Chest.GetIcon();
            _chestName.text = Localization.Get(_good.Chest.Name);
            _currentState = _good.State;
            Main.Instance.TimeUpdater.TimeStepPerformed += OnTimeStepTick;
            var chest = DataHelper.RewardPacks.GetRewardPack(_good.Chest.RewardPackId);
            RewardPack rewardPack = chest.RewardPack;
            var rewardsData = ChestContentInfoDialogLogic.ProcessPack(rewardPack);
            // Guaranteed rewards are built first, then possible ones. Each call hides its block
            // when its list is empty.
            InitRewards(rewardsData, false);
            InitRewards(rewardsData, true);
            InitHints();
            RefreshContent();

            // A value of 1 is the top of a ScrollRect, so the list opens scrolled to its start.
            _scroll.verticalNormalizedPosition = 1f;

            _buyButton.gameObject.SetActive(!adsChest.LockedForSale());
            SetGradientRarity(adsChest.Chest.Rarity);
        }

        private void ShowFlyingRewards()
        {
            // Relies on InitHints having made a view for every resource type that
            // GetWatchingReward returns.
            foreach (KeyValuePair<ResourceType, int> reward in _good.GetWatchingReward())
            {
                var go = _rewards[reward.Key];
                CollectedResourcesFlight.Start(go, reward.Key, reward.Value, gameObject);
            }
        }

        private void Refresh()
        {
            _currentState = _good.State;
            RefreshContent();
        }

        private void RefreshContent()
        {
            _progress.SetProgress(_good.MaxWatchCount, _good.WatchedCount);
            ChangeState();
            SetCooldownText();
        }

        /// <summary>
        /// При каждом тике обновляем состояние, если обновилось состояние кулдауна.
        /// </summary>
        private void OnTimeStepTick()
        {
            // Only the end of a cooldown is detected here; other state changes arrive through the
            // chest's refresh event. The state is re-read only once the cooldown reaches zero, and
            // ChangeState runs only if the state actually differs.
            if (_currentState == AdsChestGoodEntity.AdsChestState.UnderCooldown
                && _good.CooldownLeftTime <= 0)
            {
                var newState = _good.State;
                if (newState != _currentState)
                {
                    _currentState = newState;
                    ChangeState();
                }
            }

            SetCooldownText();
        }

        private void SetCooldownText()
        {
            // The label is written only under cooldown. In other states the cooldown content is
            // hidden, so stale text is never seen.
            if (_currentState == AdsChestGoodEntity.AdsChestState.UnderCooldown)
            {
                _cooldownText.text = DateUtils.FormatTimer(_good.CooldownLeftTime);
            }
        }

        private void ChangeState()
        {
            // NotAvailable shares the watch content with CanWatch. The difference shows as a
            // desaturated button, and a click answers with a message.
            _openButtonContent.gameObject.SetActive(
                _currentState == AdsChestGoodEntity.AdsChestState.CanClaimChest);
            _watchButtonContent.gameObject.SetActive(
                _currentState == AdsChestGoodEntity.AdsChestState.CanWatch
                || _currentState == AdsChestGoodEntity.AdsChestState.NotAvailable);
            _cooldownButtonContent.gameObject.SetActive(_currentState ==
                                                        AdsChestGoodEntity.AdsChestState.UnderCooldown);

            // Desaturation only changes the look. A click in these states still reaches
            // OnButtonClick, which answers with a message.
            var desaturated = _currentState == AdsChestGoodEntity.AdsChestState.NotAvailable
                              || _currentState == AdsChestGoodEntity.AdsChestState.UnderCooldown
                              || _good.WaitingForNotification;
            Desaturation.SetDesaturated(_buyButton.gameObject, desaturated);
        }

        private void InitHints()
        {
            _hintLabel.text = Localization.Get("LID.AdsChest.CountHint", _good.MaxWatchCount);
            // The cooldown is divided by 60 twice; for example, 7200 becomes 2.
            _intervalHintLabel.text = Localization.Get(
                "LID.AdsChest.IntervalHInt",
                _good.WatchCooldown / 60 / 60);

            _rewards = new Dictionary<ResourceType, GameObject>();
            foreach (KeyValuePair<ResourceType, int> reward in _good.GetWatchingReward())
            {
                var priceView = Instantiate(_rewardPricePrefab);
                priceView.Init(reward.Key, reward.Value, false, true);
                priceView.transform.SetParent(_rewardHintLayout, false);
                _rewards[reward.Key] = priceView.gameObject;
            }
        }

        private void InitRewards(RewardsInfoData rewards, bool optional)
        {
            // false selects the guaranteed rewards and true the possible ones.
            var elements = !optional ? rewards.definitelyRewards : rewards.probablyRewards;
            var rewardsLayout = !optional ? _definitelyRewardsLayout : _probablyRewardsLayout;
            var parentLayout = !optional ? _definitelyLayout : _probablyLayout;

            if (elements.Count <= 0)
            {
                parentLayout.gameObject.SetActive(false);
                return;
            }

            // The negated comparison sorts by descending weight, so the heaviest reward comes
            // first.
            elements.Sort((rev1, rev2) => -rev1.GetSortWeight().CompareTo(rev2.GetSortWeight()));
            foreach (BaseChestReward reward in elements)
            {
                var prefab = Main.Instance.SpriteStorages.ChestRewards.GetPrefab(reward.GetRewardType());

                if (prefab == null)
                {
                    continue;
                }

                var go = reward.CreateView(prefab, false);
                if (go != null)
                {
                    go.transform.SetParent(rewardsLayout.transform, false);
                }
            }
        }

        public void OnButtonClick()
        {
            // Checks run in order: the server-side video stop, then a watch still waiting for the
            // server's answer, then the cached state.
            if (!Main.Instance.Session.ServerStop.CanWatchVideo())
            {
                Main.Instance.GuiManager.ShowMessage(
                    Main.Instance.Session.ServerStop.GetStopWatchingVideoDescription());
                return;
            }

            if (_good.WaitingForNotification)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Shop.AdsChest.WaitingServerAnswer"));
                return;
            }

            switch (_currentState)
            {
                case AdsChestGoodEntity.AdsChestState.UnderCooldown:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Shop.AdsChest.CooldownNotification"));
                    break;
                case AdsChestGoodEntity.AdsChestState.CanWatch:
                    // Marks the chest as waiting before the ad starts, and calls ChangeState so
                    // the button is desaturated at once. A second click is then answered by the
                    // waiting message.
                    _good.StartWaitingForNotification(GameTime.ServerTime);
                    ChangeState();
                    Ad.AdPiligrimIronSourceVideoManager.Instance.Show(_good.GetPlacementId());

                    break;
                case AdsChestGoodEntity.AdsChestState.CanClaimChest:
                    // Opening the chest also closes the dialog.
                    _good.OpenChest();
                    Hide(false);
                    break;
                case AdsChestGoodEntity.AdsChestState.NotAvailable:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Shop.AdsChest.NotAvailable"));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnDestroy()
        {
            Main.Instance.TimeUpdater.TimeStepPerformed -= OnTimeStepTick;
            _good.OnRefresh -= Refresh;
            _good.OnGetRewardForWatching -= ShowFlyingRewards;
        }

        /// <summary>
        /// This dialog has no BuyShopGoodEntityButton, so the interface always gets null.
        /// </summary>
        BuyShopGoodEntityButton IPurchaseInfoDialog.GetPurchaseButton()
        {
            return null;
        }

        public void HideOnPurchase()
        {
            Hide(true);
        }

        /// <summary>
        /// Функция просмотра контента сундуков не реализована на текущий момент.
        /// </summary>
        public void SetCustomContent(Transform content)
        {
            Logger.Warning("AdsChestContentInfoDialog.SetCustomContent is not implemented");
        }

        /// <summary>
        /// A rarity not listed here leaves the gradient colour unchanged.
        /// </summary>
        private void SetGradientRarity(Rarity rarity)
        {
            switch (rarity)
            {
                case Rarity.COMMON:
                    _chestGradient.color = Palette.ChestGradientRarity.Common;
                    break;
                case Rarity.UNCOMMON:
                    _chestGradient.color = Palette.ChestGradientRarity.Uncommon;
                    break;
                case Rarity.RARE:
                    _chestGradient.color = Palette.ChestGradientRarity.Rare;
                    break;
                case Rarity.EPIC:
                    _chestGradient.color = Palette.ChestGradientRarity.Epic;
                    break;
                case Rarity.LEGENDARY:
                    _chestGradient.color = Palette.ChestGradientRarity.Legendary;
                    break;
                case Rarity.ANCIENT:
                    _chestGradient.color = Palette.ChestGradientRarity.Ancient;
                    break;
            }
        }
    }
}
