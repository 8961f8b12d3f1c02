/*
 * Routes chest purchases: chests with no animal go through the strategy given to the constructor,
 * and chests with one are processed by the chest itself.
 */
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh
{
	public class ChestPurchaseStrategy : IPurchaseStrategy
	{
		private readonly IPurchaseStrategy _defaultPurchaseStrategy;

		public ChestPurchaseStrategy( IPurchaseStrategy strategy )
		{
			_defaultPurchaseStrategy = strategy;
		}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			var chestShopGood = shopGood as ChestGoodEntity;
			if( chestShopGood == null )
			{
				Logger.ErrorFormat( "ShopGood {0} is not ChestGood", shopGood );
				return false;
			}
			var animal = chestShopGood.GetAnimal();
			if( animal == null )
			{
				return _defaultPurchaseStrategy.TryPerformPurchase( shopGood, purchase );
			}
			// The outcome of this call is not used; the method reports true once it has been made.
			chestShopGood.TryProcessPurchaseWithSimpleStrategy();
			
			return true;
		}
	}
}
