using Sh.Settings;

namespace Sh
{
	public class AnimalGoodEntity : BaseShopGoodEntity<AnimalGood, AnimalGoodEntity>
	{
		protected override AnimalGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(AnimalGood.Ext);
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

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly AnimalGoodEntity _shopGood;

			public PurchaseAction(AnimalGoodEntity shopGood)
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
