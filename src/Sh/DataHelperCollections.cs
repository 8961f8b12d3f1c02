/*
 * Builds collection sets from three settings sections read through the shared lazy reader, and
 * caches every built set and card so repeated lookups return the same objects. SetDataReader has
 * to come before any lookup. Clear drops the readers' data and both caches, so the next lookup
 * builds from the new settings.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Collections.Data;
using Sh.Utils.Log;

namespace Sh
{
    /// <summary>
    /// The collection sets of the settings package.
    /// </summary>
    public class DataHelperCollections : IDataHelperElement
    {
        private readonly IMessagesDictionary<Settings.CollectionSet> _sets;
        private readonly IMessagesDictionary<Settings.CollectionCardSettings> _cards;
        private readonly IMessagesCollection<Settings.CollectorPassSettings> _collectorPasses;

        /// <summary>
        /// A set is built once from its settings; its collections share one card object per card id.
        /// </summary>
        private readonly Dictionary<int, CollectionSet> _builtSets = new Dictionary<int, CollectionSet>();
        private readonly Dictionary<int, CollectionCard> _builtCards = new Dictionary<int, CollectionCard>();

        public DataHelperCollections()
        {
            _sets = MessagesReaderFactory.CreateForRepeatedWithId(Settings.CollectionSet.DefaultInstance, 1178u);
            _cards = MessagesReaderFactory.CreateForRepeatedWithId(Settings.CollectionCardSettings.DefaultInstance, 1250u);
            _collectorPasses = MessagesReaderFactory.CreateForRepeated(Settings.CollectorPassSettings.DefaultInstance, 1258u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _sets.SetDataReader(reader);
            _cards.SetDataReader(reader);
            _collectorPasses.SetDataReader(reader);
        }

        public void Clear()
        {
            _sets.Clear();
            _cards.Clear();
            _collectorPasses.Clear();
            // The caches are cleared with the readers; otherwise sets built from the old settings
            // would outlive them.
            _builtSets.Clear();
            _builtCards.Clear();
        }

        /// <summary>
        /// Null, with an error logged, for a set the settings do not have.
        /// </summary>
        public CollectionSet GetCollectionSet(int collectionSetId)
        {
            CollectionSet result;
            // The cache is checked first, so a set is built at most once until Clear.
            if (_builtSets.TryGetValue(collectionSetId, out result))
            {
                return result;
            }

            Settings.CollectionSet data;
            if (!_sets.TryGetValue(collectionSetId, out data))
            {
                Logger.Error("DataHelperCollections.GetCollectionSet no set " + collectionSetId);
                return null;
            }

            // A set with no collector pass gets the default instance, so the groups and the set
            // always receive a non-null pass.
            var collectorPass = _collectorPasses.GetCollection().FirstOrDefault(pass => pass.CollectionSetId == collectionSetId)
                                ?? Settings.CollectorPassSettings.DefaultInstance;
            // Cards that GetCard cannot find are filtered out, so a collection may hold fewer
            // cards than its id list. A card id that appears in two collections yields one shared
            // object.
            var groups = data.GroupsList
                .Select(group => new CollectionGroup(group,
                    group.CollectionsList
                        .Select(collection => new CardsCollection(collection, collection.CardIdsList.Select(GetCard).Where(card => card != null).ToList().AsReadOnly()))
                        .ToList().AsReadOnly(),
                    collectorPass))
                .ToList().AsReadOnly();
            result = new CollectionSet(data, groups, collectorPass);
            // Only sets that were built are cached, so an unknown set id logs its error again on
            // every call.
            _builtSets[collectionSetId] = result;
            return result;
        }

        private CollectionCard GetCard(int cardId)
        {
            CollectionCard card;
            if (_builtCards.TryGetValue(cardId, out card))
            {
                return card;
            }

            Settings.CollectionCardSettings data;
            if (!_cards.TryGetValue(cardId, out data))
            {
                Logger.Error("DataHelperCollections.GetCard no card " + cardId);
                // The null is not cached, so an unknown card is logged each time a set that names
                // it is built.
                return null;
            }

            card = new CollectionCard(data);
            _builtCards[cardId] = card;
            return card;
        }
    }
}
