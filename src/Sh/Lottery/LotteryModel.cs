using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Lottery
{
    /// <summary>
    /// A lottery as its settings and the server's state for the player's throne grade give it.
    /// Until the state arrives it has no prizes and is not initialized.
    /// </summary>
    public class LotteryModel : ILotteryModel
    {
        private readonly Sh.Settings.Lottery _settings;
        private readonly int _throneGrade;
        private List<ILotteryPrize> _prizes = new List<ILotteryPrize>();
        private bool _initialized;

        public LotteryModel(Sh.Settings.Lottery settings, int endTime, int throneGrade)
        {
            _settings = settings;
            EndTime = endTime;
            _throneGrade = throneGrade;
        }

        /// <summary>
        /// Prizes in sort index order; the index is read once per prize, since unindexed prizes
        /// get a new random one on each read.
        /// </summary>
        public void UpdateState(LotteryStateResponse state)
        {
            _prizes = state.PrizesList
                .Select(entry => (ILotteryPrize) new LotteryPrizeModel(entry, state.LotteryId))
                .Select(prize => new { prize, index = prize.SortIndex })
                .OrderBy(item => item.index)
                .Select(item => item.prize)
                .ToList();
            _initialized = true;
        }

        public IList<ILotteryPrize> GetPrizes()
        {
            return _prizes;
        }

        /// <summary>
        /// The equipment prizes, which the wheel shows apart from the plain rewards.
        /// </summary>
        public IList<ILotteryPrize> GetTopPrizes()
        {
            return _prizes.Where(prize => prize.PrizeType == LotteryPrizeType.Template).ToList();
        }

        public ResourceType GetEventResourceType()
        {
            return _settings.EventResourceType;
        }

        public int GetResourcesSpinPrice()
        {
            return GetGradeSettings().ResourcesSpinPrice;
        }

        public int GetDiamondsSpinPrice()
        {
            return GetGradeSettings().DiamondsSpinPrice;
        }

        private Sh.Settings.Lottery.Types.ThroneLotteryPrizes GetGradeSettings()
        {
            return _settings.ThroneGradePrizesList.FirstOrDefault(item => item.ThroneGrade == _throneGrade)
                   ?? Sh.Settings.Lottery.Types.ThroneLotteryPrizes.DefaultInstance;
        }

        public int EndTime { get; private set; }

        public bool IsFinished()
        {
            return GameTime.ServerTime >= EndTime;
        }

        public bool IsInitialized()
        {
            return _initialized;
        }
    }
}
