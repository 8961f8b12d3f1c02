/*
 * Buys rooms by running the room's build checker, with TryPurchase as its callback, and on success
 * switching the location into MainStatePurchaseRoom for this good.
 */
using Sh.Checkers;
using Sh.UnityUI;
using Sh.LocationState;

namespace Sh
{
	public class RoomPurchaseStrategy : IPurchaseStrategy
	{
		public static readonly RoomPurchaseStrategy Instance = new RoomPurchaseStrategy();

		public RoomPurchaseStrategy(){}

		private static bool CanPerformPurchase( RoomGoodEntity roomGood )
		{
			var checker = roomGood.CreateCheckerForBuildRoom();
			return ComplexChecker.CheckAndShowDialog( checker, roomGood.TryPurchase );
		}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			// A direct cast, so a good that is not a RoomGoodEntity throws InvalidCastException
			// instead of being logged.
			var roomShopGood = ( RoomGoodEntity )shopGood;
			if( !CanPerformPurchase( roomShopGood ) )
			{
				return false;
			}
			Game.Instance.Location.SetState(new MainStatePurchaseRoom( roomShopGood ) );
			//! тут полагается, что остальное выполнится в LocationState.MainStatePurchaseRoom
			return true;
		}
	}
}
