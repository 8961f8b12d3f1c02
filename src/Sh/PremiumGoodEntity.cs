/*
 * Wraps a shop good for a premium account. Its id, localized name, long description and icon all
 * come from the extension. It offers two store prices, a short and a long premium, and chooses the
 * slot background from whether the player's premium is running right now.
 */
using Sh.Settings;

namespace Sh
{
	public class PremiumGoodEntity : BaseShopGoodEntity<PremiumGood, PremiumGoodEntity>
	{
		protected override PremiumGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(PremiumGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.Premium;
		}

		public override int GetCount()
		{
			return 1;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		public int GetPremiumId()
		{
			return ShopGoodExtension.PremiumId;
		}

		public string GetLocalizedName()
		{
			// The extension holds localization keys, which are resolved on every call.
			return Localization.Get(ShopGoodExtension.Name);
		}

		public string GetLocalizedLongDescription()
		{
			return Localization.Get(ShopGoodExtension.LongDescription);
		}

		public string GetIconName()
		{
			return ShopGoodExtension.Icon;
		}

		/// <summary>
		/// The store price of the short or the long premium; null when the good has none.
		/// </summary>
		public RealPurchase GetRealPurchase(bool large)
		{
			// For example, GetRealPurchase(false) reads SmallPremium and GetRealPurchase(true)
			// reads LargePremium.
			var price = large ? ShopGoodExtension.LargePremium : ShopGoodExtension.SmallPremium;
			// A price entry without a real purchase gives null, just as a missing entry does;
			// otherwise a new RealPurchase wrapper is made on every call.
			return price != null && price.HasRealPurchase ? new RealPurchase(price.RealPurchase) : null;
		}

		/// <summary>
		/// The slot shows the bonus background while the player's premium runs.
		/// </summary>
		public UnityUI.ShopGoodCommon.BackgroundStateView GetBackgroundState()
		{
			// The premium state is read on every call, so the background follows the premium
			// starting or ending without any caching here.
			return Main.Instance.Session.PremiumState.IsPremiumActive()
				? UnityUI.ShopGoodCommon.BackgroundStateView.Bonus
				: UnityUI.ShopGoodCommon.BackgroundStateView.Default;
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly PremiumGoodEntity _shopGood;

			public PurchaseAction(PremiumGoodEntity shopGood)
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
