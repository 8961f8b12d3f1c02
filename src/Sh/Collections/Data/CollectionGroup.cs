/*
 * Wraps one settings collection group and its card collections, exposing the group's id, localized
 * name, colors and a rune reward lookup. The constructor gives each collection a reference back to
 * this group along with that collection's additional reward from the collector pass settings, so
 * the collections are set up as a side effect of building the group. CreateEmpty builds a
 * placeholder from default settings that has no collections.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Collections.Data
{
    public class CollectionGroup
    {
        private readonly ReadOnlyCollection<CardsCollection> _collections;

        private readonly global::Sh.Settings.CollectionGroup _data;

        public CollectionGroup(
            global::Sh.Settings.CollectionGroup data,
            ReadOnlyCollection<CardsCollection> collections,
            CollectorPassSettings collectorPassSettings)
        {
            _data = data;
            _collections = collections;
            // Each collection is matched to its reward entry by collection id. When several
            // entries share an id, FirstOrDefault takes the first one.
            for (var i = 0; i < _collections.Count; i++)
            {
                var rewardOption =
                    collectorPassSettings.CollectionsAdditonalRewardsList.FirstOrDefault(
                        reward => reward.CollectionId == _collections[i].Id);
                // A collection with no matching entry is still initialized, using the default
                // reward instance after an error is logged, so Init always receives a non-null
                // option.
                if (rewardOption == null)
                {
                    Logger.ErrorFormat(
                        "CollectionGroup.ctor no collector pass settings for collection {0}",
                        _collections[i].Id);
                    rewardOption = CollectorPassSettings.Types.HarvestCollectionAdditionalReward.DefaultInstance;
                }

                // Init receives this group before the constructor returns, so it sees the group
                // with _data and _collections already assigned.
                _collections[i].Init(this, rewardOption);
            }
        }

        public int Id
        {
            get
            {
                return _data.Id;
            }
        }

        public ReadOnlyCollection<CardsCollection> GetCollections()
        {
            return _collections;
        }

        public UnityEngine.Color GetBackgroundColor(float alpha)
        {
            return _data.BackgroundColor.ToUnityColor(alpha);
        }

        public string GetLocalizedName()
        {
            return Localization.Get(_data.Name);
        }

        public UnityEngine.Color GetTextColor()
        {
            return _data.TextColor.ToUnityColor();
        }

        /// <summary>
        /// The list is empty, so the constructor loop does nothing and no lookup runs against the
        /// default pass settings.
        /// </summary>
        public static CollectionGroup CreateEmpty()
        {
            return new CollectionGroup(
                global::Sh.Settings.CollectionGroup.DefaultInstance,
                new System.Collections.Generic.List<CardsCollection>().AsReadOnly(),
                CollectorPassSettings.DefaultInstance);
        }

        /// <summary>
        /// Checks the collections in order and returns the first RUNES_GEMS reward that the
        /// restricted extraction finds in a collection chest's reward pack. It returns null when no
        /// chest yields one, and also for an empty group.
        /// </summary>
        public global::Sh.Settings.Reward ExtractRuneReward()
        {
            for (var i = 0; i < _collections.Count; i++)
            {
                var chest = _collections[i].GetChest();
                var rewardPack = chest.RewardPackId;
                var type = global::Sh.Settings.Reward.Types.Type.RUNES_GEMS;
                var reward = Rewards.ChestContentInfoDialogLogic.ExtractRewardFromPackRestrictioned(
                    rewardPack,
                    type,
                    Rewards.ChestContentInfoDialogLogic.ModifyRestrictionsForRune);
                if (reward != null)
                {
                    return reward;
                }
            }

            return null;
        }

    }
}
