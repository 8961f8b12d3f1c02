namespace Sh.Offers
{
    /// <summary>
    /// Performs the real purchase for an offer.
    /// </summary>
    public interface IOfferPurchase
    {
        void Perform(RealPurchase price);
    }
}
