using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Shop.ShopGoods
{
    /// <summary>
    /// What a purchase dialog shows of an auto clicker good: how long it works and its icon.
    /// </summary>
    public interface IAutoClickerGoodViewData
    {
        int WorkingSeconds { get; }

        string Icon { get; }
    }

    /// <summary>
    /// Auto clicker view data of a reward list good: the auto clicker reward it gives and the
    /// good's auto clicker view (icon), when it has one. Whether the good has a real-money price
    /// does not change what is shown.
    /// </summary>
    public class AutoClickerViewDataFromReward : IAutoClickerGoodViewData
    {
        private readonly AutoClickerReward _reward;
        private readonly RewardListGoodViewAutoClicker _view;

        public AutoClickerViewDataFromReward(AutoClickerReward reward, RewardListGoodViewAutoClicker view, bool withoutRealPrice)
        {
            _reward = reward;
            _view = view;
        }

        public int WorkingSeconds
        {
            get { return _reward.WorkingSeconds; }
        }

        public string Icon
        {
            get { return _view != null && _view.HasIcon ? _view.Icon : string.Empty; }
        }
    }
}
