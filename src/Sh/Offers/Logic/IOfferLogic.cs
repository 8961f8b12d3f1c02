/*
 * Behaviour for one kind of offer, applied to an Offer record: a custom death check, applying to
 * the location, UI rewards for a completed flag, custom page display, optional text parameters, a
 * creation hook and news message building.
 */
using System.Collections.Generic;
using Sh.News;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Offer;

namespace Sh.Offers.Logic
{
    public interface IOfferLogic
    {
        bool IsDeadByCustomLogic(Offer offer);

        void ApplyOnLocation(Offer offer);

        IList<Reward> GetRewardsForUi(Offer offer, bool completed);

        bool ShouldApplyImmediately();

        void ShowCustomInPage(Offer offer, OfferDescriptionPage page);

        object[] GetOptionalTextParams(Offer offer);

        void OnCreateOffer(Offer offer);

        INewsMessage CreateNewsMessage(Offer offer, Notification notification, bool offerWasApplied);
    }
}
