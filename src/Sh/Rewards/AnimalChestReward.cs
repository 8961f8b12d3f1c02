/*
 * Chest reward entries for an animal and for an auto clicker, each built from a server Reward by
 * reading its typed extension. Both plug into BaseChestReward: they report their reward type,
 * return a fixed sort weight that is reused for crusade sorting, ask to be shown on a single chest
 * line, and instantiate a prefab and initialise its view component. Merging is narrowed beyond the
 * base type check, to equal animal ids or equal auto clicker ids, so TryMerge only sums ranges of
 * the same item. The animal reward keeps the base default range, while the auto clicker range
 * holds its working seconds.
 */
namespace Sh.Rewards
{
    using System;
    using Settings;
    using UnityEngine;
    using UnityUI;
    using Logger = Utils.Log.Logger;

    public class AnimalChestReward : BaseChestReward
    {
        /// <summary>
        /// Identifies the animal. It is the only extra state, and it drives both merging and the
        /// view.
        /// </summary>
        private readonly int _animalId;

        public AnimalChestReward(Reward reward)
        {
            Sh.ServerInteraction.AnimalReward extension = reward.GetExtension<Sh.ServerInteraction.AnimalReward>(Sh.ServerInteraction.AnimalReward.Ext);
            this._animalId = extension.AnimalId;
        }

        /// <summary>
        /// Used by Clone. The copy starts with the base default range [1, 1] rather than this
        /// instance's range, because only the id is passed.
        /// </summary>
        private AnimalChestReward(int animalId)
        {
            this._animalId = animalId;
        }

        public override BaseChestReward Clone()
        {
            return new AnimalChestReward(_animalId);
        }

        public override int GetSortWeight()
        {
            return 9900;
        }

        protected override BaseRangedRewardBuilder CreateRangedBuilder()
        {
            Logger.Warning("AnimalChestReward.CreateRangedBuilder not implemented");
            return null;
        }

        public override bool ShouldBeSingleLineInChest()
        {
            return true;
        }

        public override int GetCrusadeSortWeight()
        {
            return GetSortWeight();
        }

        public override bool CanMerge(BaseChestReward other)
        {
            if (!base.CanMerge(other))
            {
                return false;
            }

            // A different class with the same reward type still fails here. Equal ids are
            // required, so distinct animals are listed separately.
            var other1 = other as AnimalChestReward;
            return other1 != null && other1._animalId == _animalId;
        }

        public override Reward.Types.Type GetRewardType()
        {
            return Reward.Types.Type.ANIMAL_REWARD;
        }

        public override GameObject CreateView(GameObject prefab, bool optional)
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            ChestRewardAnimal chestRewardAnimal = go.GetComponent<ChestRewardAnimal>();
            chestRewardAnimal.Init(_animalId);
            return go;
        }

        public override string ToString()
        {
            return base.ToString() + " animalId: " + _animalId;
        }
    }

    public class AutoClickerChestReward : BaseChestReward
    {
        private readonly Reward _reward;
        private readonly Sh.ServerInteraction.AutoClickerReward _concreteReward;

        public AutoClickerChestReward(Reward reward)
        {
            _reward = reward;
            _concreteReward =
                reward.GetExtension<Sh.ServerInteraction.AutoClickerReward>(
                    Sh.ServerInteraction.AutoClickerReward.Ext);
            // A single-value range of working seconds: 3600 becomes [3600, 3600]. Merging adds
            // such ranges together.
            range = new Range(_concreteReward.WorkingSeconds);
        }

        public override BaseChestReward Clone()
        {
            // Rebuilding from the stored Reward resets range to the extension's seconds, so the
            // current range is copied afterwards to keep any merged total.
            AutoClickerChestReward clone = new AutoClickerChestReward(_reward);
            clone.range = range;
            return clone;
        }

        public override int GetSortWeight()
        {
            return 9700;
        }

        public override int GetCrusadeSortWeight()
        {
            return GetSortWeight();
        }

        protected override BaseRangedRewardBuilder CreateRangedBuilder()
        {
            Logger.Warning("AutoClickerChestReward.CreateRangedBuilder not implemented");
            return null;
        }

        public override bool ShouldBeSingleLineInChest()
        {
            return true;
        }

        public override GameObject CreateView(GameObject prefab, bool optional)
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            Sh.UnityUI.ChestRewardWithText reward = go.GetComponent<Sh.UnityUI.ChestRewardWithText>();
            if (reward != null)
            {
                // Each bound is turned from seconds into whole days and never goes below 1. For
                // example, 3600 s gives 0.04, which rounds to 0 and shows as 1; 259200 s gives
                // exactly 3.
                Sh.Rewards.Range durationInDays = this.range.Modify(durationInSeconds => Mathf.Max(1, Mathf.RoundToInt(durationInSeconds / 86400f)));
                reward.Init(Localization.Get(
                    "LID.ChestReward.AutoClickerDaysAmount", durationInDays.ToDisplayString()));
            }
            else
            {
                Logger.Error("AutoClickerChestReward.CreateView no ChestRewardWithText");
            }

            return go;
        }

        public override Reward.Types.Type GetRewardType()
        {
            return Reward.Types.Type.AUTO_CLICKER_REWARD;
        }

        public override bool CanMerge(BaseChestReward other)
        {
            if (!base.CanMerge(other))
            {
                return false;
            }

            AutoClickerChestReward _other = other as AutoClickerChestReward;
            if (_other == null)
            {
                return false;
            }

            // Compared through the extension stored at construction rather than through the Reward
            // object.
            return _other._concreteReward.AutoClickerId == _concreteReward.AutoClickerId;
        }
    }
}
