/*
 * A shop good that sells craft pieces. It reads its CraftPieceGood extension from the shop good,
 * reports itself as a misc good that holds no resources, and takes its count from the extension.
 * GetStoredCraftPieceCandidate pairs the piece looked up by the extension's id with that count.
 */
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
			// Every resource type gives false, so resource filters never match this good.
			return false;
		}

		/// <summary>
		/// The pieces this good sells, as a stored item that is not in storage yet.
		/// </summary>
		public Storage.StoredCraftPiece GetStoredCraftPieceCandidate()
		{
			// GetCraftPiece gives null for an id the craft settings lack, and that null is passed
			// to the factory.
			return Storage.StoredItemFactory.CreateCraftPieceCandidate(DataHelper.Craft.GetCraftPiece(ShopGoodExtension.CraftPieceId), GetCount());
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
