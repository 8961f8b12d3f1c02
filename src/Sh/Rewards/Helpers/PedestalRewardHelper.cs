/*
 * Answers every reward helper query for pedestal rewards with a fixed value: a null dialog, an
 * empty name and parameter, false for resource checks, an empty sprite and no chest entries. The
 * name, clan order and small icon queries also write an error to the log each time they are
 * called, so a pedestal reward that reaches them leaves a trace.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.Rewards.Helpers
{
    public class PedestalRewardHelper : IRewardHelper
    {
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            return null;
        }

        public string GetName(Reward reward, bool full)
        {
            Logger.Error($"PedestalRewardManager.GetName not implemented");
            return string.Empty;
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        public void AddChestRewardsToList(Reward reward, IList<BaseChestReward> outList)
        {
        }

        /// <summary>
        /// The reward type is included in the message so the log shows which reward took this path.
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
            Logger.Error($"RewardHelper.GetSprite not implemented");
            return SpriteWithScale.Empty();
        }

        public string GetOptionalParameter(Reward reward)
        {
            return string.Empty;
        }
    }
}
