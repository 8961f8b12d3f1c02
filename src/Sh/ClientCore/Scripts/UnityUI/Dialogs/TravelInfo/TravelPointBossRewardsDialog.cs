using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.ClientCore.Scripts.UnityUI.Dialogs.TravelInfo
{
    /// <summary>
    /// The chest of a boss travel point: the rewards that beating the boss gives.
    /// </summary>
    public class TravelPointBossRewardsDialog : BaseDialog
    {
        [SerializeField] private RectTransform _rewardsContainer;

        public void Init(IList<RewardInfoFromDescription> rewards)
        {
            foreach (BaseRewardSlot slot in RewardSlotGenerator.CreateRewards(rewards.Select(info => info.Reward).ToList()))
            {
                slot.transform.SetParent(_rewardsContainer, false);
            }
        }
    }
}
