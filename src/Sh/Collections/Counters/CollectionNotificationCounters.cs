/*
 * Marks cards of one collection set as new when their collected count grows. It subscribes to the
 * set's card count changes when built and keeps the last count seen for each card. Until
 * OnCollectionsLoaded takes the loaded counts as the baseline, growth marks nothing. Watching a
 * card clears its mark; Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using Sh.Collections.Data;

namespace Sh.Collections.Counters
{
    /// <summary>
    /// Marks as new every card of the set whose count grows after the set's state was loaded;
    /// looking at the card clears the mark.
    /// </summary>
    public class CollectionNotificationCounters : ICollectionNotificationCounters
    {
        public event Action NewCardsChanged;

        private readonly ICollectionSetManager _manager;
        private readonly HashSet<int> _newCardIds = new HashSet<int>();
        /// <summary>
        /// Last collected count seen per card id, the baseline a new count is compared with.
        /// </summary>
        private readonly Dictionary<int, int> _knownCounts = new Dictionary<int, int>();
        /// <summary>
        /// False until OnCollectionsLoaded runs, so counts that arrive while loading set the
        /// baseline without marking cards.
        /// </summary>
        private bool _loaded;

        public CollectionNotificationCounters(ICollectionSetManager manager)
        {
            _manager = manager;
            _manager.GetCards().CardCountChanged += OnCardCountChanged;
        }

        /// <summary>
        /// The loaded state is what the player already has: nothing in it is new.
        /// </summary>
        public void OnCollectionsLoaded()
        {
            _knownCounts.Clear();
            foreach (var card in _manager.Data.GetAllCards())
            {
                _knownCounts[card.Id] = _manager.GetCards().GetCollectedCardCount(card.Id);
            }
            _loaded = true;
            CallNewCardsChanged();
        }

        public void AdvertisementInited()
        {
            CallNewCardsChanged();
        }

        public bool IsNewCard(CollectionCard card)
        {
            return _newCardIds.Contains(card.Id);
        }

        public void CollectionCardWatched(CollectionCard card)
        {
            if (_newCardIds.Remove(card.Id))
            {
                CallNewCardsChanged();
            }
        }

        public void Dispose()
        {
            _manager.GetCards().CardCountChanged -= OnCardCountChanged;
        }

        private void OnCardCountChanged(CollectionCard card)
        {
            int count = _manager.GetCards().GetCollectedCardCount(card.Id);
            int known;
            // A card never seen before gets a known count of 0.
            _knownCounts.TryGetValue(card.Id, out known);
            _knownCounts[card.Id] = count;
            // With a known count of 2 and a new count of 3 the card is marked and the event fires;
            // if it is already marked, Add returns false and the event is skipped. A drop in count
            // only moves the baseline.
            if (_loaded && count > known && _newCardIds.Add(card.Id))
            {
                CallNewCardsChanged();
            }
        }

        private void CallNewCardsChanged()
        {
            if (NewCardsChanged != null)
            {
                NewCardsChanged();
            }
        }
    }
}
