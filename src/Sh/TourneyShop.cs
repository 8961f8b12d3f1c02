using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;

namespace Sh
{
    /// <summary>
    /// Tourney shop: its state comes from the server, and replaceable goods can be refreshed on
    /// request.
    /// </summary>
    public class TourneyShop : BaseShop
    {
        /// <summary>
        /// True from a refresh request until OnResponse is called. No timeout resets it.
        /// </summary>
        public bool IsWaitForUpdate { get; private set; }
        
        public void OnResponse()
        {
            IsWaitForUpdate = false;
        }

        public override List<IShopGoodEntity> GetShopGoods()
        {
            return DataHelper.Tourney.GetShop().GetAllShopGoods();
        }

        public override void RequestState(System.Action<BaseResponse> onResult)
        {
            TourneyCommands.RequestShop(onResult);
        }

        /// <summary>
        /// Sets the wait flag before sending, so a response cannot arrive and be cleared ahead of
        /// it.
        /// </summary>
        public void RequestRefreshReplaceableGood()
        {
            IsWaitForUpdate = true;
            TourneyCommands.RequestRefreshReplaceableGoodsInTourneyShop();
        }

        public override IPurchaseStrategy CreateSimpleStrategy()
        {
            return TourneyPurchaseStrategy.Instance;
        }
    }
}
