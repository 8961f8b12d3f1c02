/*
 * Default purchase flow: check resources, passing TryPurchase to the check, then perform the
 * action and report completion to the good's shop.
 */
using Sh.UnityUI;

namespace Sh
{
	public class NormalPurchaseStrategy : IPurchaseStrategy
	{
		public static readonly NormalPurchaseStrategy Instance = new NormalPurchaseStrategy();

		public NormalPurchaseStrategy(){}
	
		private static bool CanPerformPurchase( IShopGoodEntity shopGood )
		{
			return shopGood.CheckForHasEnoughResourcesAndShowDialog( shopGood.TryPurchase );
		}

		public virtual bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			if( !CanPerformPurchase( shopGood ) )
			{
				return false;
			}
			purchase.Perform();
			shopGood.GetShop().PurchaseCompleted( shopGood );
			return true;
		}
	}
}
