/*
 * A shop good whose typed settings are the GeneratedEquipmentGood extension of its ShopGood; it is
 * listed as a single Misc item, never reports holding any resource, and is bought through a nested
 * PurchaseAction built over this entity.
 */
using Sh.Settings;

namespace Sh
{
	public class GeneratedEquipmentGoodEntity : BaseShopGoodEntity<GeneratedEquipmentGood, GeneratedEquipmentGoodEntity>
	{
		protected override GeneratedEquipmentGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(GeneratedEquipmentGood.Ext);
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
			return 1;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		/// <summary>
		/// The nested class has the same name as its base, so the base is written with its
		/// namespace.
		/// </summary>
		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly GeneratedEquipmentGoodEntity _shopGood;

			public PurchaseAction(GeneratedEquipmentGoodEntity shopGood)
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
