using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.Rewards.Helpers
{
    public class SoulModifierRewardHelper : IRewardHelper
    {
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            return null;
        }

        public string GetName(Reward reward, bool full)
        {
            Logger.Error($"SoulModifierRewardManager.GetName not implemented");
            return string.Empty;
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        public void AddChestRewardsToList(Reward reward, IList<BaseChestReward> outList)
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
