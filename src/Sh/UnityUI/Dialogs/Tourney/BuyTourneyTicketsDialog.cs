/*
 * Dialog offering to buy a given number of tourney tickets for diamonds and pointing to other
 * ticket sources: invasions, chests, daily quests and the tourney shop. Init stores the count and
 * purchase callback, styles the middle caption by whether the not-enough block shows, then sets
 * the source entries, the price and the shop button. Buying recomputes the diamond price from the
 * ticket count and throne room grade, and grants the tickets and runs the callback inside the
 * action passed to TryDoActionForDiamonds. The quest link opens the first daily quest, in sorted
 * order, that is still in progress or collectable and rewards tickets.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Quests;
using Sh.Rewards;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney
{
    using System;
    using System.Collections;

    public class BuyTourneyTicketsDialog : BaseDialog
    {
        [SerializeField] private Text _priceInDiamondsText;
        [SerializeField] private GameObject _shopButton;
        [SerializeField] private GameObject _fromInvasions;
        [SerializeField] private GameObject _fromChests;
        [SerializeField] private GameObject _fromQuests;
        [SerializeField] private GameObject _notEnoughBlock;
        [SerializeField] private Text _middleCaption;

        [SerializeField] private VerticalLayoutGroup _baseLayout;
        [SerializeField] private int _notEnoughTopPadding = 40;
        
        private int _ticketsToBuy;
        private Action _onPurchased;

        public void Init(int ticketsToBuy, Action onPurchased, bool showNotEnoughBlock)
        {
            _ticketsToBuy = ticketsToBuy;
            _onPurchased = onPurchased;
            _notEnoughBlock.SetActive(showNotEnoughBlock);


            // With the not-enough block the caption uses the smaller common style; without it, the
            // header style plus the serialized top padding.
            if (showNotEnoughBlock)
            {
                _middleCaption.GetComponent<FontResizer>().fontStyle = FontResizer.Style.F_36;
                _middleCaption.color = Palette.GetColor(Palette.Text.Common);
            }
            else
            {
                _middleCaption.GetComponent<FontResizer>().fontStyle = FontResizer.Style.F_46;
                _middleCaption.color = Palette.GetColor(Palette.Text.Header);
                _baseLayout.padding.top = _notEnoughTopPadding;
            }
            
            InitTicketsSources();
            InitBuyPrice();
            InitShopButton();
        }

        private void InitShopButton()
        {
            // The shop button only shows when the tourney shop has an available good carrying
            // tickets.
            _shopButton.SetActive(ShopManager.GetShop<TourneyShop>()
                .ContainsAvailableShopGoodWithResource(ResourceType.TOURNEY_TICKET));
        }

        private void InitBuyPrice()
        {
            _priceInDiamondsText.text = GetPriceInDiamonds().FormatInt();
        }

        private int GetPriceInDiamonds()
        {
            // The price depends on the ticket count and the owner's throne room grade, and is
            // recomputed on each call rather than cached.
            return MoneyUtils.GetDiamondsToBuyResources(
                ResourceType.TOURNEY_TICKET,
                _ticketsToBuy,
                Main.Instance.Session.Owner.ThroneRoomGrade);
        }

        private void InitTicketsSources()
        {
            _fromInvasions.SetActive(DataHelper.Tourney.CanGetFromInvasions());
            _fromChests.SetActive(DataHelper.Tourney.CanGetFromChests());
            _fromQuests.SetActive(DataHelper.Tourney.CanGetFromQuests());
        }

        public void OnShopClick()
        {
            // Only acts if a TourneyDialog is the active dialog.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TourneyDialog>(
                dialog => { dialog.ShowTicketsInShop(); });
            Hide(false);
        }

        public void OnBuyClick()
        {
            // Granting tickets and the purchase callback run only inside the action handed to
            // TryDoActionForDiamonds; Hide follows the request directly, not inside that action.
            Game.Instance.Location.OurResources.TryDoActionForDiamonds(GetPriceInDiamonds(), () =>
            {
                var needToBuy = new ResourcesCollection(ResourceType.TOURNEY_TICKET, _ticketsToBuy);
                Game.Instance.Location.OurResources.BuyResources(needToBuy);
                _onPurchased?.Invoke();
            });
            Hide(true);
        }

        public void OnFromInvasionsClick()
        {
            // Links to other sources only work in our normal location.
            if (!Game.IsOurNormalLocation())
                return;

            if (Game.Instance.Location.Invasions.HasActive())
            {
                Main.Instance.GuiManager.CloseActiveDialogs();
                Main.Instance.Session.TravelMap.ShowInvasions();
            }
            else
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get(
                    "LID.Tourney.PurchaseTickets.Warning.NoInvasions"));
            }
        }

        public void OnFromQuestsClick()
        {
            if (!Game.IsOurNormalLocation())
                return;

            var dailyQuestManager = Game.Instance.Location.Quests.DailyQuests;
            var sortedInfoList = dailyQuestManager.GetSortedQuestInfoList();
            IQuestInfo questToOpen = null;
            // The first match in the sorted list wins.
            foreach (var questInfo in sortedInfoList)
            {
                var state = dailyQuestManager.GetRewardCollectState(questInfo);
                if (state == RewardCollectState.InProgress || state == RewardCollectState.Available)
                {
                    var rewardList = dailyQuestManager.GetRewardList(questInfo);
                    // Only quests in progress or ready to collect are checked for a ticket reward.
                    if (rewardList.Any(reward =>
                        RewardsHelper.RewardContainsResources(reward, ResourceType.TOURNEY_TICKET, false)))
                    {
                        questToOpen = questInfo;
                        break;
                    }
                }
            }

            if (questToOpen != null)
            {
                Main.Instance.GuiManager.CloseActiveDialogs();

                var dailyQuestsDialog =
                    Main.Instance.GuiManager.ShowDialog<QuestDialog>();

                // The coroutine runs on the new QuestDialog because this dialog was just closed by
                // CloseActiveDialogs.
                dailyQuestsDialog.StartCoroutine(OpenDailyQuestsDelayed(dailyQuestsDialog, questToOpen));
            }
            else
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get(
                    "LID.Tourney.PurchaseTickets.Warning.NoQuests"));
            }
        }

        private static IEnumerator OpenDailyQuestsDelayed(QuestDialog questDialog, IQuestInfo questInfo)
        {
            // Resumes on the next frame, so the quest is selected after the frame in which the
            // dialog was shown.
            yield return null;
            questDialog.SelectDailyQuests(questInfo);
        }
    }
}
