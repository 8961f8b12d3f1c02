using Sh.Settings;

namespace Sh.Offers
{
    /// <summary>
    /// An offer shown in the normal shop as a good of its own (the offer display's shop good):
    /// it costs the offer's real-money price, and buying it buys the offer.
    /// </summary>
    public class OfferShopGoodEntity : BaseShopGoodEntity<ShopGood, OfferShopGoodEntity>
    {
        private Offer _offer;

        public OfferShopGoodEntity()
        {
        }

        public OfferShopGoodEntity(Offer offer, ShopGood shopGood)
        {
            _offer = offer;
            Init(shopGood, ShopManager.GetShop<NormalShop>());
        }

        protected override ShopGood GetExtension(ShopGood shopGood)
        {
            return shopGood;
        }

        protected override IPurchaseAction CreatePurchaseAction()
        {
            return new PurchaseAction(_offer);
        }

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.Diamond;
        }

        public override int GetCount()
        {
            return 1;
        }

        public override bool ContainsResources(ResourceType resourceType)
        {
            return false;
        }

        public override RealPurchase GetRealPurchase()
        {
            return _offer.GetPurchase();
        }

        private class PurchaseAction : Sh.PurchaseAction
        {
            private readonly Offer _offer;

            public PurchaseAction(Offer offer)
            {
                _offer = offer;
            }

            public override void SendPurchaseToServer()
            {
                _offer.Purchase();
            }

            public override void ApplyChangesAfterPurchase()
            {
            }
        }
    }
}
