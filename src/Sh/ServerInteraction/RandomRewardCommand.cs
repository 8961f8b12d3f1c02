using System;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Rewards drawn by the server (a portal's random reward, a festival content's reward list)
    /// are given; the reward list is announced to whoever waits for it.
    /// </summary>
    public static class RandomRewardCommand
    {
        public static event Action OnRewardListResponse;

        public static void ProcessRandomReward(BaseResponse response)
        {
            RewardsManager.GiveWithoutCheck(response.GetExtension(RewardListResponse.Cmd).RewardsList);
        }

        public static void ProcessRewardList(BaseResponse response)
        {
            RewardsManager.GiveWithoutCheck(response.GetExtension(RewardListResponse.Cmd).RewardsList);
            OnRewardListResponse?.Invoke();
        }
    }
}
