using Sh.ServerInteraction;

namespace Sh.Offers
{
    /// <summary>
    /// The news of a bought unit offer (training or potential); its texts take the unit from the
    /// offer's text parameters.
    /// </summary>
    public class OfferUnitMessage : OfferNewsMessage
    {
        public OfferUnitMessage(Offer offer, Notification notification, bool offerWasApplied)
            : base(offer, notification, offerWasApplied)
        {
        }
    }
}
