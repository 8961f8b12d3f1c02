/*
 * Tracks each periodic chest's cooldown as an absolute server-time finish time per shop good.
 * UpdateCooldown starts a cooldown, GetCooldown turns it into seconds left with a floor of zero,
 * and UpdateGameTime drops finished entries and raises the cooldown-ended event. A good with no
 * entry has no cooldown and can be bought.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sh
{
	/// <summary>
	/// Periodic chests are free to open, then wait out their cooldown; the shop's events tell when
	/// a cooldown starts and ends.
	/// </summary>
	public sealed class PeriodicChestShopBehaviour : BaseShopBehaviour
	{
		private readonly Dictionary<IShopGoodEntity, int> _cooldownFinishTimes = new Dictionary<IShopGoodEntity, int>();

		public PeriodicChestShopBehaviour(IShop shop, ShopEventsDispatcher.Mutable eventsDispatcher) : base(shop, eventsDispatcher)
		{
		}

		public int GetCooldown(IShopGoodEntity shopGood)
		{
			int finishTime;
			// With a finish time of 1000 and a server time of 970 this gives 30; at 1010 it gives
			// 0 rather than -10.
			return _cooldownFinishTimes.TryGetValue(shopGood, out finishTime) ? Math.Max(0, finishTime - GameTime.ServerTime) : 0;
		}

		/// <summary>
		/// The chest was just opened: its cooldown starts now.
		/// </summary>
		public void UpdateCooldown(PeriodicChestGoodEntity shopGood)
		{
			_cooldownFinishTimes[shopGood] = GameTime.ServerTime + shopGood.GetCooldownDuration();
			EventsDispatcher.CallCooldownChanged(shopGood);
		}

		public int GetAvailablePeriodicChestsCount()
		{
			return Shop.GetShopGoods().Count(good => good is PeriodicChestGoodEntity && good.IsVisibleGood() && GetCooldown(good) == 0);
		}

		public override void OnRecreateSession()
		{
			// Clearing on session recreation keeps old finish times from blocking chests in the
			// new session.
			_cooldownFinishTimes.Clear();
		}

		public override void UpdateGameTime()
		{
			// The finished keys are copied into a list first, because removing from the dictionary
			// while enumerating it would throw.
			var ended = _cooldownFinishTimes.Where(pair => pair.Value <= GameTime.ServerTime).Select(pair => pair.Key).ToList();
			foreach (var shopGood in ended)
			{
				_cooldownFinishTimes.Remove(shopGood);
				EventsDispatcher.CallCooldownEnded(shopGood);
			}
		}

		public override bool CanPerformPurchase(IShopGoodEntity shopGood)
		{
			return GetCooldown(shopGood) == 0;
		}

		public override void PurchaseCompleted(IShopGoodEntity shopGood)
		{
		}

		public override bool IsVisibleShopGood(IShopGoodEntity shopGood)
		{
			return true;
		}
	}
}
