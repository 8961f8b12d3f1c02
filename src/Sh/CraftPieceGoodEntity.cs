using Sh.Settings;

namespace Sh
{
	public class CraftPieceGoodEntity : BaseShopGoodEntity<CraftPieceGood, CraftPieceGoodEntity>
	{
		protected override CraftPieceGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(CraftPieceGood.Ext);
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
			return ShopGoodExtension.Count;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly CraftPieceGoodEntity _shopGood;

			public PurchaseAction(CraftPieceGoodEntity shopGood)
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
