using Sh.Clans.ClanResource;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    /// <summary>
    /// Carousel row of a clan reward: the reward element, its owner once handed out, and the
    /// state of its open-chest animation.
    /// </summary>
    public class ClanRewardDialogCarouselItemInfo
    {
        public ClanRewardDialogCarouselItemInfo(ClanResourceRewardElement rewardElement)
        {
            RewardElement = rewardElement;
            ShouldShowOwnerPanel = true;
        }

        public ClanResourceRewardElement RewardElement { get; private set; }

        public bool ShouldShowOwnerPanel { get; private set; }

        public bool ShouldPlayAnimation { get; private set; }

        public int AnimationIndex { get; private set; }

        public bool AnimationStarted { get; set; }

        public bool HasOwner()
        {
            return RewardElement.HasOwner();
        }

        public Character GetOwner()
        {
            return RewardElement.Owner;
        }

        public Reward GetReward()
        {
            return RewardElement.GetReward();
        }
    }
}
