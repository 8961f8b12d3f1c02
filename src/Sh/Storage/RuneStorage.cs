/*
 * Builds StoredRune items by looking up each rune entry's id in DataHelper.Runes, and stacks runes
 * whose item ids are equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Sh.DataHelper;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Storage
{
	public class RuneStorage : AbstractItemStorage<StoredRune>
	{
		public RuneStorage(Func<StoredItemIndex> getNewIndex) : base(getNewIndex) { }
		
		public override IEnumerable<StoredRune> LoadConcrete(ServerInteraction.Location location)
		{
			// The query is lazy, so the lookups run when the base Load calls ToList.
			return location.StoredItemsList
				.Where(data => data.Item.Type == ItemEntry.Types.Type.RUNE_ITEM)
				.Select(data => new StoredRune(
					DataHelper.Runes.GetRune(data.Item.GetExtension(RuneEntry.Ext).Id), 
					(StoredItemIndex) data.Index,
					data.Count)
				);
		}
		
		protected override bool IsStackableConcrete(StoredRune lhs, StoredRune rhs)
		{
			return lhs.GetItemId() == rhs.GetItemId();
		}
	}
}
