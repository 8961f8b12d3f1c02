using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// Goods sold in limited numbers, for all players together and for this player, as the
    /// server's shop state counts what is left of them. A good that has run out under either limit
    /// cannot be bought; buying one takes one from both counts here until the next state.
    /// </summary>
    public sealed class LimitedGoodShopBehaviour : BaseShopBehaviour
    {
        private readonly Dictionary<int, int> _globalLeft = new Dictionary<int, int>();
        private readonly Dictionary<int, int> _playerLeft = new Dictionary<int, int>();

        public LimitedGoodShopBehaviour(IShop shop, ShopEventsDispatcher.Mutable eventsDispatcher) : base(shop, eventsDispatcher)
        {
        }

        public void Init(IList<ShopGoodCountEntry> globalCounts, IList<ShopGoodCountEntry> playerCounts)
        {
            Fill(_globalLeft, globalCounts);
            Fill(_playerLeft, playerCounts);
        }

        private static void Fill(Dictionary<int, int> left, IList<ShopGoodCountEntry> counts)
        {
            left.Clear();
            foreach (var entry in counts)
            {
                left[entry.ShopGoodId] = entry.Count;
            }
        }

        public override void OnRecreateSession()
        {
            _globalLeft.Clear();
            _playerLeft.Clear();
        }

        public override void UpdateGameTime()
        {
        }

        public override bool CanPerformPurchase(IShopGoodEntity shopGood)
        {
            return HasLeft(_globalLeft, shopGood) && HasLeft(_playerLeft, shopGood);
        }

        public override void PurchaseCompleted(IShopGoodEntity shopGood)
        {
            TakeOne(_globalLeft, shopGood);
            TakeOne(_playerLeft, shopGood);
        }

        public override bool IsVisibleShopGood(IShopGoodEntity shopGood)
        {
            return true;
        }

        private static bool HasLeft(Dictionary<int, int> left, IShopGoodEntity shopGood)
        {
            int count;
            return !left.TryGetValue(shopGood.GetId().AsInt(), out count) || count > 0;
        }

        private static void TakeOne(Dictionary<int, int> left, IShopGoodEntity shopGood)
        {
            int id = shopGood.GetId().AsInt();
            if (left.ContainsKey(id))
            {
                left[id]--;
            }
        }
    }
}
