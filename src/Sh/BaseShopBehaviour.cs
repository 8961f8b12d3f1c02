namespace Sh
{
	/// <summary>
	/// One rule of a shop (rotation, limits...): it may hide goods, refuse purchases and react to
	/// them, and is driven by the shop's game-time updates.
	/// </summary>
	public abstract class BaseShopBehaviour
	{
		protected readonly IShop Shop;
		protected readonly ShopEventsDispatcher.Mutable EventsDispatcher;

		protected BaseShopBehaviour(IShop shop, ShopEventsDispatcher.Mutable eventsDispatcher)
		{
			Shop = shop;
			EventsDispatcher = eventsDispatcher;
		}

		public abstract void OnRecreateSession();

		public abstract void UpdateGameTime();

		public abstract bool CanPerformPurchase(IShopGoodEntity shopGood);

		public abstract void PurchaseCompleted(IShopGoodEntity shopGood);

		public abstract bool IsVisibleShopGood(IShopGoodEntity shopGood);
	}
}
