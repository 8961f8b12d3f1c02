/*
 * Provides one lazily created, shared purchase handler that starts a real-money buy by wrapping
 * the given price in a BuyableOfferWrapper for MRGSWrapper.Buy.
 */
using JetBrains.Annotations;

namespace Sh.Offers
{
    public class DefaultOfferPurchase : IOfferPurchase
    {
        private static DefaultOfferPurchase _instance;

        private DefaultOfferPurchase()
        {
        }

        public static DefaultOfferPurchase Instance
        {
            [NotNull]
            get { return _instance ?? (_instance = new DefaultOfferPurchase()); }
        }

        public void Perform(RealPurchase price)
        {
            MRGSWrapper.Buy(new BuyableOfferWrapper(price));
        }
    }
}
