using System.Collections.ObjectModel;

namespace Sh.Collections.Data
{
    /// <summary>
    /// One collection of a set: its cards, the chest its harvest gives, its group, and the bonus
    /// the collectors pass adds to its harvest.
    /// </summary>
    public class CardsCollection
    {
        private readonly global::Sh.Settings.Collection _data;
        private readonly ReadOnlyCollection<CollectionCard> _cards;
        private global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward _additionalReward;

        public CardsCollection(global::Sh.Settings.Collection data, ReadOnlyCollection<CollectionCard> cards)
        {
            _data = data;
            _cards = cards;
        }

        /// <summary>
        /// Binds the collection to its group; the group calls it once when it is built.
        /// </summary>
        public void Init(CollectionGroup group, global::Sh.Settings.CollectorPassSettings.Types.HarvestCollectionAdditionalReward additionalReward)
        {
            Group = group;
            _additionalReward = additionalReward;
        }

        public int Id
        {
            get { return _data.Id; }
        }

        public int ChestId
        {
            get { return _data.RewardChestId; }
        }

        public CollectionGroup Group { get; private set; }

        public ReadOnlyCollection<CollectionCard> GetCards()
        {
            return _cards;
        }

        public global::Sh.Settings.Chest GetChest()
        {
            return DataHelper.Chests.GetChest(ChestId);
        }

        public string GetLocalizedName()
        {
            return Localization.Get(_data.Name);
        }

        public int GetAdditionalRewardPackId()
        {
            return _additionalReward.AdditionalRewardPackId;
        }

        public string GetAdditionalRewardIconName()
        {
            return _additionalReward.AdditionalRewardView.Icon;
        }
    }
}
