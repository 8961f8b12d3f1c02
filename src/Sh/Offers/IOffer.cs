/*
 * A purchasable offer built on offer page content. It exposes its id, activation time and
 * RealPurchase, and it may return a fake shop good or a news message; either result can be null.
 * It also decides whether it auto-applies and whether it auto-shows in a dialog.
 */
using JetBrains.Annotations;
using Sh.News;
using Sh.ServerInteraction;
using Sh.UnityUI.Offer;

namespace Sh.Offers
{
    public interface IOffer : IOfferPageContent
    {
        int GetId();

        int GetActivationTime();

        RealPurchase GetPurchase();

        [CanBeNull]
        IShopGoodEntity GetFakeShopGood();

        [CanBeNull]
        INewsMessage GetNewsMessage(Notification notification, bool offerWasApplied);

        bool ShouldAutoApply();

        void Apply();

        bool CanAutoShowInDialog();

        OfferShopDiamondModifier GetShopDiamondModifier(int diamondId);

        string GetCloseConfirmIcon();

        void Purchase();
    }

    /// <summary>
    /// Lets an offer name its own prefab path for custom display.
    /// </summary>
    public interface IOfferCustomDisplayData
    {
        string GetPrefabPath();
    }
}
