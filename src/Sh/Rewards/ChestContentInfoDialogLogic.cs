/*
 * Computes what a reward pack can yield for display, and answers lookups over packs. ProcessPack
 * first filters the pack's elements through GetRewards (hidden flags, restrictions, premium and
 * rune handling). It then recursively turns each nested or referenced pack into RewardsInfoData
 * and splits rewards into a definitely list and a probably list with combined ranges. Elements
 * with no weight or weight 0 count as always granted, while weighted elements count as
 * alternatives. The extraction helpers walk packs depth first for the first matching reward, and
 * the Get…FromRewardPack helpers flatten equipment, gemstones or resource types out of nested
 * packs.
 */
namespace Sh.Rewards
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Settings;
    using UnityEngine;
    using UnityUI;
    using Logger = Utils.Log.Logger;

    public static class ChestContentInfoDialogLogic
    {
        public static RewardsInfoData ProcessPack(RewardPack rewardPack, bool premiumEnabled = false, ChestContentLogicContext logicContext = null)
        {
            // A null context falls back to the shared default, and the same context is passed down
            // to every nested pack.
            ChestContentLogicContext context = logicContext ?? ChestContentLogicContext.Default;
            List<RewardElement> rewards = GetRewards(rewardPack, premiumEnabled, context);
            List<KeyValuePair<RewardElement, RewardsInfoData>> infos = new List<KeyValuePair<RewardElement, RewardsInfoData>>();
            foreach (RewardElement element in rewards)
            {
                bool hasPack = element.HasPack;
                bool hasPackRef = element.HasPackRef;
                if (hasPack || hasPackRef)
                {
                    // An inline pack takes precedence. A pack reference is resolved through
                    // DataHelper and processed with the same flags, so the result for a nested
                    // pack has already been combined.
                    RewardsInfoData rewardsInfoData = hasPack ? ProcessPack(element.Pack, premiumEnabled, context) : ProcessPack(DataHelper.RewardPacks.GetRewardPack(element.PackRef.PackId).RewardPack, premiumEnabled, context);
                    infos.Add(new KeyValuePair<RewardElement, RewardsInfoData>(element, rewardsInfoData));
                }
                else
                {
                    // A plain element becomes its own RewardsInfoData, so the passes below treat
                    // leaves and nested packs alike.
                    RewardsInfoData rewardsInfoData = new RewardsInfoData();
                    rewardsInfoData.AddRewardElement(element);
                    infos.Add(new KeyValuePair<RewardElement, RewardsInfoData>(element, rewardsInfoData));
                }
            }

            RewardsInfoData packRewards = new RewardsInfoData();
            if (infos.Count == 0)
            {
                // With no visible elements, the result is returned with both lists empty.
                return packRewards;
            }

            KeyValuePair<RewardElement, RewardsInfoData> first = infos.First();
            // Candidates are taken from the first element only; they are tested below against the
            // weighted elements.
            List<BaseChestReward> sure = first.Value.definitelyRewards;
            List<BaseChestReward> definitelyRewards = new List<BaseChestReward>();
            // Every definite reward of a weightless element is certain. Only the first instance of
            // each mergeable kind is kept as a representative, and its range is recomputed further
            // down.
            foreach (KeyValuePair<RewardElement, RewardsInfoData> keyValuePair in infos)
            {
                if (keyValuePair.Key.HasWeight && keyValuePair.Key.Weight != 0)
                {
                    continue;
                }

                foreach (BaseChestReward defRew in keyValuePair.Value.definitelyRewards)
                {
                    if (definitelyRewards.Any(item => item.CanMerge(defRew)))
                    {
                        continue;
                    }

                    definitelyRewards.Add(defRew);
                }
            }

            foreach (BaseChestReward rew in sure)
            {
                // count grows only for weighted elements. It can reach infos.Count only when every
                // element is weighted and each one holds a reward mergeable with rew, in which
                // case rew is certain whichever alternative is picked. If any element is
                // weightless, the condition cannot hold.
                int count = 0;
                foreach (KeyValuePair<RewardElement, RewardsInfoData> keyValuePair in infos)
                {
                    if (!keyValuePair.Key.HasWeight || keyValuePair.Key.Weight == 0)
                    {
                        continue;
                    }

                    // Only wraps the CanMerge test against the current rew.
                    bool WILL_BE_CREATED_ON_HEAP(BaseChestReward item)
                    {
                        return item.CanMerge(rew);
                    }

                    if (keyValuePair.Value.definitelyRewards.Any(WILL_BE_CREATED_ON_HEAP))
                    {
                        count++;
                    }
                }

                if (count == infos.Count && !definitelyRewards.Any(item => item.CanMerge(rew)))
                {
                    definitelyRewards.Add(rew);
                }
            }

            // Anything from any element, definite or probable, that neither list covers yet
            // becomes a possible reward, again with one representative per kind.
            List<BaseChestReward> probablyRewards = new List<BaseChestReward>();

            foreach (KeyValuePair<RewardElement, RewardsInfoData> keyValuePair in infos)
            {
                foreach (BaseChestReward rew in keyValuePair.Value.definitelyRewards)
                {
                    if (definitelyRewards.Any(item => item.CanMerge(rew)) ||
                        probablyRewards.Any(item => item.CanMerge(rew)))
                    {
                        continue;
                    }

                    probablyRewards.Add(rew);
                }

                foreach (BaseChestReward rew in keyValuePair.Value.probablyRewards)
                {
                    if (definitelyRewards.Any(item => item.CanMerge(rew)) ||
                        probablyRewards.Any(item => item.CanMerge(rew)))
                    {
                        continue;
                    }

                    probablyRewards.Add(rew);
                }
            }

            foreach (BaseChestReward bcr in definitelyRewards)
            {
                // noWeight sums the certain amounts; weight spans the alternatives and adds the
                // probable amounts.
                Range noWeight = new Range();
                Range weight = new Range();

                // смотрим сколько def в weight и сколько prob, суммируем
                foreach (KeyValuePair<RewardElement, RewardsInfoData> keyValuePair in infos)
                {
                    // если награда в элементе with weight
                    // то учитываем меньше
                    Range def = keyValuePair.Value.GetRange(true, bcr);
                    if (!def.Empty())
                    {
                        if (!keyValuePair.Key.HasWeight || keyValuePair.Key.Weight == 0) // without weight
                        {
                            // Every weightless element is granted, so their amounts add up.
                            noWeight += def;
                        }
                        else
                        {
                            // Only one weighted alternative is taken, so the spread runs from the
                            // lowest From to the highest To rather than being a sum.
                            weight = !weight.Empty()
                                ? new Range(Mathf.Min(weight.From, def.From), Mathf.Max(weight.To, def.To))
                                : def;
                        }
                    }

                    Range prob = keyValuePair.Value.GetRange(false, bcr);
                    if (!prob.Empty())
                    {
                        // Probable amounts are added to both bounds of the weighted span.
                        weight = !weight.Empty() ? new Range(weight.From + prob.From, weight.To + prob.To) : prob;
                    }
                }

                // The stored entry is a clone, so assigning its range leaves the representative
                // taken from a nested result unchanged.
                BaseChestReward newReward = bcr.Clone();
                // When there is a certain part, the weighted part can add nothing or up to its
                // maximum. Example: a weightless [10, 10] and weighted alternatives [5, 5] and
                // [20, 20] make weight [5, 20], so the result is [10, 30]. Without a certain part,
                // the weighted range is used as it is.
                newReward.range = !noWeight.Empty() ? noWeight + new Range(0, weight.To) : weight;
                packRewards.definitelyRewards.Add(newReward);
            }

            foreach (BaseChestReward bcr in probablyRewards)
            {
                Range noWeightFirst = new Range();
                Range noWeightProb = new Range();
                Range weight = new Range();

                // смотрим сколько def в weight и сколько prob, суммируем
                foreach (KeyValuePair<RewardElement, RewardsInfoData> keyValuePair in infos)
                {
                    // Same weightless test as above: no weight, or weight 0.
                    bool weightless = !keyValuePair.Key.HasWeight || keyValuePair.Key.Weight == 0;

                    // если награда в элементе with weight
                    // то учитываем меньше
                    Range def = keyValuePair.Value.GetRange(true, bcr);
                    if (!def.Empty())
                    {
                        if (weightless) // without weight
                        {
                            noWeightFirst += def;
                        }
                        else
                        {
                            weight = !weight.Empty()
                                ? new Range(Mathf.Min(weight.From, def.From), Mathf.Max(weight.To, def.To))
                                : def;
                        }
                    }

                    Range prob = keyValuePair.Value.GetRange(false, bcr);
                    if (!prob.Empty())
                    {
                        if (weightless)
                        {
                            // For probable amounts of weightless elements, From is the smallest
                            // single From and To is the sum of all the Tos, so [2, 4] and [3, 5]
                            // give [2, 9].
                            noWeightProb = !noWeightProb.Empty()
                                ? new Range(Mathf.Min(noWeightProb.From, prob.From), noWeightProb.To + prob.To)
                                : prob;
                        }
                        else
                        {
                            weight = !weight.Empty()
                                ? new Range(Mathf.Min(weight.From, prob.From), Mathf.Max(weight.To, prob.To))
                                : prob;
                        }
                    }
                }

                BaseChestReward newReward = bcr.Clone();
                // Continuing the example with a weighted definite [1, 1] and a weighted probable
                // [6, 8]: weight is [1, 8], and the total is [0, 0] + [2, 9] + [1, 8] = [3, 17].
                newReward.range = noWeightFirst + noWeightProb + weight;
                packRewards.probablyRewards.Add(newReward);
            }

            // Rewards whose range came out as [0, 0] count as absent and are dropped.
            packRewards.definitelyRewards.RemoveAll(item => item.range.Empty());
            packRewards.probablyRewards.RemoveAll(item => item.range.Empty());
            return packRewards;
        }

        public static bool ChestContainsResourceType(int chestId, ResourceType resourceType)
        {
            // Looks the chest up by id and delegates to the overload below.
            return ChestContainsResourceType(DataHelper.Chests.GetChest(chestId), resourceType);
        }

        public static bool ChestContainsResourceType(Chest chest, ResourceType resourceType)
        {
            if (chest == null)
            {
                Logger.Error("ChestContainsResourceType.ChestContentInfoDialogLogic no chest");
                return false;
            }

            // The pack id comes from the chest definition. If there is no pack, the chest cannot
            // contain the type.
            RewardPack rewardPack = DataHelper.RewardPacks.GetRewardPack(chest.RewardPackId).RewardPack;
            if (rewardPack == null)
            {
                return false;
            }

            // Premium-only elements are excluded here because premiumEnabled is false.
            RewardsInfoData packInfoData = ProcessPack(rewardPack, false, ChestContentLogicContext.Default);

            foreach (BaseChestReward baseChestReward in packInfoData.definitelyRewards)
            {
                var resChestReward = baseChestReward as ResourcesChestReward;
                if (resChestReward == null)
                {
                    continue;
                }

                if (resChestReward.GetResourceType() == resourceType)
                {
                    return true;
                }
            }

            // Possible rewards count too, so a chance of getting the resource is enough to return
            // true.
            foreach (BaseChestReward baseChestReward in packInfoData.probablyRewards)
            {
                var resChestReward = baseChestReward as ResourcesChestReward;
                if (resChestReward == null)
                {
                    continue;
                }

                if (resChestReward.GetResourceType() == resourceType)
                {
                    return true;
                }
            }

            return false;
        }

        private static List<RewardElement> GetRewards(RewardPack rewardPack, bool premiumEnabled, ChestContentLogicContext context)
        {
            List<RewardElement> result = new List<RewardElement>();
            foreach (RewardElement rewardElement in rewardPack.ElementsList)
            {
                // Elements flagged as hidden never appear, whatever their restrictions.
                if (rewardElement.HasHideInInfo && rewardElement.HideInInfo)
                {
                    continue;
                }

                bool skipThis = false;
                // Restriction checks are skipped entirely when the context asks for that, and an
                // element with no restrictions always passes.
                if (!rewardElement.RestrictionsNullOrEmpty && !context.SkipResrictionsCheck)
                {
                    IList<Restriction> restrictions = ModifyRestrictions(rewardElement.RestrictionsList, context);
                    // A PREMIUM restriction hides the element unless premiumEnabled is set. When
                    // it is set, that restriction is dropped and only the remaining ones are
                    // checked.
                    bool premiumResCollection = restrictions.Any(restriction => restriction.Type == Restriction.Types.Type.PREMIUM);
                    if (premiumResCollection)
                    {
                        if (premiumEnabled)
                        {
                            IEnumerable<Restriction> restrictionsWithoutPremium =
                                restrictions.Where(restriction => restriction.Type != Restriction.Types.Type.PREMIUM);
                            Sh.Restrictions.RestrictionsCollection restrictionsCollection =
                                new Sh.Restrictions.RestrictionsCollection(restrictionsWithoutPremium);
                            if (!restrictionsCollection.Check(Sh.Restrictions.Context.RestrictionContext.Simple))
                            {
                                skipThis = true;
                            }
                        }
                        else
                        {
                            skipThis = true;
                        }
                    }
                    else
                    {
                        Sh.Restrictions.RestrictionsCollection restrictionsCollection =
                            new Sh.Restrictions.RestrictionsCollection(restrictions);
                        if (!restrictionsCollection.Check(Sh.Restrictions.Context.RestrictionContext.Simple))
                        {
                            skipThis = true;
                        }
                    }
                }

                if (skipThis)
                {
                    continue;
                }

                result.Add(rewardElement);
            }

            return result;
        }

        private static IList<Restriction> ModifyRestrictions(IList<Restriction> baseRestrictions, ChestContentLogicContext context)
        {
            // With ForceShowRunes, rune and collection-group restrictions are removed before
            // checking, so elements gated by them are shown anyway.
            return context.ForceShowRunes ? ModifyRestrictionsForRune(baseRestrictions) : baseRestrictions;
        }

        public static IList<Restriction> ModifyRestrictionsForRune(IEnumerable<Restriction> baseRestrictions)
        {
            // Returns a new list and leaves the input as it is.
            return baseRestrictions.Where(r =>
                    r.Type != Restriction.Types.Type.HAS_RUNE && r.Type != Restriction.Types.Type.COLLECTIONS_COUNT_IN_GROUP)
                .ToList();
        }

        public static Reward ExtractRewardFromPackRestrictioned(
            int rewardPackId,
            Reward.Types.Type rewardType,
            System.Func<IEnumerable<Restriction>, IList<Restriction>> restrictionsModifier)
        {
            // An element with no restrictions passes without calling the modifier; otherwise the
            // modified set must pass the simple context check. The first reward of the requested
            // type in depth-first order is returned, or null if there is none.
            return ExtractRewardFromPack(rewardPackId, reward => reward.Type == rewardType,
                collection =>
                    {
                        if (collection.Count == 0)
                        {
                            return true;
                        }

                        IList<Restriction> restrictions = restrictionsModifier(collection);
                        Sh.Restrictions.RestrictionsCollection restrictionsCollection =
                            new Sh.Restrictions.RestrictionsCollection(restrictions);
                        return restrictionsCollection.Check(Sh.Restrictions.Context.RestrictionContext.Simple);
                    });
        }

        public static Reward ExtractFirstRewardFromPack(int rewardPackId)
        {
            // Same walk, but any reward matches, so this returns the first reward whose own
            // element and enclosing elements pass their restrictions.
            return ExtractRewardFromPack(rewardPackId, reward => true,
                collection => collection.Count == 0 || new Sh.Restrictions.RestrictionsCollection(collection).Check(Sh.Restrictions.Context.RestrictionContext.Simple));
        }

        private static Reward ExtractRewardFromPack(
            int rewardPackId,
            System.Func<Reward, bool> rewardPredicate,
            System.Func<ReadOnlyCollection<Restriction>, bool> restrictionsPredicate)
        {
            ReusableRewardPack rewardPack = DataHelper.RewardPacks.GetRewardPack(rewardPackId);
            // An unknown pack id yields null without walking anything.
            if (rewardPack == null)
            {
                return null;
            }

            return RecursivelyExtractRewardFromPack(rewardPack.RewardPack.ElementsList, rewardPredicate, restrictionsPredicate);
        }

        private static Reward RecursivelyExtractRewardFromPack(
            ReadOnlyCollection<RewardElement> rewardPackElementsList,
            System.Func<Reward, bool> rewardPredicate,
            System.Func<ReadOnlyCollection<Restriction>, bool> restrictionsPredicate)
        {
            for (int i = 0; i < rewardPackElementsList.Count; i++)
            {
                RewardElement element = rewardPackElementsList[i];
                // A failing element is skipped together with any pack it holds, so restrictions on
                // a parent element also gate its children.
                if (!restrictionsPredicate(element.RestrictionsList))
                {
                    continue;
                }

                // Within one element, the order is its own reward, then the referenced pack, then
                // the inline pack. The first non-null hit ends the whole search.
                if (element.HasReward && rewardPredicate(element.Reward))
                {
                    return element.Reward;
                }

                if (element.HasPackRef)
                {
                    ReusableRewardPack pack = DataHelper.RewardPacks.GetRewardPack(element.PackRef.PackId);
                    // A reference to a pack that cannot be found is skipped, and the walk
                    // continues with the next element.
                    if (pack == null)
                    {
                        continue;
                    }

                    Reward fromElements = RecursivelyExtractRewardFromPack(pack.RewardPack.ElementsList, rewardPredicate, restrictionsPredicate);
                    if (fromElements != null)
                    {
                        return fromElements;
                    }
                }

                if (element.HasPack && element.Pack != null)
                {
                    Reward fromChildPack = RecursivelyExtractRewardFromPack(element.Pack.ElementsList, rewardPredicate, restrictionsPredicate);
                    if (fromChildPack != null)
                    {
                        return fromChildPack;
                    }
                }
            }

            return null;
        }

        public static List<Equipment> GetEquipmentsFromRewardPack(RewardPack rewardPack)
        {
            List<Equipment> equipments = new List<Equipment>();
            foreach (RewardElement rewardElement in rewardPack.ElementsList)
            {
                if (rewardElement.HasHideInInfo && rewardElement.HideInInfo)
                {
                    continue;
                }

                // Same visibility rules as GetRewards but without premium or rune handling: every
                // restriction must pass.
                if (!rewardElement.RestrictionsNullOrEmpty && !new Sh.Restrictions.RestrictionsCollection(rewardElement.RestrictionsList).Check(Sh.Restrictions.Context.RestrictionContext.Simple))
                {
                    continue;
                }
                // The branches are exclusive, so an element with an inline pack is not also
                // scanned for a reference or a reward. Results are appended in element order, with
                // nested results placed where their element stands.
                if (rewardElement.HasPack)
                {
                    equipments.AddRange(GetEquipmentsFromRewardPack(rewardElement.Pack));
                }
                else if (rewardElement.HasPackRef)
                {
                    equipments.AddRange(GetEquipmentsFromRewardPack(DataHelper.RewardPacks.GetRewardPack(rewardElement.PackRef.PackId).RewardPack));
                }
                else if (rewardElement.HasReward && rewardElement.Reward.Type == Reward.Types.Type.EQUIPMENT_REWARD)
                {
                    int equipmentId =
                        rewardElement.Reward.GetExtension<Sh.ServerInteraction.EquipmentReward>(
                            Sh.ServerInteraction.EquipmentReward.Ext)
                        .EquipmentRandom.EquipmentId;
                    equipments.Add(DataHelper.EquipmentData.GetEquipment(equipmentId));
                }
                else if (rewardElement.HasReward && rewardElement.Reward.Type != Reward.Types.Type.EQUIPMENT_REWARD)
                {
                    Logger.ErrorFormat("Wrong RandomEquipmentGood data: {0}", rewardElement.Reward.Type);
                }
            }

            return equipments;
        }

        public static List<Gemstone> GetGemstonesFromRewardPack(RewardPack rewardPack)
        {
            List<Gemstone> gemstones = new List<Gemstone>();
            foreach (RewardElement rewardElement in rewardPack.ElementsList)
            {
                if (rewardElement.HasHideInInfo && rewardElement.HideInInfo)
                {
                    continue;
                }

                if (!rewardElement.RestrictionsNullOrEmpty && !new Sh.Restrictions.RestrictionsCollection(rewardElement.RestrictionsList).Check(Sh.Restrictions.Context.RestrictionContext.Simple))
                {
                    continue;
                }
                if (rewardElement.HasPack)
                {
                    gemstones.AddRange(GetGemstonesFromRewardPack(rewardElement.Pack));
                }
                else if (rewardElement.HasPackRef)
                {
                    gemstones.AddRange(GetGemstonesFromRewardPack(DataHelper.RewardPacks.GetRewardPack(rewardElement.PackRef.PackId).RewardPack));
                }
                else if (rewardElement.HasReward && rewardElement.Reward.Type == Reward.Types.Type.GEMSTONE_REWARD)
                {
                    int gemstoneId =
                        rewardElement.Reward.GetExtension<Sh.ServerInteraction.GemstoneReward>(
                                Sh.ServerInteraction.GemstoneReward.Ext)
                            .Gemstone.GemstoneId;
                    gemstones.Add(DataHelper.Gemstones.GetGemstone(gemstoneId));
                }
                else if (rewardElement.HasReward && rewardElement.Reward.Type != Reward.Types.Type.GEMSTONE_REWARD)
                {
                    Logger.ErrorFormat("Wrong RandomGemstone data: {0}", rewardElement.Reward.Type);
                }
            }

            return gemstones;
        }

        public static ResourceType GetResourceTypeFromRewardPack(RewardPack rewardPack)
        {
            // Used as a set of types: keys are written with value 0, and only the key count
            // matters.
            ResourcesCollection resourceTypes = ResourcesCollection.CreateEmpty();
            foreach (RewardElement rewardElement in rewardPack.ElementsList)
            {
                if (rewardElement.HasHideInInfo && rewardElement.HideInInfo)
                {
                    continue;
                }

                if (!rewardElement.RestrictionsNullOrEmpty && !new Sh.Restrictions.RestrictionsCollection(rewardElement.RestrictionsList).Check(Sh.Restrictions.Context.RestrictionContext.Simple))
                {
                    continue;
                }

                if (rewardElement.HasPack)
                {
                    // A nested pack contributes the single type it resolves to.
                    ResourceType resource = GetResourceTypeFromRewardPack(rewardElement.Pack);
                    resourceTypes[resource] = 0;
                }
                else if (rewardElement.HasPackRef)
                {
                    ResourceType resource = GetResourceTypeFromRewardPack(DataHelper.RewardPacks.GetRewardPack(rewardElement.PackRef.PackId).RewardPack);
                    resourceTypes[resource] = 0;
                }
                else if (rewardElement.HasReward && rewardElement.Reward.Type == Reward.Types.Type.RESOURCES_REWARD)
                {
                    Sh.ServerInteraction.ResourcesReward resourcesReward =
                        rewardElement.Reward.GetExtension<Sh.ServerInteraction.ResourcesReward>(
                            Sh.ServerInteraction.ResourcesReward.Ext);
                    foreach (Settings.Resources.Types.ResourceValue resourceValue in resourcesReward.Resources.ValuesList)
                    {
                        resourceTypes[resourceValue.Type] = 0;
                    }
                }
                else if (rewardElement.HasReward && rewardElement.Reward.Type != Reward.Types.Type.RESOURCES_REWARD)
                {
                    Logger.ErrorFormat("Wrong RandomResources data: {0}", rewardElement.Reward.Type);
                }
            }

            // Anything other than exactly one distinct type is logged, and the first key is still
            // returned.
            if (resourceTypes.Count != 1)
            {
                Logger.Error("Wrong random resource reward pack. Only one resource type expected!");
            }

            return resourceTypes.First().Key;
        }
    }
}
