/*
 * Shows what a chest contains, split into definite, probable and premium rewards, together with
 * its buy or open buttons. Each entry point records its source in one field (a shop good, a
 * periodic shop good or a stored chest), then runs InitChest, or InnerInit directly for clan
 * chests. InnerInit turns the reward pack into lists through
 * ChestContentInfoDialogLogic.ProcessPack, hands them to ChestContentRegular, takes its button
 * block and sizes the scroll from the reward counts. UpdateButtonState, OnOpenChest and OpenChest
 * later branch on whichever source field was set, and a coroutine re-checks the buttons while a
 * cooldown is running.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers;
using Sh.ClientCore.Scripts.UnityUI.Dialogs.Chests;
using Sh.Clans.ClanResource;
using Sh.Rewards;
using Sh.Restrictions.Context;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Inventory;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    public class ChestContentInfoDialog : BaseDialogWithResources, IPurchaseInfoDialog, IDialogWithBottomContent
    {
        [SerializeField] private ScrollRect _scroll;
        [SerializeField] private GameObject _scrollLineHolder;
        [SerializeField] private GameObject _chestContentPremiumBlock;
        [SerializeField] private ChestContentRegular _chestContentRegular;
        [SerializeField]
        private Image _frame;
        [SerializeField]
        private Image _chestGradient;

        [Header("Premium Stuff"), SerializeField] private GameObject _premiumContent;
        [SerializeField] private GameObject _hasPremiumBlock;
        [SerializeField] private GameObject _hasNoPremiumBlock;
        [SerializeField] private RectTransform _premiumScrollContent;

        [Header("Buttons"), SerializeField] private RectTransform _buttonsContainer;
        [SerializeField] private RectTransform _premiumButtonsRect;
        [SerializeField] private RectTransform _regularButtonsRect;

        /// <summary>
        /// The Init paths shown each set one of these three fields; cooldown lookup and chest
        /// opening pick their branch from which one is non-null.
        /// </summary>
        private ChestGoodEntity _shopGood;
        private PeriodicChestGoodEntity _periodicShopGood;
        private StoredChest _chest;
        private int _chestId;
        private ChestContentButtonBlock _currentButtonsBlock;

        /// <summary>
        /// Only InitStoredChest sets this; OpenChest passes it along when sending a stored chest.
        /// </summary>
        private InventoryItemIndex _inventoryIndex;

        /// <summary>
        /// Resource display is switched on before the base dialog setup runs.
        /// </summary>
        public override void BaseInit(DialogsManager manager)
        {
            ShowResources();
            base.BaseInit(manager);
        }

        /// <summary>
        /// Shared setup for every chest-based Init: builds the reward lists with a 500 minimum
        /// scroll height, sets the name and icon, decides where the buttons sit, then refreshes
        /// button state and the rarity gradient. Price is null for stored chests and info-only
        /// views.
        /// </summary>
        private void InitChest(Chest chest, ResourcesCollection price)
        {
            _frame.color = Palette.TaggedFrameColor(Main.Instance.GuiManager.Styles.GetCurrentStyle());
            // Must be set before InnerInit, which passes it to ChestContentRegular.Init to decide
            // whether the chances button shows.
            _chestId = chest.Id;

            RewardPack rewardPack = DataHelper.RewardPacks.GetRewardPack(chest.RewardPackId).RewardPack;
            bool hasPremiumContent = rewardPack.HasPremiumContent();
            InnerInit(rewardPack, hasPremiumContent, 500, out int definitelyRewardsNumber,
                out int probablyRewardsNumber);

            _chestContentRegular.SetChestNameAndIcon(chest.GetIcon(), Localization.Get(chest.Name));

            // premium stuff
            if (hasPremiumContent)
            {
                _premiumContent.SetActive(true);
                bool isPremiumActive = Main.Instance.Session.PremiumState.IsPremiumActive();
                _hasPremiumBlock.SetActive(isPremiumActive);
                _hasNoPremiumBlock.SetActive(!isPremiumActive);
                // Players without active premium see the premium offer block, and the buttons move
                // into the premium rect.
                if (!isPremiumActive)
                {
                    PlaceButtonsIntoPremiumRect();
                }
            }
            else if (probablyRewardsNumber == 0 && definitelyRewardsNumber <= 3)
            {
                PlaceButtonsIntoPremiumRect();
            }

            UpdateButtonState(price);
            SetGradientRarity(chest.Rarity);
        }

        /// <summary>
        /// Reparenting with worldPositionStays false keeps local values, so the anchored position
        /// is then zeroed to put the buttons at the new parent's anchor.
        /// </summary>
        private void PlaceButtonsIntoPremiumRect()
        {
            _regularButtonsRect.gameObject.SetActive(false);
            _premiumButtonsRect.gameObject.SetActive(true);
            _buttonsContainer.SetParent(_premiumButtonsRect, false);
            _buttonsContainer.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// Cooldown comes from the shop's periodic chest tracker for a regular shop good, from the
        /// periodic good itself, or stays 0 for stored chests, clan chests and info views.
        /// </summary>
        private void UpdateButtonState(ResourcesCollection price)
        {
            int cooldown = 0;
            if (_shopGood != null)
            {
                cooldown = _shopGood.GetShop().PeriodicChests.GetCooldown(_shopGood);
            }
            else if (_periodicShopGood != null)
            {
                cooldown = _periodicShopGood.GetCooldown();
            }

            _currentButtonsBlock.UpdateButtonState(price, cooldown);
            if (cooldown > 0)
            {
                // Waits one second past the cooldown before re-checking. For example, a cooldown
                // of 30 re-runs this method after 31 seconds, and the chain stops once the
                // cooldown reads 0.
                StartCoroutine(WaitForCooldown(cooldown + 1, price));
            }
        }
        
        public IEnumerator WaitForCooldown(int delaySeconds, ResourcesCollection price)
        {
            yield return new WaitForSeconds(delaySeconds);
            UpdateButtonState(price);
        }

        public void Init(PeriodicChestGoodEntity shopGood)
        {
            _periodicShopGood = shopGood;
            InitChest(_periodicShopGood.GetChest(), shopGood.GetPrice());
        }

        public void Init(ChestGoodEntity shopGood)
        {
            _shopGood = shopGood;
            InitChest(_shopGood.GetChest(), shopGood.GetPrice());
        }

        /// <summary>
        /// The chest config is looked up by the stored chest's id. The index is stored after
        /// InitChest because only OpenChest reads it.
        /// </summary>
        public void InitStoredChest(StoredChest storedChest, InventoryItemIndex inventoryIndex)
        {
            _chest = storedChest;
            InitChest(DataHelper.Chests.GetChest(storedChest.Chest.Id), null);
            _inventoryIndex = inventoryIndex;
        }
        
        /// <summary>
        /// Skips InitChest: there is no premium split, the minimum height is 720, and the button
        /// block that InnerInit exposes is hidden and replaced with clan resource info.
        /// </summary>
        public void InitClanResourceChest(ClanResourceRewardChest resourceRewardChest,
            ClanResourceRewardChestState chestState, int insufficientResources)
        {
            InnerInit(resourceRewardChest.GetRewardPack(), false, 720, out _, out _);
            _chestContentRegular.SetChestNameAndIcon(resourceRewardChest.GetSprite(),
                Localization.Get(resourceRewardChest.GetNameLid()));
            
            _currentButtonsBlock.HideButtons();
            _currentButtonsBlock.ShowClanRewardsInfo(chestState, insufficientResources);
        }

        /// <summary>
        /// Info-only view: the full chest layout is built, then all buttons are hidden.
        /// </summary>
        public void InitChestInfo(Chest chest)
        {
            InitChest(chest, null);
            _chestContentRegular.HideButtons();
        }
        
        /// <summary>
        /// Valid only after an Init call, because InnerInit is what assigns _currentButtonsBlock.
        /// </summary>
        public BuyShopGoodEntityButton GetPurchaseButton()
        {
            return _currentButtonsBlock.GetBuyButton();
        }
        
        public void HideOnPurchase()
        {
            Hide(true);
        }

        /// <summary>
        /// With premium content the pack is processed twice, and each premium entry has the
        /// matching regular range subtracted, so the premium list shows only what premium adds.
        /// Probable premium entries are then merged into a mergeable premium entry or appended, and
        /// entries left with an empty range are dropped. Afterwards the lists go to the regular
        /// content, and the scroll height is derived from the counts.
        /// </summary>
        private void InnerInit(RewardPack rewardPack, bool hasPremiumContent, int minHeight, out int definitelyRewardsNumber, out int probablyRewardsNumber)
        {
            List<BaseChestReward> definitelyRewards;
            List<BaseChestReward> probablyRewards;

            var premiumRewards = new List<BaseChestReward>();
            if (hasPremiumContent)
            {
                var premiumData = ChestContentInfoDialogLogic.ProcessPack(rewardPack, true, ChestContentLogicContext.Default);
                var regularData = ChestContentInfoDialogLogic.ProcessPack(rewardPack, false, ChestContentLogicContext.Default);

                definitelyRewards = regularData.definitelyRewards;
                probablyRewards = regularData.probablyRewards;

                var tempProbablyRewards = new List<BaseChestReward>();

                foreach (var reward in premiumData.definitelyRewards)
                {
                    // GetRange looks up the regular range of the same reward; the first argument
                    // selects the definite (true) or probable (false) list.
                    var range = regularData.GetRange(true, reward);
                    reward.range = reward.range - range;
                    premiumRewards.Add(reward);
                }

                foreach (var reward in premiumData.probablyRewards)
                {
                    var range = regularData.GetRange(false, reward);
                    reward.range = reward.range - range;
                    tempProbablyRewards.Add(reward);
                }

                foreach (var reward in tempProbablyRewards)
                {
                    // Only the first premium entry that CanMerge accepts absorbs the probable
                    // range; with none, the probable reward becomes its own premium entry.
                    var foundPremiumReward = premiumRewards.FirstOrDefault(item => item.CanMerge(reward));
                    if (foundPremiumReward == null)
                    {
                        premiumRewards.Add(reward);
                    }
                    else
                    {
                        foundPremiumReward.range += reward.range;
                    }
                }
                // An empty range after subtraction means the premium pack gives nothing beyond the
                // regular one for that reward.
                premiumRewards.RemoveAll(item => item.range.Empty());
            }
            else
            {
                var regularData = ChestContentInfoDialogLogic.ProcessPack(rewardPack, false, ChestContentLogicContext.Default);
                definitelyRewards = regularData.definitelyRewards;
                probablyRewards = regularData.probablyRewards;
            }

            // When both lists contain equipment, each definite equipment reward absorbs the first
            // probable equipment reward it can merge with: its range grows by Range(0,
            // probable.To) and the probable entry is removed. For example, a probable entry with
            // To 3 adds Range(0, 3).
            if (definitelyRewards.Any(item => item.GetRewardType() == Settings.Reward.Types.Type.EQUIPMENT_REWARD))
            {
                if (probablyRewards.Any(item => item.GetRewardType() == Settings.Reward.Types.Type.EQUIPMENT_REWARD))
                {
                    foreach (var definitelyReward in definitelyRewards)
                    {
                        if (definitelyReward.GetRewardType() != Settings.Reward.Types.Type.EQUIPMENT_REWARD)
                        {
                            continue;
                        }
                        foreach (var probablyReward in probablyRewards)
                        {
                            if (probablyReward.GetRewardType() != Settings.Reward.Types.Type.EQUIPMENT_REWARD)
                            {
                                continue;
                            }
                            if (definitelyReward.CanMerge(probablyReward))
                            {
                                definitelyReward.range += new Range(0, probablyReward.range.To);
                                probablyRewards.Remove(probablyReward);
                                // Removing from probablyRewards while enumerating it would make
                                // the next MoveNext throw, so the inner loop must stop right after
                                // the removal.
                                break;
                            }
                        }
                    }
                }
            }

            // Calculate needed rows and columns and init layouts
            int countOfCraftPiecesDef = 0;
            // Rewards of the default type are left out of these grid counts but still count toward
            // rowsDef below.
            int countOfOtherDef = 0;
            foreach (var reward in definitelyRewards)
            {
                if (reward.GetRewardType() == default(Settings.Reward.Types.Type))
                {
                    continue;
                }
                if (reward.GetRewardType() == Settings.Reward.Types.Type.CRAFT_PIECE_REWARD)
                {
                    countOfCraftPiecesDef += 1;
                }
                else
                {
                    countOfOtherDef += 1;
                }
            }

            // Only resources and craft pieces are counted on the probable side; other reward types
            // add to rowsProb alone.
            int countOfResourcesProb = 0;
            int countOfCraftPiecesProb = 0;
            foreach (var reward in probablyRewards)
            {
                switch (reward.GetRewardType())
                {
                    case Settings.Reward.Types.Type.RESOURCES_REWARD:
                        countOfResourcesProb += 1;
                        break;
                    case Settings.Reward.Types.Type.CRAFT_PIECE_REWARD:
                        countOfCraftPiecesProb += 1;
                        break;
                }
            }

            _chestContentPremiumBlock.SetActive(hasPremiumContent);

            // The button block belongs to the regular content, so it is fetched after Init, and
            // clan info starts hidden until InitClanResourceChest shows it.
            _chestContentRegular.Init(definitelyRewards, probablyRewards, _chestId);
            _currentButtonsBlock = _chestContentRegular.GetButtonBlock();
            _currentButtonsBlock.HideClanRewardsInfo();

            if (hasPremiumContent)
            {
                // The negated comparison sorts premium rewards by descending sort weight.
                premiumRewards.Sort((rev1, rev2) => -rev1.GetSortWeight().CompareTo(rev2.GetSortWeight()));
                foreach (var reward in premiumRewards)
                {
                    // Views that come back null are skipped and never parented.
                    GameObject rewardGo = _chestContentRegular.CreateRewardView(reward, true);
                    if (rewardGo != null)
                    {
                        rewardGo.transform.SetParent(_premiumScrollContent.transform, false);
                    }
                }
            }

            int rowsDef = definitelyRewards.Count;
            int rowsProb = probablyRewards.Count;
            int rowsCount = rowsDef + rowsProb;

            // Below 8 entries the row count is just the entry count. From 8 up, grid rows are
            // added: (n+1)/2 for more than 4 definite or more than 2 probable grid items,
            // otherwise 4 or 2. For example, 6 definite and 3 probable grid items give 3 + 2 + 9 =
            // 14.
            if (rowsCount >= 8)
            {
                rowsCount = 0;
                rowsCount += countOfOtherDef + countOfCraftPiecesDef > 4 ? (countOfOtherDef + countOfCraftPiecesDef + 1) / 2 : 4;
                rowsCount += countOfResourcesProb + countOfCraftPiecesProb > 2 ? (countOfResourcesProb + countOfCraftPiecesProb + 1) / 2 : 2;
                rowsCount += rowsDef + rowsProb;
            }

            RectTransform scrollTransform = _scroll.GetComponent<RectTransform>();

            // Height is rowsCount*92, plus 60 for each present section, clamped between minHeight
            // and 630. For example, 4 rows with both sections give 488 and become 500, 14 rows cap
            // at 630, and the clan path's 720 minimum always yields 630.
            scrollTransform.sizeDelta = new Vector2(scrollTransform.sizeDelta.x,
                Mathf.Min(630, Mathf.Max(minHeight, (rowsCount * 92) +
                                                    (countOfOtherDef > 0 ? 60 : 0) +
                                                    (countOfResourcesProb > 0 ? 60 : 0))));

            _scroll.verticalNormalizedPosition = 1;

            // The out values are raw list counts, not the adjusted rowsCount; InitChest compares
            // them for button placement.
            definitelyRewardsNumber = rowsDef;
            probablyRewardsNumber = rowsProb;
            ForceScrollUp();
        }

        public void SetCustomContent(Transform content)
        {
            _currentButtonsBlock.SetCustomContent(content);
            ForceScrollUp();
        }

        /// <summary>
        /// The premium layout only logs an error here; the content is still placed into the regular
        /// block.
        /// </summary>
        public void SetMiddleContent(Transform content)
        {
            if (_chestContentPremiumBlock.activeSelf)
            {
                Logger.Error("ChestContentInfoDialog.SetMiddleContent not implemented for premium");
            }
            _chestContentRegular.SetMiddleContent(content);
            ForceScrollUp();
        }

        /// <summary>
        /// Forcing a canvas update first lets the normalized position apply to the rebuilt content
        /// size. The scroll line is shown only when the regular content reports a scroll.
        /// </summary>
        private void ForceScrollUp()
        {
            Canvas.ForceUpdateCanvases();
            _scroll.verticalNormalizedPosition = 1;
            _scrollLineHolder.SetActive(_chestContentRegular.HasScroll());
        }
        
        /// <summary>
        /// Stored and periodic chests pass through the open checker first, with OpenChest handed
        /// over as its callback; when the check returns false this method stops. A regular shop
        /// good goes straight to OpenChest.
        /// </summary>
        public void OnOpenChest()
        {
            if (_chest != null)
            {
                var checkerCase = CheckerCaseFactory.CreateForOpenChest(_chest.Chest);
                if (!ComplexChecker.CheckAndShowDialog(checkerCase, OpenChest))
                {
                    return;
                }
            }
            else if (_periodicShopGood != null)
            {
                var checkerCase = CheckerCaseFactory.CreateForOpenChest(_periodicShopGood.GetChest());
                if (!ComplexChecker.CheckAndShowDialog(checkerCase, OpenChest))
                {
                    return;
                }
            }
            OpenChest();
        }

        /// <summary>
        /// A periodic chest is sent by good id and its cooldown is updated at once; any other
        /// source sends the stored chest with its inventory index.
        /// </summary>
        private void OpenChest()
        {
            if (_periodicShopGood != null)
            {
                OpenChestCommand.SendPeriodic(_periodicShopGood.GetId().AsInt());
                _periodicShopGood.GetShop().PeriodicChests.UpdateCooldown(_periodicShopGood);
            }
            else
            {
                OpenChestCommand.Send(_chest, _inventoryIndex);
            }
            // Unity's overloaded equality reports a destroyed component as null, so Hide is
            // skipped if the dialog is gone by the time this runs.
            if (this != null)
            {
                Hide(true);
            }
        }

        /// <summary>
        /// Only periodic chests have a timer; the remaining seconds go through
        /// DateUtils.FormatSeconds with 2 into the localized message.
        /// </summary>
        public void OnTimerButtonClick()
        {
            if (_periodicShopGood == null)
            {
                return;
            }
            int seconds = _periodicShopGood.GetCooldown();
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ChestShopInfo.CanBeOpenedLater",
                DateUtils.FormatSeconds(seconds, 2)));
        }

        /// <summary>
        /// The dialog closes whether or not a premium good was found.
        /// </summary>
        public void OnPremiumOfferClick()
        {
            var premiumGood = DataHelper.Shop.GetPremiumShopGoodEntity();
            if (premiumGood != null)
            {
                premiumGood.TryPurchase();
            }
            else
            {
                Logger.Error("Premium good are not found!");
            }
            OnClose();
        }

        /// <summary>
        /// Rarities without a case leave the gradient color unchanged.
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

        /// <summary>
        /// Closing passes false to Hide, whereas purchase and open pass true.
        /// </summary>
        public void OnClose()
        {
            Hide(false);
        }

        public void ShowChains()
        {
            // do nothing
        }

        public void HideBottom()
        {
            // do nothing
        }
    }
}
