using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// Which of a festival shop's goods are on offer now: the server's state names the simple,
    /// exclusive and rotated goods of the current group; other festival goods are hidden and cannot
    /// be bought (the group's exclusive goods too, unless the state lists them). The rotated goods'
    /// cooldowns go on to the shop's rotated goods.
    /// </summary>
    public sealed class FestivalGoodsShopBehaviour : BaseShopBehaviour
    {
        private readonly RotatedGoodShopBehaviour _rotatedGoods;
        private readonly HashSet<int> _allGoodIds = new HashSet<int>();
        private readonly HashSet<int> _currentGoodIds = new HashSet<int>();

        public FestivalGoodsShopBehaviour(IShop shop, ShopEventsDispatcher.Mutable eventsDispatcher, RotatedGoodShopBehaviour rotatedGoods)
            : base(shop, eventsDispatcher)
        {
            _rotatedGoods = rotatedGoods;
        }

        public void SetAllGoods(IEnumerable<IShopGoodEntity> goods)
        {
            _allGoodIds.Clear();
            _allGoodIds.UnionWith(goods.Select(good => good.GetId().AsInt()));
        }

        public void SetCurrentGoods(FestivalShopContentState state, IEnumerable<IShopGoodEntity> exclusiveGoods)
        {
            _currentGoodIds.Clear();
            _currentGoodIds.UnionWith(state.SimpleShopGoodIdsList);
            _currentGoodIds.UnionWith(state.ExclusiveShopGoodIdsList);
            _currentGoodIds.UnionWith(state.PeriodicGoodsList.Select(entry => entry.ShopGoodId));
            _rotatedGoods.SetCurrentGoods(state.PeriodicGoodsList);
        }

        public override void OnRecreateSession()
        {
            _currentGoodIds.Clear();
        }

        public override void UpdateGameTime()
        {
        }

        public override bool CanPerformPurchase(IShopGoodEntity shopGood)
        {
            return IsVisibleShopGood(shopGood);
        }

        public override void PurchaseCompleted(IShopGoodEntity shopGood)
        {
        }

        public override bool IsVisibleShopGood(IShopGoodEntity shopGood)
        {
            int id = shopGood.GetId().AsInt();
            return !_allGoodIds.Contains(id) || _currentGoodIds.Contains(id);
        }
    }
}
