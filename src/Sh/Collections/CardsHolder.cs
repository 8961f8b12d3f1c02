/*
 * Keeps a count of owned cards per card id and raises change events. AddCards adds incoming
 * counts. LoadFromCollectionState overwrites the counts for one collection set from server state
 * and raises no events. DecrementByHarvestCollection takes one copy of each card of a harvested
 * collection. Both AddCards and DecrementByHarvestCollection raise CardCountChanged for each card
 * they touch, then AfterCardsChanged once per batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Collections.Data;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.Collections
{
    public class CardsHolder : ICollectionsCardsManager
    {
        public event Action<CollectionCard> CardCountChanged;
        public event Action AfterCardsChanged;

        /// <summary>
        /// Maps card id to owned copies. A missing key reads as zero through GetCollectedCardCount,
        /// so an absent card and a zero-count card look the same to callers.
        /// </summary>
        private readonly Dictionary<int, int> _cardIdToCount;

        public CardsHolder()
        {
            _cardIdToCount = new Dictionary<int, int>();
        }

        public int GetCollectedCardCount(int cardId)
        {
            var count = 0;

            return _cardIdToCount.TryGetValue(cardId, out count) ? count : 0;
        }

        public void AddCards(ReadOnlyCollection<CollectionCardWithCount> cards)
        {
            for (var i = 0; i < cards.Count; i++)
            {
                var card = cards[i];
                var id = card.Card.Id;

                int count;
                // Counts accumulate: a card held at 2 that arrives with Count 3 becomes 5. A card
                // listed twice in one batch is added twice and fires CardCountChanged twice.
                if (_cardIdToCount.TryGetValue(id, out count))
                {
                    _cardIdToCount[id] = count + card.Count;
                }
                else
                {
                    _cardIdToCount[id] = card.Count;
                }

                if (CardCountChanged != null)
                {
                    CardCountChanged(card.Card);
                }
            }

            // Raised once after the whole batch, even for an empty list, so listeners can refresh
            // once rather than per card.
            if (AfterCardsChanged != null)
            {
                AfterCardsChanged();
            }
        }

        public void LoadFromCollectionState(CollectionSet collectionSet, CollectionsEntry state)
        {
            // Only cards belonging to this set are touched, so counts for card ids outside the set
            // stay as they are.
            var cards = collectionSet.GetAllCards();

            foreach (var card in cards)
            {
                var info = state.CardInfosList.FirstOrDefault(x => x.CardId == card.Id);
                if (info != null)
                {
                    _cardIdToCount[card.Id] = info.Count;
                }
                else
                {
                    // A card missing from the server list is removed rather than set to zero,
                    // which reads the same as zero.
                    _cardIdToCount.Remove(card.Id);
                }
            }
        }

        public void DecrementByHarvestCollection(CardsCollection collection)
        {
            for (var i = 0; i < collection.GetCards().Count; i++)
            {
                var card = collection.GetCards()[i];
                var id = card.Id;
                int count;
                // A missing or zero count is logged and skipped, so a harvest never drives a count
                // below zero. The remaining cards are still decremented, and AfterCardsChanged
                // still fires.
                if (!_cardIdToCount.TryGetValue(id, out count))
                {
                    Logger.Error("CardsHolder.DecrementByHarvestCollection no card");
                    continue;
                }

                if (count <= 0)
                {
                    Logger.Error("CardsHolder.DecrementByHarvestCollection cards less than zero");
                    continue;
                }

                _cardIdToCount[id] = count - 1;

                if (CardCountChanged != null)
                {
                    CardCountChanged(card);
                }
            }

            if (AfterCardsChanged != null)
            {
                AfterCardsChanged();
            }
        }
    }

    public class CollectionCardWithCount
    {
        public readonly CollectionCard Card;
        public readonly int Count;
        public readonly bool IsNew;

        public CollectionCardWithCount(CollectionCard card, int count, bool isNew)
        {
            Card = card;
            Count = count;
            IsNew = isNew;
        }
    }
}
