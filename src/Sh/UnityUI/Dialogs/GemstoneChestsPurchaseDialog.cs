/*
 * Shows a purchase dialog for a group of gemstone chests, with one toggle button per chest, a
 * diamond balance bar, and the reward slots of whichever chest is selected. Init keeps the group,
 * sets up the diamond bar and spawns the buttons. Each button calls back into SelectChest, which
 * tints the glow, shows the chest's name and icon, and rebuilds the reward grids through
 * PrepareContent. Reward slots come from a pool and are tracked in _currentSlots, so each rebuild
 * first returns the previous slots. The subscription to diamond changes made in InitDiamonds is
 * removed in OnDestroy.
 */
using Sh.ClientCore.Scripts.UnityUI.Dialogs.Chests;
using Sh.Rewards;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using Sh.Utils;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.Dialogs
{
    public class GemstoneChestsPurchaseDialog : BaseDialog, IPurchaseInfoDialog, IDialogWithBottomContent
    {
        [SerializeField]
        [Header("Title")]
        private RectTransform _titleLabelHolderTop;

        [SerializeField]
        private RectTransform _titleLabelHolderBottom;

        [SerializeField]
        private Text _titleLabel;

        [Header("Chest content")]
        [SerializeField]
        private Image _currentChestGlowImage;

        [SerializeField]
        private Text _currentChestNameLabel;

        [SerializeField]
        private Image _currentChestImage;

        [Header("Chests selection")]
        [SerializeField]
        private ToggleGroup _chestButtonsHolder;

        [SerializeField]
        private GemstoneChestsButton _chestButtonPrefab;

        [Header("Scroll content")]
        [SerializeField]
        private ScrollRect _scroll;

        [SerializeField]
        private GameObject _topDelimeter;

        [SerializeField]
        private GameObject _bottomDelimeter;

        [SerializeField]
        private RectTransform _content;

        [SerializeField]
        private Text _probablyRewardsLabel;

        [SerializeField]
        private GridLayoutGroup _probablyRewardsGrid;

        [SerializeField]
        private GridLayoutGroup _definitelyRewardsGrid;

        [Header("Resources")]
        [SerializeField]
        private RectTransform _resourcesContainer;

        [SerializeField]
        private GameObject _chancesButton;

        /// <summary>
        /// Chest group passed to Init; it supplies the buttons, the title and the chest wrappers.
        /// </summary>
        private GemstoneChestsGoodGroupEntity _shopGood;

        /// <summary>
        /// Chest picked by the last SelectChest call; PrepareContent and OnChancesClick read it, so
        /// they expect a chest to have been selected.
        /// </summary>
        private GemstoneChestWrapper _currentChestWrapper;

        /// <summary>
        /// Per-dialog copy of the desaturation material, so the tint set in SelectChest affects
        /// only this dialog's glow image.
        /// </summary>
        private Material _desaturation;

        private ResourceProgressBar _progressBar;

        private const ResourceType PurchaseResourceType = ResourceType.DIAMOND;

        /// <summary>
        /// Pool keyed by reward type; SlotWorker tells it how to build, reuse and release slots.
        /// </summary>
        private RewardSlotsPoolBase<Sh.Settings.Reward.Types.Type, BaseChestReward> _slotsPool;

        /// <summary>
        /// Slots currently shown in either grid, released back to the pool on the next rebuild.
        /// </summary>
        private readonly List<BaseRewardSlot> _currentSlots = new List<BaseRewardSlot>();

        protected void Awake()
        {
            // Both the pool and the material copy are created here, before Init or any chest
            // selection can use them.
            _slotsPool = new RewardSlotsPoolBase<Sh.Settings.Reward.Types.Type, BaseChestReward>(new SlotWorker());
            _desaturation = GameObject.Instantiate(Main.Instance.MaterialsCollection.DesaturateMaterial);
            _currentChestGlowImage.material = _desaturation;
        }

        protected void Update()
        {
            // With scrolling off, PrepareContent has already hidden both delimiters, so they are
            // left alone here.
            if (_scroll.enabled)
            {
                // The value 1 is the top of the content and 0 is the bottom. At 0.95 only the
                // bottom delimiter shows, and at 0.5 both show.
                var position = _scroll.verticalNormalizedPosition;
                _topDelimeter.SetActive(position < 0.9f);
                _bottomDelimeter.SetActive(position > 0.1f);
            }
        }

        protected void OnDestroy()
        {
            if (Game.Instance != null)
            {
                // Undoes the subscription added in InitDiamonds. Game.Instance may already be gone
                // when the dialog is destroyed.
                Game.Instance.Location.OurResources.OnResourceChanged -= OnResourceChangedHandler;
            }
        }

        public void Init(GemstoneChestsGoodGroupEntity shopGood)
        {
            _shopGood = shopGood;
            // The diamond bar is set up before the goods are checked, so a dialog that hides
            // itself below has still subscribed, and OnDestroy unsubscribes it.
            InitDiamonds();

            _titleLabel.text = Localization.Get(_shopGood.GetTitleLid());
            _probablyRewardsLabel.text = Localization.Get("LID.StoneChest.Probably.Rewards");

			// Every good must be a ChestGoodEntity with a chest wrapper. The first one that is not
			// hides the dialog and stops any further button creation.
			foreach (var good in _shopGood.GetShopGoods())
            {                
                var chestGood = good as ChestGoodEntity;

                if (chestGood == null)
                {
                    Log.Logger.Error("Wrong shop good in GemstoneChestsGoodGroupEntity: " + good.GetShopGoodType());
                    Hide(true);
                    return;
                }

                var chestWrapper = _shopGood.GetChestWrapper(chestGood);
                if (chestWrapper == null)
                {
                    Log.Logger.Error("ChestWrapper is null in GemstoneChestsGoodGroupEntity!");
                    Hide(true);
                    return;
                }

                var button = GameObject.Instantiate(_chestButtonPrefab, _chestButtonsHolder.transform, false);
                // Selecting a button calls SelectChest with its wrapper. The last argument hides
                // the whole dialog when the button raises that callback.
                button.Init(chestWrapper, _chestButtonsHolder, SelectChest, _ => Hide(true));
            }

            // The count is checked only after the buttons exist, so a group of the wrong size
            // still shows its buttons and then hides.
            if (_shopGood.GetShopGoods().Count != 3)
            {
                Log.Logger.Error("Wrong shop good count in GemstoneChestsGoodGroupEntity!");
                Hide(true);
            }
        }

        private void InitDiamonds()
        {
            var game = Game.Instance;
            var resources = game.Location.OurResources;

            var barPrefab = game.GetMainScreen().GetProgressBar(ResourceType.DIAMOND);
            _progressBar = GameObject.Instantiate(barPrefab, _resourcesContainer, false);
            // The bar starts at the current diamond values; later changes are animated by
            // OnResourceChangedHandler.
            _progressBar.SetProgress(resources.Max[ResourceType.DIAMOND], resources.Current[ResourceType.DIAMOND]);
            var rt = _progressBar.GetComponent<RectTransform>();
            var anchor = new Vector2(0, 0.5f);
            // Pins the bar's anchors and pivot to the left-middle of the container at zero offset,
            // so it sits at the container's left edge.
            rt.anchorMax = rt.anchorMin = rt.pivot = anchor;
            rt.anchoredPosition = Vector3.zero;

            resources.OnResourceChanged += OnResourceChangedHandler;
        }

        private void SelectChest(GemstoneChestWrapper chestWrapper)
        {
            _currentChestWrapper = chestWrapper;

            _desaturation.color = chestWrapper.Color;

            var chest = chestWrapper.ChestGood.GetChest();
            _currentChestNameLabel.text = Localization.Get(chest.Name);
            _currentChestImage.sprite = chest.GetIcon();

            PrepareContent();
        }

        /// <summary>
        /// Rarity used for ordering. A resource reward uses its resource's rarity, or 0 when none
        /// is defined. A gemstone uses its own rarity. Any other reward type gets -1 and sorts
        /// after both.
        /// </summary>
        private static int GetRewardRarity(BaseChestReward reward)
        {
            switch (reward.GetRewardType())
            {
                case Reward.Types.Type.RESOURCES_REWARD:
                    var resReward = (ResourcesChestReward)reward;
                    var rarity = DataHelper.GetResourceRarity(resReward.GetResourceType());
                    return (int) rarity.GetValueOrDefault();
                case Reward.Types.Type.GEMSTONE_REWARD:
                    var gemReward = (GemstoneChestReward) reward;
                    return (int) gemReward.GetRarity();
            }
            return -1;
        }

        /// <summary>
        /// Tie-breaker within equal rarity: gemstones get the highest weight, resources use their
        /// enum value, and other types get the lowest weight.
        /// </summary>
        private static int GetRewardWeight(BaseChestReward reward)
        {
            switch (reward.GetRewardType())
            {
                case Reward.Types.Type.GEMSTONE_REWARD:
                    return int.MaxValue;
                case Reward.Types.Type.RESOURCES_REWARD:
                    var resReward = (ResourcesChestReward)reward;
                    return (int) resReward.GetResourceType();
            }
            return int.MinValue;
        }

        /// <summary>
        /// Sorts by descending rarity, then descending weight. For example, rarity 2 against rarity
        /// 3 returns 1, so the rarity-3 reward comes first. At equal rarity, a gemstone (weight
        /// int.MaxValue) comes before any resource.
        /// </summary>
        private static int RewardsComparator(BaseChestReward lhs, BaseChestReward rhs)
        {
            var lrarity = GetRewardRarity(lhs);
            var rrarity = GetRewardRarity(rhs);
            if (lrarity < rrarity)
                return 1;
            if (lrarity > rrarity)
                return -1;
            var lweight = GetRewardWeight(lhs);
            var rweight = GetRewardWeight(rhs);
            if (rweight > lweight)
                return 1;
            if (rweight < lweight)
                return -1;
            return 0;
        }

        private void PrepareContent()
        {
            // Returns the previous chest's slots to the pool before the new chest's slots are
            // taken.
            for (var i = 0; i < _currentSlots.Count; i++)
            {
                _slotsPool.DetachFromParentAndRelease(_currentSlots[i]);
            }
            _currentSlots.Clear();

            var chest = _currentChestWrapper.ChestGood.GetChest();
            var rewardPack = DataHelper.RewardPacks.GetRewardPack(chest.RewardPackId);
            var pack = rewardPack.RewardPack;

            var chestContent = ChestContentInfoDialogLogic.ProcessPack(pack);
            chestContent.definitelyRewards.Sort(RewardsComparator);

            foreach(var reward in chestContent.probablyRewards)
            {
                // Lower bound set to 0 so that possible rewards are shown as 0 up to their
                // maximum, not from their original minimum.
                reward.range = new Range(0, reward.range.To);
            }

            chestContent.probablyRewards.Sort(RewardsComparator);

            SlotVisualOptions gemstoneChestSlotOptions = SlotVisualOptions.GemstoneChests;

            // Despite its name, this total also counts the probable slots after the next line.
            // Only slots actually created are counted.
            var definitelyRewards = AddRewardsTo(chestContent.definitelyRewards, gemstoneChestSlotOptions, _definitelyRewardsGrid);
            definitelyRewards += AddRewardsTo(chestContent.probablyRewards, gemstoneChestSlotOptions, _probablyRewardsGrid);

            _probablyRewardsLabel.gameObject.SetActive(chestContent.probablyRewards.Count > 0);
            _probablyRewardsGrid.gameObject.SetActive(chestContent.probablyRewards.Count > 0);

            // Scrolling is turned on for more than 10 slots in total or any probable reward, and
            // the content is anchored at its top. Otherwise the content is centred and the
            // delimiters are hidden, because Update does not touch them while scrolling is off.
            if (definitelyRewards > 10 || chestContent.probablyRewards.Count > 0)
            {
                _scroll.enabled = true;
                var rt = _content;
                var anchor = new Vector2(0.5f, 1);
                rt.anchorMax = rt.anchorMin = rt.pivot = anchor;
            }
            else
            {
                _scroll.enabled = false;
                var rt = _content;
                var anchor = new Vector2(0.5f, 0.5f);
                rt.anchorMax = rt.anchorMin = rt.pivot = anchor;
                _topDelimeter.SetActive(false);
                _bottomDelimeter.SetActive(false);
            }

            // Resets to the top on every chest switch so that a new selection does not inherit the
            // old scroll offset.
            _scroll.verticalNormalizedPosition = 1;
            _content.anchoredPosition = Vector2.zero;

            // With 5 slots or fewer, the title moves to the lower holder. With 6 or more, it goes
            // to the upper one.
            _titleLabel.transform.SetParent(definitelyRewards <= 5 ? _titleLabelHolderBottom : _titleLabelHolderTop, false);

            // The chances button needs both the global setting and stored chance info for this
            // chest.
            _chancesButton.SetActive(GameSettings.ShowDropChances && DataHelper.Chests.HasChestRewardInfo(_currentChestWrapper.ChestGood.GetChest().Id));
        }

        /// <summary>
        /// Fills one grid with pooled slots and returns how many were placed. Rewards without a
        /// ranged builder are skipped silently, and a failed slot creation is logged and skipped.
        /// </summary>
        private int AddRewardsTo(IList<BaseChestReward> rewards, SlotVisualOptions options, GridLayoutGroup holder)
        {
            var rewardsCount = 0;
            for (var i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].GetRangedBuilder() == null) continue;

                var slot = _slotsPool.GetOrCreate(rewards[i], options);
                if (slot != null)
                {
                    _currentSlots.Add(slot);
                    slot.transform.SetParent(holder.transform, false);
                    slot.transform.SetAsLastSibling();
                    ++rewardsCount;
                }
                else
                    Log.Logger.Error("Skip reward " + rewards[i].GetRewardType());
            }
            // Column constraint kept between 3 and 5. For example, 2 slots gives 3 and 7 slots
            // gives 5.
            holder.constraintCount = Mathf.Clamp(rewardsCount, 3, 5);
            return rewardsCount;
        }

        public BuyShopGoodEntityButton GetPurchaseButton()
        {
            return null;
        }

        public void HideOnPurchase()
        {
            Hide(true);
        }

        private void OnResourceChangedHandler(ResourceType resource)
        {
            // Only diamond changes move the bar. Missing entries read as 0, and the bar animates
            // over 1.5 time units.
            if (resource != ResourceType.DIAMOND)
                return;

            var goldMax = Game.Instance.Location.OurResources.Max.Opt(ResourceType.DIAMOND, 0);
            var goldCurrent = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0);
            _progressBar.SetProgressAnimated(goldMax, goldCurrent, 1.5f);
        }

        public void SetCustomContent(Transform content)
        {
            Log.Logger.Warning("GemdtoneChestsPurchaseDialog.SetCustomContent is not implemented");
        }

        public void OnChancesClick()
        {
            // Opens the chances dialog for the currently selected chest.
            Main.Instance.GuiManager.ShowDialog<ChestRewardChancesDialog>().Init(_currentChestWrapper.ChestGood.GetChest().Id);
        }

        /// <summary>
        /// Tells the pool how to match, reuse, create and release slots. A slot's type comes from
        /// its builder's reward type, so a pooled slot is reused only for rewards of the same type.
        /// </summary>
        private class SlotWorker : RewardSlotsPoolBase<Sh.Settings.Reward.Types.Type, BaseChestReward>.IWorker
        {
            public Reward.Types.Type GetSlotType(BaseRewardSlot slot)
            {
                return slot.GetBuilder().GetRewardType();
            }

            public Reward.Types.Type GetDataType(BaseChestReward data)
            {
                return data.GetRangedBuilder().GetRewardType();
            }

            public void ReinitSlot(BaseRewardSlot slot, BaseChestReward data, SlotVisualOptions options)
            {
                slot.SetOptions(options);
                // A reused slot gets new options first and then the reward's ranged builder.
                slot.SetBuilder(data.GetRangedBuilder());
            }

            public BaseRewardSlot CreateSlot(BaseChestReward slotData, SlotVisualOptions options)
            {
                return slotData.CreateRewardSlot(options);
            }

            public void Release(BaseRewardSlot slot)
            {
                // Release only deactivates the slot; PrepareContent detaches it from its grid
                // through the pool.
                slot.gameObject.SetActive(false);
            }
        }
    }
}
