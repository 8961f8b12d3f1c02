/*
 * Models a shop good whose reward is random and hands the type-specific behaviour to a strategy
 * object chosen by the good's reward type. BaseRandomRewardImpl defines the hooks and defaults,
 * with one subclass per reward type and EmptyRandomReward as the fallback. RandomRewardGoodEntity
 * builds its strategy lazily on first access and forwards info dialogs, counts, the buy component
 * type and purchase completion to it. It also exposes the settings fields, such as name, pack id
 * and reward type, that the strategies read back through Owner.
 */
using System;
using Sh.Settings;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh
{
    public abstract class BaseRandomRewardImpl
    {
        protected readonly RandomRewardGoodEntity Owner;

        public abstract IPurchaseInfoDialog ShowDefaultPurchaseInfo();

        public abstract void PerformCompletePurchase();

        public abstract void NotifyAboutPortalPurchase();

        public abstract void NotifyAboutNormalPurchase();

        protected BaseRandomRewardImpl(RandomRewardGoodEntity owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Subclasses may override these defaults: a random reward is bought through
        /// BuyShopGoodEntityComponent and counts as one item.
        /// </summary>
        public virtual Type GetTypeOfBuyComponent()
        {
            return typeof(BuyShopGoodEntityComponent);
        }

        public virtual int GetCount()
        {
            return 1;
        }
    }

    /// <summary>
    /// Fallback for unrecognised reward types: it returns null instead of an info dialog and does
    /// nothing on purchase.
    /// </summary>
    public class EmptyRandomReward : BaseRandomRewardImpl
    {
        public EmptyRandomReward(RandomRewardGoodEntity owner) : base(owner)
        {
        }

        public override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            return null;
        }

        public override void PerformCompletePurchase()
        {
        }

        public override void NotifyAboutPortalPurchase()
        {
        }

        public override void NotifyAboutNormalPurchase()
        {
        }
    }

    public class RandomRewardGoodEntity : BaseShopGoodEntity<RandomRewardGood, RandomRewardGoodEntity>
    {
        private BaseRandomRewardImpl _impl;

        /// <summary>
        /// Created once on first access from ShopGoodExtension.RewardType and then reused, so later
        /// reads of the reward type do not change the strategy. Unknown types log a warning and get
        /// EmptyRandomReward.
        /// </summary>
        private BaseRandomRewardImpl Impl

        {
            get
            {
                if (_impl != null)
                {
                    return _impl;
                }
                
                switch (ShopGoodExtension.RewardType)
                {
                    case Reward.Types.Type.EQUIPMENT_REWARD:
                        _impl = new RandomEquipmentGood(this);
                        break;
                    case Reward.Types.Type.UNIT_REWARD:
                        _impl = new RandomUnitGood(this);
                        break;
                    case Reward.Types.Type.RESOURCES_REWARD:
                        _impl = new RandomResourcesGood(this);
                        break;
                    case Reward.Types.Type.GEMSTONE_REWARD:
                        _impl = new RandomGemstoneGood(this);
                        break;
                    default:
                        Logger.WarningFormat("Unknown random reward type: {0}", ShopGoodExtension.RewardType);
                        _impl = new EmptyRandomReward(this);
                        break;
                }

                return _impl;
            }
        }

        /// <summary>
        /// A direct cast: asking for a type that does not match the chosen strategy throws
        /// InvalidCastException.
        /// </summary>
        public T As<T>() where T : BaseRandomRewardImpl
        {
            return (T) Impl;
        }

        protected override IPurchaseAction CreatePurchaseAction()
        {
            return new PurchaseAction(this);
        }

        protected override RandomRewardGood GetExtension(ShopGood shopGood)
        {
            return shopGood.GetExtension(RandomRewardGood.Ext);
        }

        /// <summary>
        /// Delegates to the strategy so each reward type can choose its own buy component.
        /// </summary>
        protected override Type GetTypeOfBuyComponent()
        {
            return Impl.GetTypeOfBuyComponent();
        }

        protected override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            return Impl.ShowDefaultPurchaseInfo();
        }

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.RandomReward;
        }

        public override int GetCount()
        {
            return Impl.GetCount();
        }

        public override bool ContainsResources(ResourceType resourceType)
        {
            // The reward type test runs first, so the cast to RandomResourcesGood only happens
            // when Impl was built as one. Only the first listed resource is compared.
            return GetRewardType() == Reward.Types.Type.RESOURCES_REWARD
                   && As<RandomResourcesGood>().GetResourceType() == resourceType;
        }

        public string GetName()
        {
            return Localization.Get(ShopGoodExtension.Name);
        }

        public string GetDescription(params object[] args)
        {
            // args are passed through to Localization.Get to format the description.
            return Localization.Get(ShopGoodExtension.Description, args);
        }

        public string GetIcon()
        {
            return ShopGoodExtension.Icon;
        }

        public int GetShopGoodId()
        {
            return ShopGood.Id;
        }

        public int GetRewardPackId()
        {
            return ShopGoodExtension.RewardPackId;
        }

        public Reward.Types.Type GetRewardType()
        {
            return ShopGoodExtension.RewardType;
        }

        /// <summary>
        /// Purchase hooks forward to the strategy: completion maps to PerformCompletePurchase, and
        /// the notification step calls NotifyAboutPortalPurchase, not NotifyAboutNormalPurchase.
        /// </summary>
        private class PurchaseAction : Sh.PurchaseAction
        {
            private readonly RandomRewardGoodEntity _shopGood;

            public PurchaseAction(RandomRewardGoodEntity shopGood)
            {
                _shopGood = shopGood;
            }

            public override void SendPurchaseToServer()
            {
            }

            public override void ApplyChangesAfterPurchase()
            {
                _shopGood.Impl.PerformCompletePurchase();
            }

            public override void NotifyAboutPurchase()
            {
                _shopGood.Impl.NotifyAboutPortalPurchase();
            }
        }
    }
}
