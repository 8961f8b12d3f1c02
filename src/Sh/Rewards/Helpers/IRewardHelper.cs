/*
 * Helper for showing and inspecting rewards: info dialog, names, optional parameter, resource and
 * chest contents, clan ordering, big admin message rendering and small icon.
 */
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;

namespace Sh.Rewards.Helpers
{
    public interface IRewardHelper
    {
        BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context);

        string GetName(Reward reward, bool full);

        string GetOptionalParameter(Reward reward);

        bool ContainsResources(Reward reward, ResourceType resourceType,  bool parseChests);

        /// <summary>
        /// Appends the chest rewards into the caller-supplied list instead of returning a new one.
        /// </summary>
        void AddChestRewardsToList(Reward reward, System.Collections.Generic.IList<BaseChestReward> outList);

        int GetClanResourceRewardsOrder(Reward reward);

        bool ShouldBeRenderedInBigAdminMessage();

        SpriteWithScale GetSmallIcon(Reward reward);
    }
}
