/*
 * Extends AbstractTravelInfoController for an ordinary travel-map point, supplying its food price,
 * its enemy power and its boss reward chest; the base class covers the rest.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using Sh.Units.Power;

namespace Sh.UnityUI.Dialogs
{
    public class SimpleTravelInfoController : AbstractTravelInfoController
    {
        public SimpleTravelInfoController(TravelPoint point, int zoneId) : base(point, zoneId)
        {

        }

        public override ResourcesCollection GetTravelPrice()
        {
            // The price is recomputed from the travel map on every call rather than stored.
            return new ResourcesCollection(ResourceType.FOOD, Main.Instance.Session.TravelMap.GetTravelPrice(_point));
        }

        public override int CalculateEnemiesPower()
        {
            // Prefers the point's stored MobsPower when HasMobsPower is set. Otherwise it sums
            // PowerHelper.FromMob over the base class's mobs.
            return _point.HasMobsPower ? _point.MobsPower : _mobs.Sum(PowerHelper.FromMob);
        }

        public override bool NeedShowEmptyRoomNavigations()
        {
            return true;
        }

        public override bool NeedShowAnimatedChest()
        {
            IList<RewardInfoFromDescription> rewardList = Main.Instance.Session.TravelMap.PvE.GetBossRewardsForPoint(_point.Id);
            // The chest is shown only when the PvE boss reward list for this point is non-null and
            // non-empty.
            return rewardList != null && rewardList.Count > 0;
        }

        [CanBeNull]
        public override IList<RewardInfoFromDescription> GetBossRewardsList()
        {
            return Main.Instance.Session.TravelMap.PvE.GetBossRewardsForPoint(_point.Id);
        }
    }
}
