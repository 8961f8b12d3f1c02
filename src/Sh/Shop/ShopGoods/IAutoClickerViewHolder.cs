namespace Sh.Shop.ShopGoods
{
    /// <summary>
    /// A good that can describe the auto clicker it gives.
    /// </summary>
    public interface IAutoClickerViewHolder
    {
        IAutoClickerGoodViewData GetAutoClickerViewData();
    }
}
