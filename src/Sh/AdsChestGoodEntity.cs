using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh
{
	/// <summary>
	/// A chest earned by watching ads: each ad the server counts gives the watch reward and starts
	/// a cooldown; once the set number of ads is watched the chest can be opened, which starts the
	/// count again.
	/// </summary>
	public class AdsChestGoodEntity : BaseShopGoodEntity<AdsChestGood, AdsChestGoodEntity>
	{
		public enum AdsChestState
		{
			CanWatch,
			CanClaimChest,
			UnderCooldown,
			NotAvailable
		}

		private int _lastWatchTime;

		public event Action OnRefresh;
		public event Action OnGetRewardForWatching;
		public event Action<IShopGoodEntity> OnCooldownChanged;

		public int WatchedCount { get; private set; }

		/// <summary>
		/// Set while an ad is shown and the server has not counted it yet.
		/// </summary>
		public bool WaitingForNotification { get; private set; }

		public int MaxWatchCount
		{
			get { return ShopGoodExtension.MaxWatchCount; }
		}

		public int WatchCooldown
		{
			get { return ShopGoodExtension.Cooldown; }
		}

		public Chest Chest
		{
			get { return DataHelper.Chests.GetChest(ShopGoodExtension.ChestId); }
		}

		public int CooldownLeftTime
		{
			get { return Math.Max(0, _lastWatchTime + WatchCooldown - GameTime.ServerTime); }
		}

		public AdsChestState State
		{
			get
			{
				if (WatchedCount >= MaxWatchCount)
				{
					return AdsChestState.CanClaimChest;
				}

				if (CooldownLeftTime > 0)
				{
					return AdsChestState.UnderCooldown;
				}

				return Ad.AdIronSourceVideoManager.Instance.IsAvailable() ? AdsChestState.CanWatch : AdsChestState.NotAvailable;
			}
		}

		protected override AdsChestGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(AdsChestGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.AdsChest;
		}

		public override int GetCount()
		{
			return 1;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		public string GetPlacementId()
		{
			return ShopGoodExtension.PlacementId;
		}

		public IEnumerable<KeyValuePair<ResourceType, int>> GetWatchingReward()
		{
			return ShopGoodExtension.HasWatchReward
				? ResourcesCollection.CreateFromData(ShopGoodExtension.WatchReward)
				: ResourcesCollection.CreateEmpty();
		}

		public void StartWaitingForNotification(int time)
		{
			WaitingForNotification = true;
			Refresh();
		}

		/// <summary>
		/// The server's state of the chest: ads watched and when the last one was.
		/// </summary>
		public void SetState(AdsChestGoodEntry entry)
		{
			WatchedCount = entry.WatchedCount;
			_lastWatchTime = entry.LastWatchTime;
			Refresh();
		}

		/// <summary>
		/// The server counted a watched ad: its reward is given and the cooldown starts.
		/// </summary>
		public void OnAdWatched()
		{
			WaitingForNotification = false;
			WatchedCount++;
			_lastWatchTime = GameTime.ServerTime;
			if (ShopGoodExtension.HasWatchReward)
			{
				RewardsManager.GiveWithoutCheck(RewardsManager.CreateResourceReward(ShopGoodExtension.WatchReward));
			}

			if (OnGetRewardForWatching != null)
			{
				OnGetRewardForWatching();
			}

			Refresh();
			if (OnCooldownChanged != null)
			{
				OnCooldownChanged(this);
			}
		}

		/// <summary>
		/// The server is asked to open the chest, which is opened here at once; counting starts
		/// again.
		/// </summary>
		public void OpenChest()
		{
			if (State != AdsChestState.CanClaimChest)
			{
				return;
			}

			ServerConnector.Instance.Send(new ExtendedGameRequest<OpenAdsChestRequest>(BaseRequest.Types.Type.OPEN_ADS_CHEST,
				OpenAdsChestRequest.Cmd, new OpenAdsChestRequest(GetId().AsInt(), GetShop().GetShopId())));
			RewardsManager.GiveChestAndOpenImmediately(ShopGoodExtension.ChestId, "ads_chest");
			WatchedCount = 0;
			Refresh();
		}

		private void Refresh()
		{
			if (OnRefresh != null)
			{
				OnRefresh();
			}
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly AdsChestGoodEntity _shopGood;

			public PurchaseAction(AdsChestGoodEntity shopGood)
			{
				_shopGood = shopGood;
			}

			public override void SendPurchaseToServer()
			{
			}

			public override void ApplyChangesAfterPurchase()
			{
			}
		}
	}
}
