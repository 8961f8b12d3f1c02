/*
 * Supplies the portal shop's goods from portal data. A good is visible only when the travel-map
 * portal reports its group as visible and the base checks also pass.
 */
using System.Collections.Generic;
using Sh.ServerInteraction.Commands;

namespace Sh
{
    public class PortalShop : BaseShop
    {
        public override List<IShopGoodEntity> GetShopGoods()
        {
            return DataHelper.Portal.GetShop().GetAllShopGoods();
        }

        public override bool IsShopGoodVisibleByCustomLogic(IShopGoodEntity shopGood)
        {
            return Main.Instance.Session.TravelMap.Portal.IsShopGroupVisible(shopGood.GetGroupId()) &&
                base.IsShopGoodVisibleByCustomLogic(shopGood);
        }

        
        /// <summary>
        /// Simple and auto-clicker purchases share the portal strategy; the other strategies come
        /// from BaseShop.
        /// </summary>
        public override IPurchaseStrategy CreateSimpleStrategy()
        {
            return PortalPurchaseStrategy.Instance;
        }

        public override IPurchaseStrategy CreateAutoClickerStrategy()
        {
            return PortalPurchaseStrategy.Instance;
        }
    }
}
