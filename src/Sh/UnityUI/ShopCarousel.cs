using System.Collections.Generic;
using System.Linq;

namespace Sh.UnityUI
{
    /// <summary>
    /// The shop's carousel of goods: one card per good of the shown category.
    /// </summary>
    public class ShopCarousel : BaseCarousel<ShopCarouselData, ShopGoodCommon>
    {
        public void Init(IList<IShopGoodEntity> shopGoods)
        {
            Init(shopGoods.Select(shopGood => new ShopCarouselData(shopGood)).ToList());
        }

        public IEnumerable<ShopGoodCommon> GetVisibleShopGoods()
        {
            return GetVisibleItems();
        }

        /// <summary>
        /// Scrolls to the card of the good with the same id, if the category shows it.
        /// </summary>
        public void ScrollTo(IShopGoodEntity shopGood)
        {
            ScrollToItem(data => data.ShopGood != null && data.ShopGood.GetId() == shopGood.GetId(), false);
        }
    }
}
