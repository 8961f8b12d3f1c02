using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Offers
{
    /// <summary>
    /// An offer standing in for a diamond good of the shop (the one its display replaces): the
    /// diamonds among its rewards come on top of the good's own, as a first-payment bonus.
    /// </summary>
    public class OfferShopDiamondModifier
    {
        private readonly Offer _offer;

        public OfferShopDiamondModifier(Offer offer)
        {
            _offer = offer;
        }

        public int GetBonusDiamonds()
        {
            return _offer.GetRewardsForUi(false)
                .Where(reward => reward.Type == Reward.Types.Type.RESOURCES_REWARD)
                .Sum(reward => ResourcesCollection.CreateFromData(reward.GetExtension(ResourcesReward.Ext).Resources).Opt(ResourceType.DIAMOND, 0));
        }
    }
}
