using System;
using Sh.Settings;

namespace Sh.Lottery
{
    /// <summary>
    /// One lottery prize: either a reward or an equipment template, with a cap on how many are
    /// given.
    /// </summary>
    public interface ILotteryPrize
    {
        int Id { get; }

        int SortIndex { get; }

        /// <summary>
        /// Decides whether GetReward or GetTemplate describes this prize.
        /// </summary>
        LotteryPrizeType PrizeType { get; }
        Reward GetReward();
        EquipmentTemplate GetTemplate();

        /// <summary>
        /// Возвращает имя приза
        /// </summary>
        string GetName();

        /// <summary>
        /// Возвращает максимальное количество доступных призов
        /// </summary>
        int MaxRecievedCount { get; }

        /// <summary>
        /// Возвращает количество уже выданных призов
        /// </summary>
        int GivenCount { get; }

        /// <summary>
        /// Raised when GiveOutReward hands out a reward for this prize.
        /// </summary>
        event Action<Reward> OnRewardGiven;
        void GiveOutReward(Reward reward);

        /// <summary>
        /// Marks the prize received last, so it can be shown apart.
        /// </summary>
        bool IsLastReceived { get; set; }

        UniqueCustomizeView GetUniqueCustomizeView();
        UniqueItemView GetUniqueItemView();

        /// <summary>
        /// True once the given count has reached the maximum allowed.
        /// </summary>
        bool IsPrizeFullyGiven();
    }

    /// <summary>
    /// Applies a won prize and its reward to the player's state.
    /// </summary>
    public interface ILotteryPrizeApplier
    {
        void ApplyPrize(ILotteryPrize prize, Reward reward);
    }
}
