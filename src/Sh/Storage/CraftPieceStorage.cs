/*
 * Builds StoredCraftPiece items from a location's craft-piece entries, preloading their
 * definitions, and stacks pieces whose descriptions share an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Storage
{
	public class CraftPieceStorage : AbstractItemStorage<StoredCraftPiece>
	{
		public CraftPieceStorage(Func<StoredItemIndex> getNewIndex) : base(getNewIndex) { }
		
		public override IEnumerable<StoredCraftPiece> LoadConcrete(ServerInteraction.Location location)
		{
			List<StoredItemWithEntry> craftPieceStoredItemsWithEntries = location.StoredItemsList
				.Where(data => data.Item.Type == ItemEntry.Types.Type.CRAFT_PIECE_ITEM)
				.Select(data => new StoredItemWithEntry
				{
					StoredItem = data,
					Entry = data.Item.GetExtension(CraftPieceEntry.Ext)
				})
				.ToList();
			
			// Preloads each distinct craft piece id once, before GetCraftPiece is called for each
			// item as the base Load enumerates the lazy Select below.
			DataHelper.Craft.PreloadCraftPieces(craftPieceStoredItemsWithEntries.Select(e => e.Entry.CraftPieceId).Distinct().ToList());

			IEnumerable<StoredCraftPiece> resultItems = craftPieceStoredItemsWithEntries
				.Select(e => new StoredCraftPiece(DataHelper.Craft.GetCraftPiece(e.Entry.CraftPieceId), (StoredItemIndex) e.StoredItem.Index, e.StoredItem.Count));
			
			return resultItems;
		}
		
		protected override bool IsStackableConcrete(StoredCraftPiece lhs, StoredCraftPiece rhs)
		{
			return lhs.Description.Id == rhs.Description.Id;
		}
		
		/// <summary>
		/// Keeps each server item next to its craft-piece extension, which the Select above reads
		/// only once per item.
		/// </summary>
		private struct StoredItemWithEntry
		{
			public Sh.ServerInteraction.StoredItem StoredItem;
			public CraftPieceEntry Entry;
		}
	}
}
