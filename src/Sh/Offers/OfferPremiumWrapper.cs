using Sh.ServerInteraction;

namespace Sh.Offers
{
    /// <summary>
    /// The active offer that gives a premium account, with its premium reward.
    /// </summary>
    public class OfferPremiumWrapper
    {
        public OfferPremiumWrapper(IOffer offer, PremiumReward premium)
        {
            Offer = offer;
            Premium = premium;
        }

        public IOffer Offer { get; private set; }

        public PremiumReward Premium { get; private set; }
    }
}
