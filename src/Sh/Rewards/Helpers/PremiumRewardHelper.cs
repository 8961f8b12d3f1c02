/*
 * Presents premium rewards, whose extension holds a premium id and a duration in seconds. The
 * duration is converted to days for both the full name and the optional parameter. The info dialog
 * depends on where the reward is shown, and the small icon is a fixed sprite from the small reward
 * icon storage drawn at scale 0.95.
 */
using Sh.Lottery;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.Rewards.Helpers
{
    public class PremiumRewardHelper : IRewardHelper
    {
        /// <summary>
        /// Commander path is checked before global progress. Both open the premium info dialog with
        /// the id only and add their own content. Any other context opens the reward dialog, which
        /// also receives the duration.
        /// </summary>
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            var premiumReward = reward.GetExtension<PremiumReward>(PremiumReward.Ext);

            if (context.IsCommanderPathReward)
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<UnityUI.Dialogs.Premium.PremiumInfoDialog>();
                dialog.Init(premiumReward.PremiumId);
                CommanderPathItemPurchaseContent.Decorate(dialog, context.CommanderPathNode);
                return dialog;
            }

            if (context.IsGlobalProgressReward())
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<UnityUI.Dialogs.Premium.PremiumInfoDialog>();
                dialog.Init(premiumReward.PremiumId);
                context.DecorateGlobalProgressReward(dialog);
                return dialog;
            }
            else
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<UnityUI.Dialogs.Premium.PremiumRewardDialog>();
                dialog.Init(premiumReward.PremiumId, premiumReward.Duration);
                return dialog;
            }
        }

        public string GetName(Reward reward, bool full)
        {
            if (full)
            {
                var premiumReward = reward.GetExtension<PremiumReward>(PremiumReward.Ext);
                return GetPremiumDaysLocalization(premiumReward.Duration);
            }
            else
            {
                return Localization.Get("LID.Merchant.PremiumName");
            }
        }

        /// <summary>
        /// First tries a key dedicated to the day count. If GetDaysFromSeconds returns 7, the key
        /// is LID.Reward.PremiumDays.7. When that key has no localization, the generic days string
        /// is used with the count passed in as a parameter.
        /// </summary>
        public static string GetPremiumDaysLocalization(int seconds)
        {
            var days = DateUtils.GetDaysFromSeconds(seconds);
            var lid = $"{"LID.Reward.PremiumDays"}.{days}";
            return Localization.HasLocalization(lid)
                ? Localization.Get(lid)
                : Localization.Get("LID.Reward.PremiumDays.Days", days);
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        public void AddChestRewardsToList(Reward reward, System.Collections.Generic.IList<BaseChestReward> outList)
        {
            outList.Add(new PremiumChestReward(reward));
        }

        /// <summary>
        /// Premium rewards have no clan order. The call logs the reward type and returns 20000.
        /// </summary>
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
            return SpriteWithScale.ForCustomScale(Main.Instance.SpriteStorages.SmallRewardIcons.GetSprite("lvlPrem"), 0.95f);
        }

        /// <summary>
        /// Uses the same seconds-to-days conversion as GetPremiumDaysLocalization, so the parameter
        /// and the full name show the same number.
        /// </summary>
        public string GetOptionalParameter(Reward reward)
        {
            var premiumReward = reward.GetExtension<PremiumReward>(PremiumReward.Ext);
            return DateUtils.GetDaysFromSeconds(premiumReward.Duration).ToString();
        }
    }
}
