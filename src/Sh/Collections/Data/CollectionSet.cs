/*
 * Models one collection set: its collection groups, the quests built from its group reward
 * entries, and the collector pass settings used for the bonus chest and the purchase reward view.
 * Lookups by id scan the lists in order and return the first match. A missed lookup logs an error
 * and returns null, except GetGroup, which falls back to an empty group so its callers never
 * receive null. ContainsGroup uses the non-logging lookup so it can check for a group quietly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Collections.Data
{
    public class CollectionSet
    {
        private readonly ReadOnlyCollection<CollectionGroup> _groups;

        private readonly global::Sh.Settings.CollectionSet _data;
        private readonly ReadOnlyCollection<CollectionQuest> _quests;
        private readonly CollectorPassSettings _collectorPassSettings;

        public CollectionSet(
            global::Sh.Settings.CollectionSet data,
            ReadOnlyCollection<CollectionGroup> groups,
            CollectorPassSettings collectorsPass)
        {
            _groups = groups;
            _data = data;
            // One quest is created per group reward entry, in settings order, when the set is
            // built. GetQuests and GetQuest therefore always return these same instances.
            _quests = data.GroupRewardsList.Select(
                (reward, i) => new CollectionQuest(reward))
                .ToList().AsReadOnly();
            _collectorPassSettings = collectorsPass;
        }

        public int Id
        {
            get
            {
                return _data.Id;
            }
        }

        public ReadOnlyCollection<CollectionGroup> GetCollectionGroups()
        {
            return _groups;
        }

        /// <summary>
        /// The number of collections needed to earn the set's full progress reward.
        /// </summary>
        public int GetTotalCollectionsCountForFullReward()
        {
            return _data.ProgressReward.Progress;
        }

        public UniqueItemView GetFullRewardUniqueView()
        {
            return _data.ProgressReward.UniqueView;
        }

        /// <summary>
        /// Searches the groups and then each group's collections, returning the first collection
        /// whose id matches. Callers must handle null when no collection matches.
        /// </summary>
        public CardsCollection GetCollection(int collectionId)
        {
            for (var i = 0; i < _groups.Count; i++)
            {
                var group = _groups[i];
                for (var j = 0; j < group.GetCollections().Count; j++)
                {
                    if (group.GetCollections()[j].Id == collectionId)
                    {
                        return group.GetCollections()[j];
                    }
                }
            }

            Logger.ErrorFormat("CollectionSet.GetCollection no collection with id {0}", collectionId);
            return null;
        }

        /// <summary>
        /// The bonus chest comes from the shared collector pass settings, not from this set's own
        /// data.
        /// </summary>
        public global::Sh.Settings.Chest GetBonusChestForFullReward()
        {
            return DataHelper.Chests.GetChest(_collectorPassSettings.MainRewardAddititonalChestId);
        }

        /// <summary>
        /// Flattens groups, then collections, then cards. The query is deferred, so it walks the
        /// current collections each time it is enumerated.
        /// </summary>
        public IEnumerable<CollectionCard> GetAllCards()
        {
            return GetCollectionGroups().SelectMany((@group, i) => @group.GetCollections()).SelectMany((collection, i) => collection.GetCards());
        }

        public ReadOnlyCollection<CollectionQuest> GetQuests()
        {
            return _quests;
        }

        /// <summary>
        /// Returns the first quest with a matching id, or logs an error and returns null.
        /// </summary>
        public CollectionQuest GetQuest(int id)
        {
            for (var i = 0; i < _quests.Count; i++)
            {
                if (_quests[i].Id == id)
                {
                    return _quests[i];
                }
            }

            Logger.ErrorFormat("CollectionSet.GetQuest no quest with id {0}", id);
            return null;
        }

        /// <summary>
        /// Both harvest reasons map to the harvest message. Any other reason logs an error and also
        /// falls back to the harvest message, so the method never returns nothing by falling
        /// through.
        /// </summary>
        public NewsMessage GetRewardNewsDisplayMessage(
            RewardForCollectorsPassNotification.Types.Reason reason)
        {
            switch (reason)
            {
                case RewardForCollectorsPassNotification.Types.Reason.HARVEST_COLLECTION_WITH_COLLECTORS_PASS:
                case RewardForCollectorsPassNotification.Types.Reason.HARVEST_FULL_REWARD_WITH_COLLECTORS_PASS:
                    return _data.MessageForHarvestWithCollectorsPass;
                case RewardForCollectorsPassNotification.Types.Reason.PURCHASE_COLLECTORS_PASS:
                    return _data.MessageForPurchaseCollectorsPass;
                default:
                    Logger.Error("Collections.GetDisplay unknown switch");
                    return _data.MessageForHarvestWithCollectorsPass;
            }
        }

        /// <summary>
        /// A missing id returns a new empty group whose Id comes from the default settings and
        /// which holds no collections. Callers can use it, but it will not match a real group.
        /// </summary>
        public CollectionGroup GetGroup(int groupId)
        {
            var result = GetGroupSafe(groupId);
            if (result != null)
            {
                return result;
            }
            
            Logger.Error("CollectioNSet.GetGroup no group with id");
            return CollectionGroup.CreateEmpty();
        }

        /// <summary>
        /// Private lookup that returns null and logs nothing when no group matches.
        /// </summary>
        private CollectionGroup GetGroupSafe(int groupId)
        {
            for (var i = 0; i < _groups.Count; i++)
            {
                var group = _groups[i];
                if (group.Id == groupId)
                {
                    return group;
                }
            }

            return null;
        }

        public bool ContainsGroup(int groupId)
        {
            return GetGroupSafe(groupId) != null;
        }

        /// <summary>
        /// Comes from the collector pass purchase reward view, so every set sharing those settings
        /// returns the same icon.
        /// </summary>
        public string GetRewardForPurchaseIconName()
        {
            return _collectorPassSettings.RewardForPurchaseView.Icon;
        }

        public string GetLocalizedRewardForPurchaseDescription()
        {
            return Localization.Get(_collectorPassSettings.RewardForPurchaseView.Description);
        }
    }
}
