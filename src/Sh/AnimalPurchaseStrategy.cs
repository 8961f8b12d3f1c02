/*
 * Gates animal purchases before the normal flow: the good must be an AnimalGoodEntity and no
 * diamond purchase may be running. Otherwise it logs or shows a message and returns false.
 */
using Sh.UnityUI;
using Sh.Animals;
using Sh.Utils.Log;

namespace Sh
{
	public class AnimalPurchaseStrategy : NormalPurchaseStrategy
	{
		public static readonly AnimalPurchaseStrategy Instance = new AnimalPurchaseStrategy();

		public AnimalPurchaseStrategy(){}

		public override bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			var animalShop = shopGood as AnimalGoodEntity;
			if( animalShop == null )
			{
				Logger.ErrorFormat( "ShopGood {0} is not AnimalGood", shopGood );
				return false;
			}
			if( ShopManager.DiamondPurchaseInProgress )
			{
				MRGSWrapper.DisplayTransactionInProgressMessage();
				return false;
			}
			return base.TryPerformPurchase( shopGood, purchase );
		}
	}
}
