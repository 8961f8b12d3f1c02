/*
 * Buys portal goods: resources are checked first, then portal shop availability. Only then is a
 * PortalPurchaseAction wrapping the caller's action performed and the shop told the purchase
 * completed.
 */
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Portal;

namespace Sh
{
	public class PortalPurchaseStrategy : IPurchaseStrategy
	{
		public static readonly PortalPurchaseStrategy Instance = new PortalPurchaseStrategy();

		public PortalPurchaseStrategy(){}

		private static bool CanPerformPurchase( IShopGoodEntity shopGood )
		{
			return shopGood.CheckForHasEnoughResourcesAndShowDialogIfDiamonds( shopGood.TryPurchase );
		}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			if( !CanPerformPurchase( shopGood ) )
			{
				// Only prices with non-diamond resources get the portal shortage dialog.
				if( !shopGood.PriceContainsOnlyDiamonds() )
				{
					Main.Instance.GuiManager.ShowDialog< PortalNotEnoughResourcesDialog >();
				}
				return false;
			}

			var portalShop = Main.Instance.Session.TravelMap.Portal;
			// Checked after resources, so a shortage is reported even when the portal event has
			// ended.
			if(!portalShop.IsShopAvailable())
			{
				Main.Instance.GuiManager.ShowMessage( Localization.Get( "LID.Portal.Event.Ended" ) );
				return false;
			}

			var crusadePurchase = new PortalPurchaseAction( shopGood, purchase );
			crusadePurchase.Perform();
			shopGood.GetShop().PurchaseCompleted( shopGood );
			return true;
		}
	}
}
