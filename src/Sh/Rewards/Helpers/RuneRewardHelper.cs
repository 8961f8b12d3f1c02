/*
 * Presents rune rewards, resolving the extension's rune id through DataHelper.Runes. The info
 * dialog is a rune info dialog that gets lottery and commander path content as the context asks.
 * The name comes from the rune's group, and chest listing adds one rune entry per reward.
 */
using Sh.Data;
using Sh.Lottery;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;

namespace Sh.Rewards.Helpers
{
    public class RuneRewardHelper : IRewardHelper
    {
        /// <summary>
        /// The rune is looked up before the dialog opens. If both context flags are set, both
        /// decorations apply, lottery content first.
        /// </summary>
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            var runeReward = reward.GetExtension<RuneReward>(RuneReward.Ext);
            var rune = DataHelper.Runes.GetRune(runeReward.RuneId);

            var dialog = Main.Instance.GuiManager.ShowDialog<RuneInfoDialog>();
            dialog.Init(rune);

            if (context.IsLottery)
                LotteryPrizeApplyContent.Decorate(dialog, context);

            if (context.IsCommanderPathReward)
                CommanderPathItemPurchaseContent.Decorate(dialog, context.CommanderPathNode);

            return dialog;
        }

        /// <summary>
        /// Returns the localized name of the rune's group, not of the rune itself. Runes in one
        /// group therefore share a name, and full and short requests return the same text.
        /// </summary>
        public string GetName(Reward reward, bool full)
        {
            var runeReward = reward.GetExtension<RuneReward>(RuneReward.Ext);
            var rune = DataHelper.Runes.GetRune(runeReward.RuneId);
            var runeTransformation = rune.GetGroup();
            return Localization.Get(runeTransformation.Name);
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        public void AddChestRewardsToList(Reward reward, System.Collections.Generic.IList<BaseChestReward> outList)
        {
            outList.Add(new RuneChestReward(reward));
        }

        /// <summary>
        /// Rune rewards have no clan order. The call logs the reward type and returns 20000.
        /// </summary>
        public int GetClanResourceRewardsOrder(Reward reward)
        {
            Sh.Utils.Log.Logger.ErrorFormat($"ClanResourceRewardElement.CalculateRarity unexpected reward type {reward.Type}");
            return 20000;
        }

        public bool ShouldBeRenderedInBigAdminMessage()
        {
            return false;
        }

        public SpriteWithScale GetSmallIcon(Reward reward)
        {
            Sh.Utils.Log.Logger.Error($"RewardHelper.GetSprite not implemented");
            return SpriteWithScale.Empty();
        }

        public string GetOptionalParameter(Reward reward)
        {
            return string.Empty;
        }
    }
}
