/*
 * Declares what the clan reward UI reads and calls; ClanResourceManager implements it over the
 * server's reward state. The events report a new period, a changed resource value, a reward handed
 * out, and a change in the pending give-out request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sh.Clans.ClanResource
{
    /// <summary>
    /// The clan's war resources of the current period, its chest track, and the previous period's
    /// chest whose rewards the clan's leaders hand out to members.
    /// </summary>
    public interface IClanResourceManager
    {
        event Action ResourceValueChanged;

        event Action PeriodChanged;

        event Action PreviousPeriodRewardGivedOut;

        event Action WaitingForGiveRewardResponseChanged;

        /// <summary>
        /// Safe to call repeatedly. The implementation asks for new state only once the period has
        /// finished and no request is pending.
        /// </summary>
        void AutoUpdateIfNeeded();

        int GetCurrentResourceValue();

        int GetMaxResourceValue();

        int GetNextRewardResourceValue();

        /// <summary>
        /// Returns -1 when no chest is earned; the index refers to the ascending order of
        /// GetAllSortedRewards.
        /// </summary>
        int GetEarnedInCurrentPeriodRewardIndex();

        bool EarnedMaxRewardInThisPeriod();

        ReadOnlyCollection<ClanResourceRewardChest> GetAllSortedRewards();

        int GetCurrentPeriodFinishTime();

        int GetPlayerResourcesEarnedInThisPeriod();

        int GetNeededPlayerResourcesInThisPeriod();

        bool PlayerCanPretendForRewardInNextPeriod();

        bool HasPreviousPeriodReward();

        ClanResourceRewardChest GetPreviousPeriodReward();

        bool HasUndistributedRewardsForPreviousPeriod();

        IReadOnlyList<ClanResourceRewardElement> GetPreviousPeriodRewardElements();

        IReadOnlyCollection<PretenderForClanReward> GetPretendersForRewards();

        bool PlayerCanDistributeReward(ClanResourceRewardElement rewardElement);

        bool IsWaitingForGiveRewardResponse();

        void SendRewardToClanMember(int rewardId, int clanMemberId);
    }
}
