using Sh.Settings;

namespace Sh
{
	public class ChestGoodEntity : BaseShopGoodEntity<ChestGood, ChestGoodEntity>
	{
		protected override ChestGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(ChestGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.Chest;
		}

		public override int GetCount()
		{
			return 1;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		public Chest GetChest()
		{
			return DataHelper.Chests.GetChest(ShopGoodExtension.ChestId);
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly ChestGoodEntity _shopGood;

			public PurchaseAction(ChestGoodEntity shopGood)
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
