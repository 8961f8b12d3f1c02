/*
 * Wraps an equipment reward for chest displays. The constructor resolves the equipment from the
 * reward's extension, merging accepts only rewards of the same equipment, and the view shows the
 * rarity with the range. The sort weight comes from the rarity, and no ranged slot builder is
 * made.
 */
namespace Sh.Rewards
{
    using Settings;
    using UnityEngine;
    using UnityUI;

    /// <summary>
    /// An equipment item a chest gives (a fixed or a random one), told by its rarity; items of the
    /// same equipment merge.
    /// </summary>
    public class EquipmentChestReward : BaseChestReward
    {
        private readonly Reward _reward;

        public Equipment Equipment { get; private set; }

        public EquipmentChestReward(Reward reward)
        {
            _reward = reward;
            var extension = reward.GetExtension(Sh.ServerInteraction.EquipmentReward.Ext);
            // A random-equipment entry takes precedence: its EquipmentId is used whenever
            // HasEquipmentRandom is set, and the fixed equipment's otherwise.
            int equipmentId = extension.HasEquipmentRandom ? extension.EquipmentRandom.EquipmentId : extension.Equipment.EquipmentId;
            Equipment = DataHelper.EquipmentData.GetEquipment(equipmentId);
        }

        public Rarity GetRarity()
        {
            return Equipment.Rarity;
        }

        public override BaseChestReward Clone()
        {
            // The constructor does not set range, so the current range is copied onto the clone.
            var clone = new EquipmentChestReward(_reward);
            clone.range = range;
            return clone;
        }

        public override bool CanMerge(BaseChestReward other)
        {
            var same = other as EquipmentChestReward;
            return base.CanMerge(other) && same != null && same.Equipment.Id == Equipment.Id;
        }

        public override Reward.Types.Type GetRewardType()
        {
            return Reward.Types.Type.EQUIPMENT_REWARD;
        }

        public override GameObject CreateView(GameObject prefab, bool optional)
        {
            GameObject go = Object.Instantiate(prefab);
            var view = go.GetComponent<ChestRewardEquipment>();
            if (view != null)
            {
                view.Init(GetRarity(), range.ToDisplayString());
            }

            return go;
        }

        public override int GetSortWeight()
        {
            // The Rarity enum value is added, so a value of 3 gives 9403; equipment weights stay
            // below premium's 9500 while that value is under 100.
            return 9400 + (int) GetRarity();
        }

        public override int GetCrusadeSortWeight()
        {
            return GetSortWeight();
        }

        /// <summary>
        /// No ranged slot: it is shown as its line only.
        /// </summary>
        protected override BaseRangedRewardBuilder CreateRangedBuilder()
        {
            return null;
        }

        public override bool ShouldBeSingleLineInChest()
        {
            return true;
        }
    }
}
