/*
 * Builds StoredEquipmentView items from a location's equipment-view entries, looking up each view
 * by its ViewId without preloading, and stacks views that have equal item ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Sh.DataHelper;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Storage
{
	public class EquipmentViewStorage : AbstractItemStorage<StoredEquipmentView>
	{
		public EquipmentViewStorage(Func<StoredItemIndex> getNewIndex) : base(getNewIndex) { }

		public override IEnumerable<StoredEquipmentView> LoadConcrete(ServerInteraction.Location location)
		{
			// The query is returned lazily, and the base Load materializes it once with ToList.
			return location.StoredItemsList
				.Where(data => data.Item.Type == ItemEntry.Types.Type.EQUIPMENT_VIEW_ITEM)
				.Select(data => new StoredEquipmentView(
					EquipmentData.GetEquipmentView(data.Item.GetExtension(EquipmentViewEntry.Ext).ViewId),
					(StoredItemIndex) data.Index,
					data.Count)
				);
		}
		
		protected override bool IsStackableConcrete(StoredEquipmentView lhs, StoredEquipmentView rhs)
		{
			return lhs.GetItemId() == rhs.GetItemId();
		}
	}
}
