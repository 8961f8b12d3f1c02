using System;
using Sh.Collections.Data;

namespace Sh.Collections.Counters
{
    /// <summary>
    /// The set's new cards: a card counts as new from when more of it arrive until its card is
    /// looked at.
    /// </summary>
    public interface ICollectionNotificationCounters
    {
        event Action NewCardsChanged;

        bool IsNewCard(CollectionCard card);

        void CollectionCardWatched(CollectionCard card);
    }
}
