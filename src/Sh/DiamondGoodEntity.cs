/*
 * A shop good that sells a diamond pack; its count, name, description and icon are all read from
 * the pack that the good's DiamondId points to in DataHelper.Diamonds. Buying it always goes
 * through a real-money purchase, using DiamondPurchaseStrategy, and its purchase action hands the
 * pack's RealPurchase to the shop. Bonus diamonds come from a current offer, not from the pack.
 */
using Sh.Settings;

namespace Sh
{
	public class DiamondGoodEntity : BaseShopGoodEntity<DiamondGood, DiamondGoodEntity>
	{
		protected override DiamondGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(DiamondGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.Diamond;
		}

		public override int GetCount()
		{
			// The pack's Value is read as a resource collection, and only its DIAMOND entry
			// counts; a pack without one gives 0.
			return ResourcesCollection.CreateFromData(GetDiamond().Value).Opt(ResourceType.DIAMOND, 0);
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return resourceType == ResourceType.DIAMOND;
		}

		public int GetDiamondId()
		{
			return ShopGoodExtension.DiamondId;
		}

		private Diamond GetDiamond()
		{
			return DataHelper.Diamonds.GetDiamond(ShopGoodExtension.DiamondId);
		}

		/// <summary>
		/// Diamonds are always bought with real money, at the store's price of the pack's sku.
		/// </summary>
		public override RealPurchase GetRealPurchase()
		{
			return new RealPurchase(GetDiamond());
		}

		protected override IPurchaseStrategy GetPurchaseStrategy()
		{
			return DiamondPurchaseStrategy.Instance;
		}

		public UI.Helpers.IIconApplier GetIconApplier()
		{
			return new UI.Helpers.DynamicIconApplier(GetDiamond().Icon);
		}

		/// <summary>
		/// Diamonds an offer adds to this pack (its first-payment bonus); 0 without one.
		/// </summary>
		public int GetBonusDiamonds()
		{
			var modifier = Main.Instance.Session.Offers.GetShopDiamondModifier(GetDiamondId());
			// Without a shop modifier for this pack, there is no bonus.
			return modifier == null ? 0 : modifier.GetBonusDiamonds();
		}

		public string GetLocalizedName()
		{
			return Localization.Get(GetDiamond().Name);
		}

		public string GetLocalizedDescription(params object[] args)
		{
			return Localization.Get(GetDiamond().Description, args);
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly DiamondGoodEntity _shopGood;

			public PurchaseAction(DiamondGoodEntity shopGood)
			{
				_shopGood = shopGood;
			}

			public override void SendPurchaseToServer()
			{
				// Sends this good, together with the RealPurchase built from its pack, to the
				// shop's real-purchase processing.
				_shopGood.GetShop().ProcessRealPurchaseGood(_shopGood, _shopGood.GetRealPurchase());
			}

			public override void ApplyChangesAfterPurchase()
			{
			}
		}
	}
}
