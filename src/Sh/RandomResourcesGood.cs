/*
 * Backs a random shop good that grants resources by turning the owner's reward pack into a flat
 * list of resource values, which then drives the displayed type, count and range. GetResources
 * resolves the pack once by its id and caches the result in _allResources. GetResourceType,
 * GetCount and GetFormattedRangeCount read only the first entry of that list.
 * GetResourcesFromRewardpack walks the pack recursively, following nested packs and pack
 * references. The info view opens a RandomResourcesInfoDialog with a resource info provider.
 */
using System;
using System.Collections.Generic;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh
{
    public class RandomResourcesGood : BaseRandomRewardImpl
    {
        public RandomResourcesGood(RandomRewardGoodEntity owner) : base(owner)
        {
        }

        /// <summary>
        /// Filled on the first GetResources call and reused afterwards, including the empty list
        /// cached when the pack is missing. Restriction results are therefore the ones seen at that
        /// first call.
        /// </summary>
        private List<ResourceValue> _allResources;

        public override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RandomResourcesInfoDialog>();
            dialog.Init(new PurchaseResourceInfoProvider(Owner));
            dialog.ShowPurchaseButton();
            return dialog;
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

        public ResourceType GetResourceType()
        {
            var resources = GetResources();
            return resources.Count > 0 ? resources[0].Type : ResourceType.NONE;
        }

        public override int GetCount()
        {
            var resources = GetResources();
            // With no entries the count falls back to 1, the same value the base class returns by
            // default.
            return resources.Count > 0 ? resources[0].Value : 1;
        }

        public string GetFormattedRangeCount()
        {
            var resources = GetResources();
            if (resources.Count <= 0)
            {
                return StringUtils.FormatInt(1);
            }

            var res = resources[0];

            // A random value shows as a range when its bounds differ: Min 5 and Max 10 give the
            // two formatted numbers joined by a hyphen, while equal bounds show a single number. A
            // value without a random part shows its fixed Value.
            if (res.HasValueRandom)
            {
                return res.ValueRandom.Min != res.ValueRandom.Max
                    ? $"{StringUtils.FormatInt(res.ValueRandom.Min)}-{StringUtils.FormatInt(res.ValueRandom.Max)}"
                    : StringUtils.FormatInt(res.ValueRandom.Min);
            }

            return StringUtils.FormatInt(res.Value);
        }

        private List<ResourceValue> GetResources()
        {
            if (_allResources != null)
            {
                return _allResources;
            }

            var rewardPack = DataHelper.RewardPacks.GetRewardPack(Owner.GetRewardPackId());

            if (rewardPack == null)
            {
                Logger.ErrorFormat("Bad settings for shop good random resources: {0}", Owner.GetShopGoodId());
                _allResources = new List<ResourceValue>();
                return _allResources;
            }

            _allResources = GetResourcesFromRewardpack(rewardPack.RewardPack);

            return _allResources;
        }

        private static List<ResourceValue> GetResourcesFromRewardpack(RewardPack rewardPack)
        {
            var allResources = new List<ResourceValue>();
            foreach (var reward in rewardPack.ElementsList)
            {
                // Elements flagged hidden are dropped together with any nested or referenced pack
                // they carry, because this check runs before the pack checks.
                if (reward.HasHideInInfo && reward.HideInInfo)
                {
                    continue;
                }

                if (!reward.RestrictionsNullOrEmpty)
                {
                    var r = new RestrictionsCollection(reward.RestrictionsList);
                    // Restrictions are evaluated in the simple context at collection time, and an
                    // element that fails them is skipped.
                    if(!r.Check(RestrictionContext.Simple))
                        continue;
                }
                
                // A nested pack or a pack reference is flattened in place, which keeps the order
                // of elements. An element with no pack, no reference and no reward adds nothing.
                if (reward.HasPack)
                {
                    allResources.AddRange(GetResourcesFromRewardpack(reward.Pack));
                    continue;
                }

                if (reward.HasPackRef)
                {
                    // A referenced pack id that does not resolve is logged and skipped, like
                    // the top-level lookup.
                    var refPack = DataHelper.RewardPacks.GetRewardPack(reward.PackRef.PackId);
                    if (refPack == null)
                    {
                        Logger.ErrorFormat("Bad reward pack reference for random resources: {0}", reward.PackRef.PackId);
                        continue;
                    }
                    allResources.AddRange(GetResourcesFromRewardpack(refPack.RewardPack));
                    continue;
                }

                // Only resource rewards contribute values; an element with any other reward type
                // is logged as an error and adds nothing.
                if (reward.HasReward && reward.Reward.Type == Reward.Types.Type.RESOURCES_REWARD)
                {
                    allResources.AddRange(reward.Reward.GetExtension(ResourcesReward.Ext).Resources.ValuesList);
                }
                else if (reward.HasReward && reward.Reward.Type != Reward.Types.Type.RESOURCES_REWARD)
                {
                    Logger.ErrorFormat("Wrong RandomResourceGood data: {0}", reward.Reward.Type);
                }
            }

            return allResources;
        }
    }
}
