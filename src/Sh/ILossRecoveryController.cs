using System;
using Sh.Battle;
using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// Recovery of a lost battle's losses by watching an ad: whether it is offered for a battle,
    /// performing it, and the state around the ad.
    /// </summary>
    public interface ILossRecoveryController : IDisposable
    {
        event Action OnPerformFailed;
        void SetAvailableByServer();
        bool ShouldReloadAfterUnpause();
        bool IsWaitingForReward();
        void SetWaitingForRewardComplete();
        bool IsAvailable(BattleData battleData, BattleResult result);
        void Perform(BattleData battleData, BattleResult result);
    }
}
