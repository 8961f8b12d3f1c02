/*
 * Wraps a shop good whose extension names a chest and a cooldown. Its purchase sends an open
 * request with the good's id and applies the price locally. The remaining cooldown is asked from
 * the shop's periodic-chest tracker on every call and is never cached, and the good can be claimed
 * only while that value is 0.
 */
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh
{
	public class PeriodicChestGoodEntity : BaseShopGoodEntity<PeriodicChestGood, PeriodicChestGoodEntity>
	{
		protected override PeriodicChestGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(PeriodicChestGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.PeriodicChest;
		}

		public override int GetCount()
		{
			return 1;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		/// <summary>
		/// The chest's content and chances, with the buy button.
		/// </summary>
		protected override UnityUI.IPurchaseInfoDialog ShowDefaultPurchaseInfo()
		{
			var dialog = Main.Instance.GuiManager.ShowDialog<UnityUI.ChestContentInfoDialog>();
			dialog.Init(this);
			return dialog;
		}

		public Chest GetChest()
		{
			// The chest is looked up by the id in the extension on every call.
			return DataHelper.Chests.GetChest(ShopGoodExtension.ChestId);
		}

		public int GetCooldownDuration()
		{
			// This is the configured cooldown length, while GetCooldown returns the time still
			// remaining.
			return ShopGoodExtension.Cooldown;
		}

		public int GetCooldown()
		{
			return GetShop().PeriodicChests.GetCooldown(this);
		}

		public bool IsCanClaimGood()
		{
			// Any remaining cooldown other than exactly 0 blocks the claim.
			return GetCooldown() == 0;
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly PeriodicChestGoodEntity _shopGood;

			public PurchaseAction(PeriodicChestGoodEntity shopGood)
			{
				_shopGood = shopGood;
			}

			public override void SendPurchaseToServer()
			{
				// The request carries only the good's id as an int.
				OpenChestCommand.SendPeriodic(_shopGood.GetId().AsInt());
			}

			/// <summary>
			/// The price is paid at once; the server opens the chest and its answer brings the rewards.
			/// </summary>
			public override void ApplyChangesAfterPurchase()
			{
				Game.Instance.Location.OurResources.DeltaResources(_shopGood.GetPrice().Invert());
			}
		}
	}
}
