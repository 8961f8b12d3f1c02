/*
 * Keeps the latest ClanRewardState and answers the clan reward UI from it. ProcessState replaces
 * the state and rebuilds the previous period's reward elements. It fires PeriodChanged when the
 * period start changes, or ResourceValueChanged when only the resources change. Clear and Dispose
 * drop the state. Chest thresholds are read from the clan war settings on each call and sorted
 * ascending, and ChestIndex indexes that sorted list. Two waiting flags allow only one state
 * request and one give-out request in flight at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;

namespace Sh.Clans.ClanResource
{
    /// <summary>
    /// Holds the clan reward state the server sends (with the player's clan and on its own
    /// response) and hands out the previous period's rewards.
    /// </summary>
    public class ClanResourceManager : IClanResourceManager, IDisposable
    {
        /// <summary>
        /// Used to read the player's clan and role and to show the error window.
        /// </summary>
        private readonly ClanManager _clanManager;
        /// <summary>
        /// Null until the first state arrives and after Clear or Dispose; the getters then return
        /// 0, false or null.
        /// </summary>
        private ClanRewardState _state;
        /// <summary>
        /// Rebuilt from each state. RewardWasGivedOut sets owners on these elements in place, so
        /// the list handed out by GetPreviousPeriodRewardElements shows the new owner.
        /// </summary>
        private readonly List<ClanResourceRewardElement> _previousPeriodRewards = new List<ClanResourceRewardElement>();
        /// <summary>
        /// True while a GiveoutReward request is pending; SendRewardToClanMember refuses to send
        /// another.
        /// </summary>
        private bool _waitingForGiveRewardResponse;
        /// <summary>
        /// True while a state request is pending; only the request's callback clears it.
        /// </summary>
        private bool _waitingForState;

        public ClanResourceManager(ClanManager clanManager)
        {
            _clanManager = clanManager;
        }

        public event Action ResourceValueChanged;

        public event Action PeriodChanged;

        public event Action PreviousPeriodRewardGivedOut;

        public event Action WaitingForGiveRewardResponseChanged;

        public void ProcessState(ClanRewardState state)
        {
            // The old state is kept only to decide which event to fire.
            ClanRewardState old = _state;
            _state = state;
            // New element objects replace the old ones, so an element taken before this call no
            // longer passes the Contains test in PlayerCanDistributeReward.
            _previousPeriodRewards.Clear();
            if (state.HasPreviousPeriod)
            {
                foreach (ClanRewardState.Types.RewardItem item in state.PreviousPeriod.RewardsList)
                {
                    // An item without an owner gets null, which counts as not yet handed out.
                    _previousPeriodRewards.Add(new ClanResourceRewardElement(item.Id, item.Reward, item.HasOwner ? item.Owner : null));
                }
            }

            // A first state or a new period start fires only PeriodChanged, even if the resources
            // also differ. For example, old start 100 with 50 resources and new start 100 with 80
            // resources fires ResourceValueChanged.
            if (old == null || old.PeriodStartTime != state.PeriodStartTime)
            {
                PeriodChanged?.Invoke();
            }
            else if (old.ClanResources != state.ClanResources)
            {
                ResourceValueChanged?.Invoke();
            }
        }

        public void Clear()
        {
            // Fires only if a state was dropped, so a second Clear stays quiet.
            bool hadState = _state != null;
            _state = null;
            _previousPeriodRewards.Clear();
            if (hadState)
            {
                PeriodChanged?.Invoke();
            }
        }

        /// <summary>
        /// Performed by the clan event of a handed-out reward: the reward of that period gets its
        /// owner.
        /// </summary>
        public void RewardWasGivedOut(int rewardId, Character target, int startTime)
        {
            // The start time must match the stored previous period, so an event for any other
            // period is ignored.
            if (_state == null || !_state.HasPreviousPeriod || _state.PreviousPeriod.StartTime != startTime)
            {
                return;
            }

            ClanResourceRewardElement element = _previousPeriodRewards.FirstOrDefault(item => item.GetId() == rewardId);
            if (element == null)
            {
                Utils.Log.Logger.Error("ClanResourceManager.RewardWasGivedOut no reward " + rewardId);
                return;
            }

            element.SetOwner(target);
            PreviousPeriodRewardGivedOut?.Invoke();
        }

        /// <summary>
        /// Asks the server for the new state once the current period has run out.
        /// </summary>
        public void AutoUpdateIfNeeded()
        {
            // Needs a state to know the finish time. With PeriodFinishTime 1000, server time 999
            // does nothing and 1000 sends the request.
            if (_state == null || _waitingForState || GameTime.ServerTime < _state.PeriodFinishTime)
            {
                return;
            }

            _waitingForState = true;
            // The callback only clears the flag, which lets a later call request again; it does
            // not touch _state.
            ClanCommands.RequestClanRewardState(() => _waitingForState = false);
        }

        public int GetCurrentResourceValue()
        {
            return _state == null ? 0 : _state.ClanResources;
        }

        public int GetMaxResourceValue()
        {
            ReadOnlyCollection<ClanResourceRewardChest> rewards = GetAllSortedRewards();
            // The last chest of the ascending list has the highest threshold; with no chests the
            // result is 0.
            return rewards.Count == 0 ? 0 : rewards[rewards.Count - 1].GetRequiredClanResources();
        }

        /// <summary>
        /// The needs of the first chest not yet earned, or of the top chest when all are earned.
        /// </summary>
        public int GetNextRewardResourceValue()
        {
            ReadOnlyCollection<ClanResourceRewardChest> rewards = GetAllSortedRewards();
            // With no chest earned the index is -1, so next is 0. With thresholds 100, 300, 600:
            // 350 resources gives index 1 and returns 600; 700 gives index 2, next 3 is out of
            // range, so max 600 is returned.
            int next = GetEarnedInCurrentPeriodRewardIndex() + 1;
            return next < rewards.Count ? rewards[next].GetRequiredClanResources() : GetMaxResourceValue();
        }

        /// <summary>
        /// Index of the highest chest whose needs the clan's resources meet; -1 when none.
        /// </summary>
        public int GetEarnedInCurrentPeriodRewardIndex()
        {
            ReadOnlyCollection<ClanResourceRewardChest> rewards = GetAllSortedRewards();
            int value = GetCurrentResourceValue();
            int index = -1;
            // The scan does not break, so the last chest whose threshold is met wins.
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].GetRequiredClanResources() <= value)
                {
                    index = i;
                }
            }

            return index;
        }

        public bool EarnedMaxRewardInThisPeriod()
        {
            int count = GetAllSortedRewards().Count;
            // The count guard matters: with no chests the index -1 equals count - 1, which would
            // otherwise report true.
            return count > 0 && GetEarnedInCurrentPeriodRewardIndex() == count - 1;
        }

        public ReadOnlyCollection<ClanResourceRewardChest> GetAllSortedRewards()
        {
            // A new sorted list is built on every call; ties keep their settings order, since
            // OrderBy is stable.
            return DataHelper.ClanWars.GetClanResourceRewards()
                .OrderBy(item => item.RequiredClanResources)
                .Select(item => new ClanResourceRewardChest(item))
                .ToList().AsReadOnly();
        }

        public int GetCurrentPeriodFinishTime()
        {
            return _state == null ? 0 : _state.PeriodFinishTime;
        }

        public int GetPlayerResourcesEarnedInThisPeriod()
        {
            return _state == null ? 0 : _state.PlayerClanResources;
        }

        public int GetNeededPlayerResourcesInThisPeriod()
        {
            return _state == null ? 0 : _state.NeededPlayerClanResources;
        }

        public bool PlayerCanPretendForRewardInNextPeriod()
        {
            // For example, 40 earned against 50 needed gives false; a need of 0 lets any player
            // qualify.
            return _state != null && _state.PlayerClanResources >= _state.NeededPlayerClanResources;
        }

        public bool HasPreviousPeriodReward()
        {
            // A negative ChestIndex means the previous period earned no chest.
            return _state != null && _state.HasPreviousPeriod && _state.PreviousPeriod.ChestIndex >= 0;
        }

        public ClanResourceRewardChest GetPreviousPeriodReward()
        {
            if (!HasPreviousPeriodReward())
            {
                return null;
            }

            ReadOnlyCollection<ClanResourceRewardChest> rewards = GetAllSortedRewards();
            int index = _state.PreviousPeriod.ChestIndex;
            // An index past the configured chests returns null instead of throwing.
            return index < rewards.Count ? rewards[index] : null;
        }

        public bool HasUndistributedRewardsForPreviousPeriod()
        {
            // False for an empty list, as when there is no previous period.
            return _previousPeriodRewards.Any(item => !item.HasOwner());
        }

        public IReadOnlyList<ClanResourceRewardElement> GetPreviousPeriodRewardElements()
        {
            // Returns the live list, which changes on the next ProcessState, Clear or Dispose.
            return _previousPeriodRewards;
        }

        /// <summary>
        /// The previous period's pretenders who are still members of the player's clan.
        /// </summary>
        public IReadOnlyCollection<PretenderForClanReward> GetPretendersForRewards()
        {
            var result = new List<PretenderForClanReward>();
            if (_state == null || !_state.HasPreviousPeriod)
            {
                return result;
            }

            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            foreach (ClanRewardState.Types.Pretender pretender in _state.PreviousPeriod.PretendersList)
            {
                // Pretenders no longer found in the clan are skipped.
                IClanMemberDataProvider member = clan.GetMember(pretender.GameId);
                if (member != null)
                {
                    result.Add(new PretenderForClanReward(member, pretender.Status));
                }
            }

            return result;
        }

        public bool PlayerCanDistributeReward(ClanResourceRewardElement rewardElement)
        {
            // Clan membership is tested before GetPlayerRole is read. Contains matches the exact
            // element object from the current list.
            return _clanManager.IsPlayerInClan()
                   && _clanManager.GetPlayerRole().CanDistributeRewards
                   && rewardElement != null && !rewardElement.HasOwner()
                   && _previousPeriodRewards.Contains(rewardElement);
        }

        public bool IsWaitingForGiveRewardResponse()
        {
            return _waitingForGiveRewardResponse;
        }

        public void SendRewardToClanMember(int rewardId, int clanMemberId)
        {
            // Ignored while a give-out is pending or when there is no previous-period reward.
            if (_waitingForGiveRewardResponse || !HasPreviousPeriodReward())
            {
                return;
            }

            SetWaitingForGiveRewardResponse(true);
            // Sends the previous period's start time, the same value RewardWasGivedOut matches.
            // The response clears the waiting flag; a null or non-SUCCESS result shows the error
            // window. This callback sets no owner.
            ClanCommands.GiveoutReward(rewardId, clanMemberId, _state.PreviousPeriod.StartTime, result =>
            {
                SetWaitingForGiveRewardResponse(false);
                if (result == null || result.Result != ClanOperationResult.Types.Type.SUCCESS)
                {
                    _clanManager.ShowErrorWindow();
                }
            });
        }

        public void Dispose()
        {
            _state = null;
            _previousPeriodRewards.Clear();
            // Unlike Clear, fires no event; subscribers are dropped instead.
            ResourceValueChanged = null;
            PeriodChanged = null;
            PreviousPeriodRewardGivedOut = null;
            WaitingForGiveRewardResponseChanged = null;
        }

        private void SetWaitingForGiveRewardResponse(bool waiting)
        {
            _waitingForGiveRewardResponse = waiting;
            // Fires on every set, even when the value does not change.
            WaitingForGiveRewardResponseChanged?.Invoke();
        }
    }
}
