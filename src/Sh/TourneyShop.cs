/*
 * Serves the tourney shop from tourney data and requests its state and refreshes of replaceable
 * goods through TourneyCommands. It also tracks whether a refresh is still pending.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Tourney;
using Sh.ServerInteraction.Commands;

namespace Sh
{
    public class TourneyShop : BaseShop
    {
        /// <summary>
        /// Set to true by RequestRefreshReplaceableGood and stays true until OnResponse is called.
        /// </summary>
        public bool IsWaitForUpdate { get; private set; }

        public GeneratedEquipmentGoods GeneratedEquipmentGoods { get; } = new GeneratedEquipmentGoods();

        public ReplaceableGoods ReplaceableGoods { get; } = new ReplaceableGoods();

        public bool ContainsAvailableShopGoodWithResource(ResourceType resourceType)
        {
            // False when the shop is empty or when every good holding the resource is hidden.
            return GetShopGoods().Any(good => good.IsVisibleGood() && good.ContainsResources(resourceType));
        }
        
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

        public void RequestRefreshReplaceableGood()
        {
            IsWaitForUpdate = true;
            TourneyCommands.RequestRefreshReplaceableGoodsInTourneyShop();
        }

        /// <summary>
        /// Only the simple strategy is overridden here; the other strategies come from BaseShop.
        /// </summary>
        public override IPurchaseStrategy CreateSimpleStrategy()
        {
            return TourneyPurchaseStrategy.Instance;
        }
    }
}
