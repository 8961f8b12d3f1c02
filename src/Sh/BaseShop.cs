/*
 * Every shop starts with three behaviours (rotated goods, periodic chests and limited goods)
 * sharing one events dispatcher, and subclasses may append more. Session recreation and game-time
 * updates are passed to each behaviour, and a good is visible or buyable only when all of them
 * agree. A completed purchase reaches every behaviour first, then the subclass hook, then
 * ShopManager. All purchase strategies fall back to the simple one that each subclass supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.ServerInteraction;

namespace Sh
{
	/// <summary>
	/// What every shop shares: its events, its rotated goods, purchase completion and the real-money
	/// purchase through the store.
	/// </summary>
	public abstract class BaseShop : IShop
	{
		/// <summary>
		/// Outsiders see this dispatcher as the read-only Events; subclasses and behaviours get the
		/// Mutable type so they can raise events.
		/// </summary>
		private readonly ShopEventsDispatcher.Mutable _eventsDispatcher = new ShopEventsDispatcher.Mutable();
		private readonly List<BaseShopBehaviour> _behaviours = new List<BaseShopBehaviour>();

		protected BaseShop()
		{
			// List order is the order of notification, so behaviours added by subclasses always
			// come after these three.
			RotatedGoods = new RotatedGoodShopBehaviour(this, _eventsDispatcher);
			_behaviours.Add(RotatedGoods);
			PeriodicChests = new PeriodicChestShopBehaviour(this, _eventsDispatcher);
			_behaviours.Add(PeriodicChests);
			LimitedGoods = new LimitedGoodShopBehaviour(this, _eventsDispatcher);
			_behaviours.Add(LimitedGoods);
		}

		protected void AddBehaviour(BaseShopBehaviour behaviour)
		{
			_behaviours.Add(behaviour);
		}

		public ShopEventsDispatcher Events
		{
			get { return _eventsDispatcher; }
		}

		protected ShopEventsDispatcher.Mutable EventsDispatcher
		{
			get { return _eventsDispatcher; }
		}

		public RotatedGoodShopBehaviour RotatedGoods { get; private set; }

		public PeriodicChestShopBehaviour PeriodicChests { get; private set; }

		public LimitedGoodShopBehaviour LimitedGoods { get; private set; }

		public abstract List<IShopGoodEntity> GetShopGoods();

		public virtual int? GetShopId()
		{
			return null;
		}

		public virtual void OnRecreateSession()
		{
			foreach (var behaviour in _behaviours)
			{
				behaviour.OnRecreateSession();
			}
		}

		public virtual void UpdateGameTime()
		{
			foreach (var behaviour in _behaviours)
			{
				behaviour.UpdateGameTime();
			}
		}

		public void RequestState()
		{
			// The callback raises StateChanged only if an override of the overload below runs it;
			// with the base overload, nothing is raised.
			RequestState(response => _eventsDispatcher.CallStateChanged());
		}

		/// <summary>
		/// Shops whose state the server keeps ask for it here; the others have nothing to ask.
		/// </summary>
		public virtual void RequestState(Action<BaseResponse> onResult)
		{
		}

		public virtual bool IsShopGoodVisibleByCustomLogic(IShopGoodEntity shopGood)
		{
			// All stops at the first behaviour that hides the good; every behaviour must allow it.
			return _behaviours.All(behaviour => behaviour.IsVisibleShopGood(shopGood));
		}

		public virtual bool CheckRestrictions(IShopGoodEntity shopGood, RestrictionsCollection shopGoodRestrictions)
		{
			// The base check ignores the good itself and evaluates only the given restrictions in
			// the simple context.
			return shopGoodRestrictions.Check(RestrictionContext.Simple);
		}

		public virtual bool IsExpired()
		{
			return false;
		}

		public virtual bool LockedForSale()
		{
			return false;
		}

		public bool CanPerformPurchase(IShopGoodEntity shopGood)
		{
			// A purchase is allowed only when no behaviour refuses it; for example, a limited good
			// may be refused by its behaviour.
			return _behaviours.All(behaviour => behaviour.CanPerformPurchase(shopGood));
		}

		public void PurchaseCompleted(IShopGoodEntity shopGood)
		{
			foreach (var behaviour in _behaviours)
			{
				behaviour.PurchaseCompleted(shopGood);
			}

			// Behaviours update their own records before the subclass hook and ShopManager see the
			// purchase.
			InternalPurchaseCompleted(shopGood);
			ShopManager.ShopGoodPurchaseComplete(shopGood);
		}

		public virtual void InternalPurchaseCompleted(IShopGoodEntity shopGood)
		{
		}

		/// <summary>
		/// Real money goes through the platform store; the good is completed when the store
		/// confirms payment.
		/// </summary>
		public virtual void ProcessRealPurchaseGood(IShopGoodEntity shopGood, RealPurchase realPurchase)
		{
			// While a diamond purchase is in progress, a message is shown instead and no second
			// store purchase is started.
			if (ShopManager.DiamondPurchaseInProgress)
			{
				MRGSWrapper.DisplayTransactionInProgressMessage();
				return;
			}

			MRGSWrapper.Buy(new BuyableShopGoodWrapper(shopGood, realPurchase));
		}

		public abstract IPurchaseStrategy CreateSimpleStrategy();

		public virtual IPurchaseStrategy CreateRoomStrategy()
		{
			// Room, auto-clicker, relative-resource and premium purchases all use the simple
			// strategy unless a subclass overrides them.
			return CreateSimpleStrategy();
		}

		public virtual IPurchaseStrategy CreateAutoClickerStrategy()
		{
			return CreateSimpleStrategy();
		}

		public virtual IPurchaseStrategy CreateRelativeResourceStrategy()
		{
			return CreateSimpleStrategy();
		}

		public virtual IPurchaseStrategy CreatePremiumStrategy()
		{
			return CreateSimpleStrategy();
		}
	}
}
