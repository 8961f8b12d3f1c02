using System;
using System.Linq;
using Sh.Checkers;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Portal;

namespace Sh
{
	/// <summary>
	/// A good built from its settings entry (ShopGood) and the extension of its type; the shop
	/// that sells it decides the purchase strategy.
	/// </summary>
	public abstract class BaseShopGoodEntity<TExtension, TEntity> : IShopGoodEntity
		where TEntity : BaseShopGoodEntity<TExtension, TEntity>, new()
	{
		private IShop _shop;
		private ShopGoodId _id;
		private RestrictionsCollection _visibilityRestrictions;

		public ShopGood ShopGood { get; private set; }

		protected TExtension ShopGoodExtension { get; private set; }

		/// <summary>
		/// Null when the good has no visibility restrictions.
		/// </summary>
		protected RestrictionsCollection VisibilityRestrictions
		{
			get { return _visibilityRestrictions; }
		}

		public static IShopGoodEntity Create(ShopGood shopGood, IShop shop)
		{
			var entity = new TEntity();
			entity.Init(shopGood, shop);
			return entity;
		}

		protected virtual void Init(ShopGood shopGood, IShop shop)
		{
			ShopGood = shopGood;
			_shop = shop;
			_id = new DefaultShopGoodId(shopGood.Id);
			ShopGoodExtension = GetExtension(shopGood);
			_visibilityRestrictions = shopGood.VisibilityRestrictionsCount > 0
				? new RestrictionsCollection(shopGood.VisibilityRestrictionsList)
				: null;
		}

		protected abstract TExtension GetExtension(ShopGood shopGood);

		protected abstract IPurchaseAction CreatePurchaseAction();

		public abstract ShopGoodContentType GetShopGoodType();

		public abstract int GetCount();

		public abstract bool ContainsResources(ResourceType resourceType);

		public ShopGoodId GetId()
		{
			return _id;
		}

		public IShop GetShop()
		{
			return _shop;
		}

		/// <summary>
		/// The selling shop gives the strategy for the kind of good.
		/// </summary>
		protected virtual IPurchaseStrategy GetPurchaseStrategy()
		{
			switch (ShopGood.Type)
			{
				case ShopGood.Types.Type.ROOM_GOOD:
					return _shop.CreateRoomStrategy();
				case ShopGood.Types.Type.RELATIVE_RESOURCE_GOOD:
					return _shop.CreateRelativeResourceStrategy();
				case ShopGood.Types.Type.PREMIUM_GOOD:
					return _shop.CreatePremiumStrategy();
				case ShopGood.Types.Type.AUTO_CLICKER_GOOD:
					return _shop.CreateAutoClickerStrategy();
				default:
					return _shop.CreateSimpleStrategy();
			}
		}

		/// <summary>
		/// Runs the purchase through the shop's strategy, which checks the price and sends it.
		/// </summary>
		public void TryPurchase()
		{
			TryPurchaseWithResult();
		}

		/// <summary>
		/// Runs the purchase through the strategy, which checks the price and sends it; true when
		/// it went through at once.
		/// </summary>
		protected bool PerformPurchase()
		{
			return GetPurchaseStrategy().TryPerformPurchase(this, CreatePurchaseAction());
		}

		/// <summary>
		/// Shows the good's purchase dialog, whose buy button then runs the purchase; goods without a
		/// dialog are bought at once.
		/// </summary>
		public IPurchaseInfoDialog TryPurchaseWithResult()
		{
			var dialog = ShowDefaultPurchaseInfo();
			if (dialog == null)
			{
				PerformPurchase();
				return null;
			}

			PreparePurchaseButton(dialog);
			return dialog;
		}

		private void PreparePurchaseButton(IPurchaseInfoDialog dialog)
		{
			var button = dialog.GetPurchaseButton();
			if (button == null)
			{
				return;
			}

			SetPriceToPurchaseButton(button);
			var component = (BuyShopGoodEntityComponent) button.gameObject.AddComponent(GetTypeOfBuyComponent());
			component.Init(PerformPurchase, dialog);
		}

		protected virtual IPurchaseInfoDialog ShowDefaultPurchaseInfo()
		{
			return null;
		}

		protected virtual void SetPriceToPurchaseButton(BuyShopGoodEntityButton button)
		{
			button.SetPrice(GetPrice());
		}

		protected virtual Type GetTypeOfBuyComponent()
		{
			return typeof(BuyShopGoodEntityComponent);
		}

		public virtual bool HasInfoButton()
		{
			return true;
		}

		public virtual bool HasOwnInfoButtonHandler()
		{
			return false;
		}

		public virtual void HandleInfoButton()
		{
		}

		public CategoryType GetCategory()
		{
			return ShopGood.Category;
		}

		public bool IsInCategory(CategoryType categoryType)
		{
			return GetCategory() == categoryType || GetCategory() == CategoryType.ALL_CATEGORIES;
		}

		public string GetTutorialShopGoodObjectName()
		{
			return ShopGood.TutorialObjectName;
		}

		public bool HasMarkAsNewSeconds()
		{
			return ShopGood.HasMarkAsNewSeconds;
		}

		public int GetMarkAsNewSeconds()
		{
			return ShopGood.MarkAsNewSeconds;
		}

		public virtual ResourcesCollection GetPrice()
		{
			return ResourcesCollection.CreateFromData(ShopGood.Price);
		}

		public virtual RealPurchase GetRealPurchase()
		{
			return null;
		}

		/// <summary>
		/// Visible when the shop's own rules allow it and its visibility restrictions are met.
		/// </summary>
		public virtual bool IsVisibleGood()
		{
			return _shop.IsShopGoodVisibleByCustomLogic(this)
			       && (_visibilityRestrictions == null || _shop.CheckRestrictions(this, _visibilityRestrictions));
		}

		public virtual bool CanBuy()
		{
			return !LockedForSale() && !PurchaseExpired();
		}

		public virtual bool PurchaseExpired()
		{
			return _shop.IsExpired();
		}

		public bool IsBestChoice()
		{
			return ShopGood.BestChoice;
		}

		public bool IsNewGood()
		{
			return ShopManager.NewGoods.IsNewGood(this);
		}

		public int GetGroupId()
		{
			return ShopGood.GroupId;
		}

		public virtual Rarity? GetFakeRarity()
		{
			return null;
		}

		public bool PriceContainsOnlyDiamonds()
		{
			var price = GetPrice();
			return price != null && price.Any() && price.All(pair => pair.Key == ResourceType.DIAMOND);
		}

		/// <summary>
		/// True when the price is held; otherwise the not-enough-resources dialog is shown, which
		/// runs onSuccess once the player has bought what is missing.
		/// </summary>
		public bool CheckForHasEnoughResourcesAndShowDialog(Action onSuccess)
		{
			var price = GetPrice();
			if (price == null || price.IsEmpty())
			{
				return true;
			}

			return ComplexChecker.CheckAndShowDialog(CheckerCaseFactory.CreateForHasEnoughResources(price), onSuccess);
		}

		/// <summary>
		/// Like CheckForHasEnoughResourcesAndShowDialog for diamond prices; any other price only has
		/// to be held.
		/// </summary>
		public bool CheckForHasEnoughResourcesAndShowDialogIfDiamonds(Action onSuccess)
		{
			if (PriceContainsOnlyDiamonds())
			{
				return CheckForHasEnoughResourcesAndShowDialog(onSuccess);
			}

			var price = GetPrice();
			return price == null || LocationResourcesContext.Instance.HasEnoughResources(price);
		}

		public virtual void PreparePortalPriceView(PortalShopGoodPriceView priceView)
		{
			priceView.SetPrice(GetPrice());
		}

		public virtual bool LockedForSale()
		{
			return _shop.LockedForSale();
		}

		public string GetLocalizedDiscount()
		{
			return ShopGood.HasDiscount ? Localization.Get("LID.Shop.Discount", ShopGood.Discount) : null;
		}

		public override string ToString()
		{
			return string.Format("{0}({1})", GetType().Name, ShopGood.Id);
		}
	}
}
