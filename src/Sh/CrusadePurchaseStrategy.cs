/*
 * Buys crusade goods by checking resources, then performing a CrusadePurchaseAction that wraps the
 * caller's action, and finally reporting completion to the good's shop.
 */
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Crusade;
using Sh.UnityUI.GuiSystem;

namespace Sh
{
	public class CrusadePurchaseStrategy : IPurchaseStrategy
	{
		public static readonly CrusadePurchaseStrategy Instance = new CrusadePurchaseStrategy();

		public CrusadePurchaseStrategy(){}
	
		private static bool CanPerformPurchase( IShopGoodEntity shopGood )
		{
			return shopGood.CheckForHasEnoughResourcesAndShowDialogIfDiamonds( shopGood.TryPurchase );
		}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			if( !CanPerformPurchase( shopGood ) )
			{
				// The crusade shortage dialog is shown only when the price includes something
				// besides diamonds; a diamonds-only price returns false without it.
				if( !shopGood.PriceContainsOnlyDiamonds() )
				{
					Main.Instance.GuiManager.ShowDialog<CrusadeNotEnoughResourcesDialog>();
				}
				return false;
			}
			var crusadePurchase = new CrusadePurchaseAction( shopGood, purchase );
			crusadePurchase.Perform();
			shopGood.GetShop().PurchaseCompleted( shopGood );
			return true;
		}
	}
}
