/*
 * Handles auto-clicker goods by opening AutoClickerPurchaseInfoDialog for them instead of buying
 * directly; a good of any other type is logged and rejected.
 */
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.Utils.Log;

namespace Sh
{
	public class AutoClickerPurchaseStrategy : IPurchaseStrategy
	{
		public static readonly AutoClickerPurchaseStrategy Instance = new AutoClickerPurchaseStrategy();

		public AutoClickerPurchaseStrategy(){}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			var autoClickerShopGood = shopGood as AutoClickerGoodEntity;
			if( autoClickerShopGood == null )
			{
				Logger.ErrorFormat( "ShopGood {0} is not AutoClickerGood", shopGood );
				return false;
			}
			var dialog = Main.Instance.GuiManager.ShowDialog< AutoClickerPurchaseInfoDialog >();
			dialog.Init( autoClickerShopGood );
			// True means the dialog was shown; nothing has been bought or sent at this point.
			return true;
		}
	}
}
