using System;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Portal;

namespace Sh
{
	/// <summary>
	/// A good on sale in one of the shops: what it is, its price, whether it can be bought now, and
	/// the purchase itself.
	/// </summary>
	public interface IShopGoodEntity
	{
		ShopGoodId GetId();
		IShop GetShop();
		void TryPurchase();
		IPurchaseInfoDialog TryPurchaseWithResult();
		bool HasInfoButton();
		bool HasOwnInfoButtonHandler();
		void HandleInfoButton();
		CategoryType GetCategory();
		bool IsInCategory(CategoryType categoryType);
		ShopGoodContentType GetShopGoodType();
		string GetTutorialShopGoodObjectName();
		bool HasMarkAsNewSeconds();
		int GetMarkAsNewSeconds();
		ResourcesCollection GetPrice();
		RealPurchase GetRealPurchase();
		int GetCount();
		bool IsVisibleGood();
		bool CanBuy();
		bool PurchaseExpired();
		bool IsBestChoice();
		bool IsNewGood();
		int GetGroupId();
		Rarity? GetFakeRarity();
		bool ContainsResources(ResourceType resourceType);
		bool PriceContainsOnlyDiamonds();
		bool CheckForHasEnoughResourcesAndShowDialog(Action onSuccess);
		bool CheckForHasEnoughResourcesAndShowDialogIfDiamonds(Action onSuccess);
		void PreparePortalPriceView(PortalShopGoodPriceView priceView);
		bool LockedForSale();
		string GetLocalizedDiscount();
	}
}
