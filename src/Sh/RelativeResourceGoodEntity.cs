/*
 * Shop good that sells a chosen amount of one resource type for diamonds, and it provides no
 * purchase action object. TryCompletePurchase prices the amount, checks the diamond balance, sends
 * the buy command and notifies the shop manager.
 */
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils;

namespace Sh
{
    public class RelativeResourceGoodEntity : BaseShopGoodEntity<RelativeResourceGood, RelativeResourceGoodEntity>
    {
        private Chest _chest;

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.RelativeChest;
        }

        public override int GetCount()
        {
            return 1;
        }

        public override bool ContainsResources(ResourceType resourceType)
        {
            return ShopGoodExtension.ResourceType == resourceType;
        }

        public override bool HasInfoButton()
        {
            return false;
        }

        public bool HasPlaceForResources()
        {
            // Missing entries default to 0, so a resource with no recorded max reports no room.
            // Example: current 900 and max 1000 give true, while 1000 and 1000 give false.
            var currAmount = Game.Instance.Location.OurResources.Current.Opt(ShopGoodExtension.ResourceType, 0);
            var maxAmount = Game.Instance.Location.OurResources.Max.Opt(ShopGoodExtension.ResourceType, 0);

            return currAmount < maxAmount;
        }

        protected override IPurchaseAction CreatePurchaseAction()
        {
            return null;
        }

        protected override RelativeResourceGood GetExtension(ShopGood shopGood)
        {
            return shopGood.GetExtension(RelativeResourceGood.Ext);
        }

        public bool TryCompletePurchase(RelativeResourceGood.Types.Percentage percentage, int resourceCount)
        {
            // The diamond price depends on the resource type, the requested count and the player's
            // throne room grade.
            var price = MoneyUtils.GetDiamondsToBuyResources(ShopGoodExtension.ResourceType, resourceCount,
                Main.Instance.Session.Owner.ThroneRoomGrade);
            var priceChecker = CheckerCaseFactory.CreateForHasEnoughResources(new ResourcesCollection(ResourceType.DIAMOND, price));
            // If diamonds are short, the checker shows its dialog with a retry callback that
            // re-runs this method with the same arguments. This call then returns false without
            // sending anything.
            var hasEnoughMoney = ComplexChecker.CheckAndShowDialog(priceChecker, () => TryCompletePurchase(percentage, resourceCount));
            if (!hasEnoughMoney)
            {
                return false;
            }

            BuyRelativeResourceCommand.Send(ShopGood, percentage, resourceCount);
            ShopManager.NewGoods.Purchased(this);
            ShopManager.ShopGoodPurchaseComplete(this);

            return true;
        }

        public RelativeResourceGood GetRelativeResourceGood()
        {
            return ShopGoodExtension;
        }
    }
}
