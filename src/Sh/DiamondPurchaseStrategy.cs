/*
 * Performs a diamond purchase, through GoogleCouponDialog's callback when that dialog should show,
 * else immediately.
 */
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh
{
	public class DiamondPurchaseStrategy : IPurchaseStrategy
	{
		public static readonly DiamondPurchaseStrategy Instance = new DiamondPurchaseStrategy();

		public DiamondPurchaseStrategy(){}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			if( GoogleCouponDialog.ShouldShow() )
			{
				var dialog = Main.Instance.GuiManager.ShowDialog< GoogleCouponDialog >();
				dialog.Init( purchase.Perform );
			}
			else
			{
				purchase.Perform();
			}
			// True is returned even while Perform still waits on the dialog.
			return true;
		}
	}
}
