/*
 * Builds StoredEquipment items from a location's equipment entries and notifies each equipment
 * when its whole stack leaves the storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Sh.DataHelper;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Storage
{
	public class EquipmentStorage : AbstractItemStorage<StoredEquipment>
	{
		public EquipmentStorage(Func<StoredItemIndex> getNewIndex) : base(getNewIndex) { }
		
		public override IEnumerable<StoredEquipment> LoadConcrete(ServerInteraction.Location location)
		{
			List<StoredItemWithEntry> equipmentStoredItemsWithEntries = location.StoredItemsList
				.Where(data => data.Item.Type == ItemEntry.Types.Type.EQUIPMENT_ITEM)
				.Select(data => new StoredItemWithEntry
				{
					StoredItem = data,
					Entry = data.Item.GetExtension(EquipmentEntry.Ext)
				})
				.ToList();
			
			// Preloads equipment data for the distinct ids, although each StoredEquipment below is
			// built directly from its entry and not from a looked-up definition.
			EquipmentData.PreloadEquipmentsRange(equipmentStoredItemsWithEntries.Select(e => e.Entry.EquipmentId).Distinct().ToList());

			IEnumerable<StoredEquipment> resultItems = equipmentStoredItemsWithEntries
				.Select(e => new StoredEquipment(e.Entry, (StoredItemIndex) e.StoredItem.Index, e.StoredItem.Count));
			
			return resultItems;
		}
		
		protected override bool IsStackableConcrete(StoredEquipment lhs, StoredEquipment rhs)
		{
			// StoredItemFactory decides from the two entries whether the equipments merge.
			return StoredItemFactory.IsStackable(lhs.Entry, rhs.Entry);
		}

		protected override void OnRemoveItem(StoredEquipment item)
		{
			// The base Remove reaches this only when a stack is dropped whole; reducing a stack's
			// count skips it.
			item.OnRemoveFromStorage();
		}

		private struct StoredItemWithEntry
		{
			public Sh.ServerInteraction.StoredItem StoredItem;
			public EquipmentEntry Entry;
		}
	}
}
