/*
 * Builds StoredChest items from a location's chest entries and stacks chests that have the same
 * chest id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Sh.DataHelper;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Storage
{
	public class ChestStorage : AbstractItemStorage<StoredChest>
	{
		public ChestStorage(Func<StoredItemIndex> getNewIndex) : base(getNewIndex) { }
		
		public override IEnumerable<StoredChest> LoadConcrete(ServerInteraction.Location location)
		{
			List<StoredItemWithEntry> chestStoredItemsWithEntries = location.StoredItemsList
				.Where(data => data.Item.Type == ItemEntry.Types.Type.CHEST_ITEM)
				.Select(data => new StoredItemWithEntry
				{
					StoredItem = data,
					Entry = data.Item.GetExtension(ChestEntry.Ext)
				})
				.ToList();
			
			// Preloads all distinct chest ids in one call before GetChest runs; the Select below
			// is lazy and runs only when the base Load enumerates it, which is after this call.
			Chests.PreloadRange(chestStoredItemsWithEntries.Select(e => e.Entry.ChestId).Distinct().ToList());

			IEnumerable<StoredChest> resultItems = chestStoredItemsWithEntries
				.Select(e => new StoredChest(Chests.GetChest(e.Entry.ChestId), (StoredItemIndex) e.StoredItem.Index, e.StoredItem.Count));
			
			return resultItems;
		}
		
		protected override bool IsStackableConcrete(StoredChest lhs, StoredChest rhs)
		{
			return lhs.Chest.Id == rhs.Chest.Id;
		}
		
		/// <summary>
		/// Pairs a server item with its chest extension so that the extension is read only once per
		/// item.
		/// </summary>
		private struct StoredItemWithEntry
		{
			public Sh.ServerInteraction.StoredItem StoredItem;
			public ChestEntry Entry;
		}
	}
}
