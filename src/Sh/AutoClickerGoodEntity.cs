/*
 * A shop good for the auto clicker, read from its AutoClickerGood extension and always counted as
 * one misc item with no resources. The base entity takes its strategy from the shop's
 * CreateAutoClickerStrategy only when the settings type is AUTO_CLICKER_GOOD.
 */
using Sh.Settings;

namespace Sh
{
	public class AutoClickerGoodEntity : BaseShopGoodEntity<AutoClickerGood, AutoClickerGoodEntity>
	{
		protected override AutoClickerGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(AutoClickerGood.Ext);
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
			private readonly AutoClickerGoodEntity _shopGood;

			public PurchaseAction(AutoClickerGoodEntity shopGood)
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
