using Sh.Settings;

namespace Sh
{
	public class AdsChestGoodEntity : BaseShopGoodEntity<AdsChestGood, AdsChestGoodEntity>
	{
		protected override AdsChestGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(AdsChestGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.AdsChest;
		}

		public override int GetCount()
		{
			return 1;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly AdsChestGoodEntity _shopGood;

			public PurchaseAction(AdsChestGoodEntity shopGood)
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
