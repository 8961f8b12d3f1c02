using System;
using System.Collections.Generic;
using Sh.Restrictions;
using Sh.ServerInteraction;

namespace Sh
{
	/// <summary>
	/// A shop: its goods, its rules of visibility and sale, and the purchase strategies its goods
	/// are bought with.
	/// </summary>
	public interface IShop
	{
		ShopEventsDispatcher Events { get; }
		PeriodicChestShopBehaviour PeriodicChests { get; }
		List<IShopGoodEntity> GetShopGoods();
		int? GetShopId();
		void OnRecreateSession();
		void UpdateGameTime();
		void RequestState();
		void RequestState(Action<BaseResponse> onResult);
		bool IsShopGoodVisibleByCustomLogic(IShopGoodEntity shopGood);
		bool CheckRestrictions(IShopGoodEntity shopGood, RestrictionsCollection shopGoodRestrictions);
		bool IsExpired();
		bool LockedForSale();
		void PurchaseCompleted(IShopGoodEntity shopGood);
		void ProcessRealPurchaseGood(IShopGoodEntity shopGood, RealPurchase realPurchase);
		IPurchaseStrategy CreateSimpleStrategy();
		IPurchaseStrategy CreateRoomStrategy();
		IPurchaseStrategy CreateAutoClickerStrategy();
		IPurchaseStrategy CreateRelativeResourceStrategy();
		IPurchaseStrategy CreatePremiumStrategy();
	}
}
