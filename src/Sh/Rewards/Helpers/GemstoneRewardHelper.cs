/*
 * Turns a gemstone reward's extension into the views and values the reward UI asks for: an info
 * dialog, a localized name, a chest entry and a sort key for clan resource rewards. The gemstone
 * is looked up by id through DataHelper.Gemstones, and the dialog gets lottery or commander path
 * content according to flags in the context. Resource queries, admin message rendering, small
 * icons and optional parameters answer with fixed false or empty values.
 */
using Sh.Lottery;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.UI.Helpers;
using Sh.Clans.ClanResource;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.Utils.Log;
using System.Collections.Generic;

namespace Sh.Rewards.Helpers
{
    public class GemstoneRewardHelper : IRewardHelper
    {
        /// <summary>
        /// Wraps the gemstone and its count in a stored-item candidate and opens that candidate's
        /// short info dialog. If the context sets both flags, both decorations are applied, lottery
        /// content first.
        /// </summary>
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            var gemstoneReward = reward.GetExtension<GemstoneReward>(GemstoneReward.Ext);
            var gemstone = StoredItemFactory.CreateGemstoneCandidate(gemstoneReward.Gemstone, gemstoneReward.Count);
            var dialog = gemstone.ShowShortInfo();

            if (context.IsLottery)
                LotteryPrizeApplyContent.Decorate(dialog, context);

            if (context.IsCommanderPathReward)
                CommanderPathItemPurchaseContent.Decorate(dialog, context.CommanderPathNode);

            return dialog;
        }

        public string GetName(Reward reward, bool full)
        {
            // A short name is the generic gemstone header, so only a full name needs the gemstone
            // data.
            if (full)
            {
                var gemstoneReward = reward.GetExtension<GemstoneReward>(GemstoneReward.Ext);
                return Localization.Get(DataHelper.Gemstones.GetGemstone(gemstoneReward.Gemstone.GemstoneId).Name);
            }

            return Localization.Get("LID.GenericGemstone.Header");
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        public void AddChestRewardsToList(Reward reward, IList<BaseChestReward> outList)
        {
            outList.Add(new GemstoneChestReward(reward));
        }

        /// <summary>
        /// The gemstone's rarity decides the order. A missing extension or an id with no gemstone
        /// data is logged, and 20000 is returned instead of throwing.
        /// </summary>
        public int GetClanResourceRewardsOrder(Reward reward)
        {
            var gemstoneReward = reward.GetExtension<GemstoneReward>(GemstoneReward.Ext);
            if (gemstoneReward == null)
            {
                Logger.Error($"ClanResourceRewardElement.CalculateRarity no gemstone reward extension");
                return 20000;
            }

            var gemstone = DataHelper.Gemstones.GetGemstone(gemstoneReward.Gemstone.GemstoneId);
            if (gemstone == null)
            {
                Logger.Error($"ClanResourceRewardElement.CalculateRarity no gemstone");
                return 20000;
            }

            return ClanResourceRewardsOrder.ForGemstone(gemstone.Rarity);
        }

        public bool ShouldBeRenderedInBigAdminMessage()
        {
            return false;
        }

        public SpriteWithScale GetSmallIcon(Reward reward)
        {
            Logger.Error($"RewardHelper.GetSprite not implemented");
            return SpriteWithScale.Empty();
        }

        public string GetOptionalParameter(Reward reward)
        {
            return string.Empty;
        }
    }
}
