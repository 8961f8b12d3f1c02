using System;
using Sh.Collections.Data;

namespace Sh.Collections
{
    /// <summary>
    /// The cards the player holds, by card id.
    /// </summary>
    public interface ICollectionsCardsManager
    {
        event Action<CollectionCard> CardCountChanged;

        event Action AfterCardsChanged;

        int GetCollectedCardCount(int cardId);
    }
}
