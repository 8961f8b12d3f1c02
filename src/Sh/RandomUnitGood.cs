/*
 * Backs a random shop good that grants a unit by deriving the set of possible units from the
 * owner's reward pack and showing their combined potential range. GetUnits resolves the pack once
 * and caches the flattened list, and GetUnitsFromRewardPack walks nested and referenced packs to
 * collect generated units. GetPotentialRange reduces that list to one range, which is also cached.
 * The info view opens a RandomUnitInfoDialog initialised with the owning entity.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh
{
    public class RandomUnitGood : BaseRandomRewardImpl
    {
        public RandomUnitGood(RandomRewardGoodEntity owner) : base(owner)
        {
        }

        private List<GeneratedUnit> _allUnits;
        /// <summary>
        /// Cached result of GetPotentialRange. The (0,0) range returned for an empty unit list is
        /// cached too, so it is not recomputed on later calls.
        /// </summary>
        private IntRange _potentialRange;

        public override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RandomUnitInfoDialog>();
            dialog.Init(Owner);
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

        public IntRange GetPotentialRange()
        {
            return _potentialRange ?? (_potentialRange = GetPotentialRangeFromUnits(GetUnits()));
        }

        /// <summary>
        /// Takes the smallest Min and the largest Max across all units, so the bounds can come from
        /// different units. Example: potentials [2,5] and [1,3] give [1,5].
        /// </summary>
        public IntRange GetPotentialRangeFromUnits(List<GeneratedUnit> units)
        {
            if (units.Count == 0)
            {
                Logger.Error("Units not found!");
                return new IntRange(0, 0);
            }

            // Seeding from the first unit avoids sentinel values; the loop then visits that unit
            // again, which cannot change either bound.
            var min = units[0].Potential.Min;
            var max = units[0].Potential.Max;
            foreach (var unit in units)
            {
                if (min > unit.Potential.Min)
                {
                    min = unit.Potential.Min;
                }

                if (max < unit.Potential.Max)
                {
                    max = unit.Potential.Max;
                }
            }

            return new IntRange(min, max);
        }

        private List<GeneratedUnit> GetUnits()
        {
            if (_allUnits != null)
            {
                return _allUnits;
            }

            // A missing pack is logged as a warning and cached as an empty list, which later makes
            // GetPotentialRange log an error and return (0,0).
            var rewardPack = DataHelper.RewardPacks.GetRewardPack(Owner.GetRewardPackId());

            if (rewardPack == null)
            {
                Logger.WarningFormat("Bad settings for shop good random unit: {0}", Owner.GetShopGoodId());
                _allUnits = new List<GeneratedUnit>();
                return _allUnits;
            }

            _allUnits = GetUnitsFromRewardPack(rewardPack.RewardPack);
            return _allUnits;
        }

        /// <summary>
        /// Same flattening rules as the resources variant: hidden and restricted elements are
        /// skipped together with their sub-packs, and referenced packs that do not resolve are skipped.
        /// </summary>
        private static List<GeneratedUnit> GetUnitsFromRewardPack(RewardPack rewardPack)
        {
            var allUnits = new List<GeneratedUnit>();
            foreach (var reward in rewardPack.ElementsList)
            {
                if (reward.HasHideInInfo && reward.HideInInfo)
                {
                    continue;
                }

                if (!reward.RestrictionsNullOrEmpty)
                {
                    var r = new RestrictionsCollection(reward.RestrictionsList);
                    if(!r.Check(RestrictionContext.Simple))
                        continue;
                }
                
                if (reward.HasPack)
                {
                    allUnits.AddRange(GetUnitsFromRewardPack(reward.Pack));
                    continue;
                }

                if (reward.HasPackRef)
                {
                    var refPack = DataHelper.RewardPacks.GetRewardPack(reward.PackRef.PackId);
                    if (refPack == null)
                    {
                        Logger.ErrorFormat("Bad reward pack reference for random units: {0}", reward.PackRef.PackId);
                        continue;
                    }
                    allUnits.AddRange(GetUnitsFromRewardPack(refPack.RewardPack));
                    continue;
                }

                // Each unit reward contributes the generated unit for its UnitRandom.UnitId. An id
                // that appears twice is added twice, which leaves the range unchanged.
                if (reward.HasReward && reward.Reward.Type == Reward.Types.Type.UNIT_REWARD)
                {
                    var unitId = reward.Reward.GetExtension(UnitReward.Ext).UnitRandom.UnitId;
                    allUnits.Add(DataHelper.GetGeneratedUnit(unitId));
                }
                else if (reward.HasReward && reward.Reward.Type != Reward.Types.Type.UNIT_REWARD)
                {
                    // Rewards of any other type are logged as errors and left out of the list.
                    Logger.ErrorFormat("Wrong RandomUnitGood data: {0}", reward.Reward.Type);
                }
            }

            return allUnits;
        }
    }
}
