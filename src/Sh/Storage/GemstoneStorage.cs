/*
 * Builds StoredGemstone items from the gemstone carried in each location entry, and stacks them
 * only when both gemstone id and experience match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Storage
{
	public class GemstoneStorage : AbstractItemStorage<StoredGemstone>
	{
		public GemstoneStorage(Func<StoredItemIndex> getNewIndex) : base(getNewIndex) { }

		public override IEnumerable<StoredGemstone> LoadConcrete(ServerInteraction.Location location)
		{
			return location.StoredItemsList
				.Where(data => data.Item.Type == ItemEntry.Types.Type.GEM_STONE_ITEM)
				.Select(data => new StoredGemstone(
					data.Item.GetExtension(GemstoneItemEntry.Ext).Gemstone, 
					(StoredItemIndex) data.Index,
					data.Count)
				);
		}

		protected override bool IsStackableConcrete(StoredGemstone lhs, StoredGemstone rhs)
		{
			// Two gemstones with the same id but different experience, such as 10 and 20, stay as
			// two separate stacks.
			return lhs.Entry.GemstoneId == rhs.Entry.GemstoneId && 
				lhs.Entry.Experience == rhs.Entry.Experience;
		}
	}
}
