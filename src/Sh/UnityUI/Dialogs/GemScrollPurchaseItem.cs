/*
 * Shows one purchasable gem scroll row. Init fills in the icon, rarity color, chance bonus and
 * diamond price, and stores the completion and restore callbacks from the dialog. OnBuyClicked
 * builds the wanted, expected and price collections, runs them through the purchase checker, buys
 * one scroll and calls the completion callback. OnSlotClicked opens an info dialog for the same
 * scroll. All three entry points refuse a resource that is not a gem scroll, which also guards an
 * item whose Init rejected its type and left _gemScroll unset.
 */
using System;
using Sh.Checkers;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs
{
    public class GemScrollPurchaseItem : MonoBehaviour
    {
        [SerializeField]
        private Image _backgroundImage;

        [SerializeField]
        private Image _scrollImage;

        [SerializeField]
        private Text _descriptionLabel;

        [SerializeField]
        private Text _buyLabel;

        [SerializeField]
        private PriceView _priceView;

        private ResourceType _gemScroll;
        private Action<ResourceType> _onBuyGemScrollComplete;
        private Action _restoreDialog;

        public void Init(ResourceType gemScroll, Action<ResourceType> onBuyGemScrollComplete, Action restoreDialog)
        {
            if (!gemScroll.IsGemScroll())
            {
                Logger.ErrorFormat("GemScrollPurchaseItem.init: {0} is not GemScroll!", gemScroll);
                return;
            }

            _gemScroll = gemScroll;
            _onBuyGemScrollComplete = onBuyGemScrollComplete;
            _restoreDialog = restoreDialog;

            // Resources without a rarity are colored as common.
            var rarity = DataHelper.GetResourceRarity(gemScroll) ?? Rarity.COMMON;
            _backgroundImage.color = RarityColors.GetColor(rarity, SlotColorType.Reward);
            _scrollImage.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(gemScroll);

            var gem = DataHelper.Gemstones;

            // Chance is stored as a fraction; a value of 0.15 becomes 15, and the label reads
            // "+15%".
            var chance = MathUtils.RoundToInt(gem.GetGemScrollChance(gemScroll).Chance * 100f);

            _descriptionLabel.text = $"+{chance}%";
            _buyLabel.text = Localization.Get("LID.GemScrollPurchaseDialog.Buy");

            var throne = Main.Instance.Session.Owner.ThroneRoomGrade;
            // This is the price of exactly one scroll, and it depends on the owner's throne room
            // grade.
            var diamondsForBuy = MoneyUtils.GetDiamondsToBuyResources(gemScroll, 1, throne);
            _priceView.InitWithoutHacks(ResourceType.DIAMOND, diamondsForBuy);
        }

        public void OnBuyClicked()
        {
            if (!_gemScroll.IsGemScroll())
            {
                Logger.ErrorFormat("GemScrollPurchaseItem.OnBuyClicked: {0} is not GemScroll!", _gemScroll);
                return;
            }

            // Only the selected scroll, with a count of 1, is wanted.
            var wantedResources = ResourcesCollection.CreateEmpty();
            wantedResources[_gemScroll] = 1;

            var resourcesFromDrawed = wantedResources.Clone();

            var requiredResourcesCountForBuy = new ResourcesCollection();
            // Adds what the location already holds of each wanted resource; with one wanted and
            // three held, resourcesFromDrawed ends at four.
            foreach (var pair in resourcesFromDrawed)
            {
                requiredResourcesCountForBuy[pair.Key] += LocationResourcesContext.Instance.GetResource(pair.Key);
            }

            resourcesFromDrawed += requiredResourcesCountForBuy;

            // The price is the diamond cost of wantedResources at the current throne grade, the
            // same figure Init showed as long as the grade has not changed.
            var resourcesForBuy = new ResourcesCollection(
                ResourceType.DIAMOND,
                MoneyUtils.GetDiamondsToBuyResources(wantedResources, Main.Instance.Session.Owner.ThroneRoomGrade)
            );

            var checkerCase = CheckerCaseFactory.CreateForBuyResources(
                LocationResourcesContext.Instance,
                resourcesForBuy,
                resourcesFromDrawed,
                _restoreDialog
            );

            // OnBuyClicked itself is passed to the checker together with the case; when the check
            // returns false, nothing is bought and the completion callback is not called.
            if (!ComplexChecker.CheckAndShowDialog(checkerCase, OnBuyClicked))
                return;

            LocationResourcesContext.Instance.BuyResources(wantedResources);

            // The dialog is notified only after BuyResources has been called.
            _onBuyGemScrollComplete(_gemScroll);
        }

        public void OnSlotClicked()
        {
            if (!_gemScroll.IsGemScroll())
            {
                Logger.ErrorFormat("GemScrollPurchaseItem.OnBuyClicked: {0} is not GemScroll!", _gemScroll);
                return;
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            // The info dialog shows a single scroll and has its share button disabled.
            dialog.Init(new GemScrollData(_gemScroll, 1), ShareToChatDialogButtons.All);
            dialog.DisableShareButton();
            dialog.ShowOnCenter();
        }
    }
}
