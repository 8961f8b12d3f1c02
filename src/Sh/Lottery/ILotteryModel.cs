using Sh.Settings;
using System.Collections.Generic;

namespace Sh.Lottery
{
    /// <summary>
    /// Данные о лотерее
    /// </summary>
    public interface ILotteryModel
    {
        /// <summary>
        /// All prizes of the lottery.
        /// </summary>
        IList<ILotteryPrize> GetPrizes();
        /// <summary>
        /// Призы без сообщений
        /// </summary>
        IList<ILotteryPrize> GetTopPrizes();

        /// <summary>
        /// Resource type of the event currency used by this lottery.
        /// </summary>
        ResourceType GetEventResourceType();

        /// <summary>
        /// Цена спина за водород
        /// </summary>
        int GetResourcesSpinPrice();

        /// <summary>
        /// Цена спина за алмазы
        /// </summary>
        int GetDiamondsSpinPrice();

       /// <summary>
       /// Время в секундах в эпохе - когда заканчивается лотерея
       /// </summary>
       int EndTime { get; }


       /// <summary>
       /// Закончилась ли лотерея
       /// </summary>
        bool IsFinished();

        /// <summary>
        /// The other members are meaningful only after this returns true.
        /// </summary>
        bool IsInitialized();
    }
}
