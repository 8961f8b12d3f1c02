using Sh.Offers.Logic;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.Offers
{
    /// <summary>
    /// Builds an offer from its server state: the settings by the state's offer id and the logic by
    /// the settings' type. Unknown ids and types give null.
    /// </summary>
    public class OfferFactory
    {
        public Offer Create(OfferState state)
        {
            Settings.Offer settings = DataHelper.Offers.GetById(state.OfferId);
            if (settings == null)
                return null;

            IOfferLogic logic = GetLogic(settings.Type);
            if (logic == null)
            {
                Logger.ErrorFormat("OfferFactory: no logic for offer type {0}", settings.Type);
                return null;
            }

            return new Offer(settings, state, logic);
        }

        private static IOfferLogic GetLogic(Settings.Offer.Types.Type type)
        {
            switch (type)
            {
                case Settings.Offer.Types.Type.REWARDS:
                    return OfferRewardsLogic.Instance;
                case Settings.Offer.Types.Type.TRAIN_UNIT_FOR_EQUIPMENT:
                    return OfferTrainUnitForEquipmentLogic.Instance;
                case Settings.Offer.Types.Type.UPGRADE_SETTLER_POTENTIAL:
                    return OfferUpgradeSettlerPotentialLogic.Instance;
                default:
                    return null;
            }
        }
    }
}
