using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh
{
    /// <summary>
    /// Random equipment reward pack: one of the pack's items is given. Its info shows the rarity of
    /// the items, the stat values they require and how many gemstone slots they come with, as
    /// ranges over all the pack's items.
    /// </summary>
    public class RandomEquipmentGood : BaseRandomRewardImpl
    {
        private List<Equipment> _equipments;

        public RandomEquipmentGood(RandomRewardGoodEntity owner) : base(owner)
        {
        }

        public override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RandomEquipmentInfoDialog>();
            dialog.Init(RandomEquipmentViewDataFactory.CreateForShopGood(Owner));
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

        /// <summary>
        /// The rarity of the pack's first item (a pack holds items of one rarity).
        /// </summary>
        public Rarity GetRarity()
        {
            var equipments = GetEquipments();
            return equipments.Count > 0 ? equipments[0].Rarity : Rarity.COMMON;
        }

        public string GetRarityDescription()
        {
            return ChestRewardEquipment.GetLocalizedEquipmentDescription(GetRarity());
        }

        public Dictionary<UnitStat, IntRange> GetRequiredStatRanges()
        {
            return GetRequiredStatRangesFromEquipments(GetEquipments());
        }

        public IntRange GetGemstoneSlots()
        {
            return GetGemstoneSlotsFromEquipments(GetEquipments());
        }

        /// <summary>
        /// Per stat, the lowest and highest value the items' stat restrictions require (a random
        /// requirement counts with its whole range), e.g. items requiring 10 and 15..20 give 10..20.
        /// </summary>
        public static Dictionary<UnitStat, IntRange> GetRequiredStatRangesFromEquipments(List<Equipment> equipments)
        {
            var result = new Dictionary<UnitStat, IntRange>();
            foreach (var equipment in equipments)
            {
                foreach (var restriction in equipment.RestrictionsList.Where(r => r.Type == Restriction.Types.Type.UNIT_STAT))
                {
                    var stat = restriction.GetExtension(UnitStatRestriction.Ext);
                    var range = stat.HasRequiredValueRandom ? stat.RequiredValueRandom : new IntRange(stat.RequiredValue, stat.RequiredValue);
                    IntRange known;
                    result[stat.Stat] = result.TryGetValue(stat.Stat, out known)
                        ? new IntRange(System.Math.Min(known.Min, range.Min), System.Math.Max(known.Max, range.Max))
                        : range;
                }
            }
            return result;
        }

        /// <summary>
        /// The fewest and most gemstone slots the items can be generated with; 0..0 when none gets
        /// slots.
        /// </summary>
        public static IntRange GetGemstoneSlotsFromEquipments(List<Equipment> equipments)
        {
            var ranges = equipments.Where(equipment => equipment.HasGemstoneSlotGenerationRuleId)
                .Select(equipment => DataHelper.Gemstones.GetGemstoneSlotsCount(equipment.GemstoneSlotGenerationRuleId))
                .Where(range => range != null)
                .ToList();
            return ranges.Count == 0 ? new IntRange(0, 0) : new IntRange(ranges.Min(r => r.Min), ranges.Max(r => r.Max));
        }

        /// <summary>
        /// The equipment items of the pack, pack references followed, hidden elements skipped.
        /// </summary>
        private List<Equipment> GetEquipments()
        {
            if (_equipments != null)
            {
                return _equipments;
            }

            _equipments = new List<Equipment>();
            var rewardPack = DataHelper.RewardPacks.GetRewardPack(Owner.GetRewardPackId());
            if (rewardPack == null)
            {
                Logger.WarningFormat("Bad settings for shop good random equipment: {0}", Owner.GetShopGoodId());
                return _equipments;
            }

            AddEquipments(rewardPack.RewardPack, _equipments);
            return _equipments;
        }

        private static void AddEquipments(RewardPack rewardPack, List<Equipment> equipments)
        {
            foreach (var element in rewardPack.ElementsList)
            {
                if (element.HasHideInInfo && element.HideInInfo)
                {
                    continue;
                }

                if (element.HasPackRef)
                {
                    var refPack = DataHelper.RewardPacks.GetRewardPack(element.PackRef.PackId);
                    if (refPack == null)
                    {
                        Logger.WarningFormat("Bad reward pack reference for random equipment: {0}", element.PackRef.PackId);
                        continue;
                    }
                    AddEquipments(refPack.RewardPack, equipments);
                }
                else if (element.HasPack)
                {
                    AddEquipments(element.Pack, equipments);
                }
                else if (element.HasReward && element.Reward.Type == Reward.Types.Type.EQUIPMENT_REWARD)
                {
                    var equipment = DataHelper.EquipmentData.GetEquipment(element.Reward.GetExtension(ServerInteraction.EquipmentReward.Ext).Equipment.EquipmentId);
                    if (equipment != null)
                    {
                        equipments.Add(equipment);
                    }
                }
            }
        }
    }
}
