/*
 * Presents spell rewards, resolving the spell id to a spell provider through DataHelper.Spells.
 * The info view is a tooltip attached to the currently active dialog, not a dialog of its own. The
 * name comes from the provider's name key, and the remaining queries return empty, false or fixed
 * values.
 */
using Sh.Lottery;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.Rewards.Helpers
{
    public class SpellRewardHelper : IRewardHelper
    {
        /// <summary>
        /// The result is null whether or not a tooltip appears, so callers cannot use it to tell if
        /// anything was shown.
        /// </summary>
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            var spellReward = reward.GetExtension<SpellReward>(SpellReward.Ext);
            ISpellProvider spell = DataHelper.Spells.GetSpellProvider(spellReward.SpellId);

            // The tooltip is built inside the callback passed to TryPerformActionOnActiveDialog
            // and uses that dialog as its parent at Vector3.zero. It shows the reward count, hides
            // the grade and use-in-battle labels, and then gets lottery and commander path content
            // as the context asks.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<BaseDialog>(dialog =>
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<UnityUI.Dialogs.SpellFactories.SpellFactoryInfoTooltip>(dialog, UnityEngine.Vector3.zero);
                tooltip.InitAsLotteryReward(spell, spell.GetGrade(), true, spellReward.Count);
                tooltip.HideGradeLabel();
                tooltip.HideUseInBattleLabel();
                
                if (context.IsLottery)
                    LotteryPrizeApplyContent.Decorate(tooltip, context);

                if (context.IsCommanderPathReward)
                    CommanderPathItemPurchaseContent.Decorate(tooltip, context.CommanderPathNode);
            });

            return null;
        }

        public string GetName(Reward reward, bool full)
        {
            var spellReward = reward.GetExtension<SpellReward>(SpellReward.Ext);
            return Localization.Get(DataHelper.Spells.GetSpellProvider(spellReward.SpellId).GetNameLid());
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        /// <summary>
        /// Spell rewards add nothing to chest lists and log nothing.
        /// </summary>
        public void AddChestRewardsToList(Reward reward, System.Collections.Generic.IList<BaseChestReward> outList)
        {
        }

        public int GetClanResourceRewardsOrder(Reward reward)
        {
            Logger.ErrorFormat($"ClanResourceRewardElement.CalculateRarity unexpected reward type {reward.Type}");
            return 20000;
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
