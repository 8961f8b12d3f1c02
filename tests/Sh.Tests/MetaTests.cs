using System;
using System.Linq;
using Sh;
using Sh.Checkers;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// Shop, restrictions and checkers: the rules purchases and locked features rest on; chest
    /// content and trophies.
    /// </summary>
    public class MetaTests
    {
        /// <summary>A purse of the test's own, holding fixed amounts.</summary>
        private sealed class Purse : ILocationResourcesContext
        {
            private readonly ResourcesCollection _held;

            public Purse(ResourcesCollection held)
            {
                _held = held;
            }

            public bool HasEnoughResource(ResourceType resType, int amount) => _held.Opt(resType, 0) >= amount;
            public bool HasEnoughResources(ResourcesCollection price) => price.All(p => HasEnoughResource(p.Key, p.Value));
            public bool HasEnoughPlaceForAllResources(ResourcesCollection insufficient) => true;
            public ResourcesCollection GetInsufficientResources(ResourcesCollection price) => price - _held;
            public int GetResource(ResourceType resType) => _held.Opt(resType, 0);
            public void BuyResources(ResourcesCollection resources) { }
            public void DeltaResources(ResourcesCollection resources) { }
            public void OpenShop(Action callback) { }
            public bool IsOwnerResourceAvailable(ResourceType resType) => true;
        }

        [Fact]
        public void PurchaseCheckRefusesWhenResourcesAreShort()
        {
            var price = new ResourcesCollection(ResourceType.DIAMOND, 50);

            var shortCase = CheckerCaseFactory.CreateForHasEnoughResources(new Purse(new ResourcesCollection(ResourceType.DIAMOND, 30)), price, null);
            Assert.False(ComplexChecker.Check(shortCase));
            Assert.Equal("LID.Rooms.Purchase.Failed.Resources", ComplexChecker.GetRestrictMessage(shortCase));

            var enoughCase = CheckerCaseFactory.CreateForHasEnoughResources(new Purse(new ResourcesCollection(ResourceType.DIAMOND, 50)), price, null);
            Assert.True(ComplexChecker.Check(enoughCase));
            Assert.Null(ComplexChecker.GetRestrictMessage(enoughCase));
        }

        [Fact]
        public void RestrictionsLockUntilTheirCheckPassesAndNegateInverts()
        {
            var locked = new RestrictionsCollection(new Restriction(Restriction.Types.Type.ALWAYS_FALSE, null, "short", "LID.Locked"));
            var unlocked = new RestrictionsCollection(new Restriction(Restriction.Types.Type.ALWAYS_FALSE, true, "short", "LID.Locked"));

            Assert.False(locked.Check(RestrictionContext.Simple));
            RestrictionsResult<string> result = locked.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple);
            Assert.False(result);
            Assert.Equal(new[] { "LID.Locked" }, result.NotCompletedData.ToArray());

            Assert.True(unlocked.Check(RestrictionContext.Simple));
            Assert.True(unlocked.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple));
        }

        [Fact]
        public void ResourcesFromSettingsAddUpAndInvertIntoAPayment()
        {
            var data = new Settings.Resources(new[]
            {
                new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 20),
                new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 5),
            });

            var price = ResourcesCollection.CreateFromData(data);
            Assert.Equal(25, price[ResourceType.DIAMOND]);
            Assert.Equal(-25, price.Invert()[ResourceType.DIAMOND]);
            Assert.Equal(0, price.Opt(ResourceType.FOOD, 0));
            Assert.True((price - price).IsEmpty());
        }

        [Fact]
        public void ChestContentMergesAmountsOfTheSameResourceOnly()
        {
            var diamonds = new Sh.Rewards.ResourcesChestReward(new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 10));
            var moreDiamonds = new Sh.Rewards.ResourcesChestReward(new Settings.Resources.Types.ResourceValue(ResourceType.DIAMOND, 20));
            var food = new Sh.Rewards.ResourcesChestReward(new Settings.Resources.Types.ResourceValue(ResourceType.FOOD, 5));

            Assert.True(diamonds.TryMerge(moreDiamonds));
            Assert.Equal(30, diamonds.range.From);
            Assert.Equal(30, diamonds.range.To);
            Assert.False(diamonds.TryMerge(food));
        }

        [Fact]
        public void TrophyStateFromServerFillsPedestalsAndNewTrophies()
        {
            var manager = new Sh.Trophy.TrophyManager();
            manager.Init(new Sh.ServerInteraction.TrophiesInfo(
                new[]
                {
                    new Sh.ServerInteraction.TrophyEntry(7, 1, 100, 3, false, null),
                    new Sh.ServerInteraction.TrophyEntry(8, 2, 90, 10, true, null),
                },
                new[]
                {
                    new Sh.ServerInteraction.TrophiesInfo.Types.PedestalEntry(1, 8, true),
                    new Sh.ServerInteraction.TrophiesInfo.Types.PedestalEntry(2, null, false),
                }));

            Assert.True(manager.HasTrophyOnPedestal(8));
            Assert.False(manager.Pedestals[2].IsOpen);
            Assert.True(manager.HasNewTrophies());
            Assert.Equal(new[] { 7 }, manager.GetTrophiesToOpen().Select(t => t.Id).ToArray());
        }

        [Fact]
        public void RealMoneyPurchaseIsAnsweredUnpaid()
        {
            bool delivered = false;
            MRGSWrapper.PurchasesPaid = false;

            MRGSWrapper.Buy(new BuyablePresentWrapper(new RealPurchase("sku.present", null, null, 0.99f), () => delivered = true));

            Assert.False(delivered);
            Assert.False(ShopManager.DiamondPurchaseInProgress);
        }
    }
}
