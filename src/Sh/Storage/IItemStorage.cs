/*
 * Enumerable item store that loads from a location, adds items, removes a count at an index, and
 * tests whether two items stack.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.Storage
{
    public interface IItemStorage : IEnumerable<StoredItem>
    {
        void Load(ServerInteraction.Location location);
        StoredItem Add(StoredItem item);

        bool Remove(StoredItemIndex index, int count);

        bool IsStackable(StoredItem lhs, StoredItem rhs);
    }
}
