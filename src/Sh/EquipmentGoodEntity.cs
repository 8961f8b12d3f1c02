/*
 * A shop good of equipment, shown under the Misc content type; its count is the one set in the
 * good's extension, and it holds no resources of any type.
 */
using Sh.Settings;

namespace Sh
{
	public class EquipmentGoodEntity : BaseShopGoodEntity<EquipmentGood, EquipmentGoodEntity>
	{
		protected override EquipmentGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(EquipmentGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.Misc;
		}

		public override int GetCount()
		{
			// The count comes straight from the equipment extension, not from any equipment data.
			return ShopGoodExtension.Count;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			// Equipment goods never count as containing any resource type.
			return false;
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly EquipmentGoodEntity _shopGood;

			public PurchaseAction(EquipmentGoodEntity shopGood)
			{
				_shopGood = shopGood;
			}

			public override void SendPurchaseToServer()
			{
			}

			public override void ApplyChangesAfterPurchase()
			{
			}
		}
	}
}
