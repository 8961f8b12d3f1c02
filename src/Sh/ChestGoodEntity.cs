using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh
{
	public class ChestGoodEntity : BaseShopGoodEntity<ChestGood, ChestGoodEntity>
	{
		protected override ChestGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(ChestGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.Chest;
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
		/// Buys through the shop's simple strategy (price check, then purchase), without the
		/// good's info dialog; true when it went through.
		/// </summary>
		public bool TryCompletePurchaseWithSimpleStrategy()
		{
			return GetShop().CreateSimpleStrategy().TryPerformPurchase(this, CreatePurchaseAction());
		}

		/// <summary>
		/// The animal the chest's rewards hold, or null.
		/// </summary>
		public Animal GetAnimal()
		{
			var pack = DataHelper.RewardPacks.GetRewardPack(GetChest().RewardPackId);
			if (pack == null)
			{
				return null;
			}

			foreach (var element in pack.RewardPack.ElementsList)
			{
				if (element.HasReward && element.Reward.Type == Reward.Types.Type.ANIMAL_REWARD)
				{
					return DataHelper.Animals.GetById(element.Reward.GetExtension(ServerInteraction.AnimalReward.Ext).AnimalId);
				}
			}

			return null;
		}

		/// <summary>
		/// A chest with an animal is bought through the simple strategy too.
		/// </summary>
		public void TryProcessPurchaseWithSimpleStrategy()
		{
			TryCompletePurchaseWithSimpleStrategy();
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
			return DataHelper.Chests.GetChest(ShopGoodExtension.ChestId);
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly ChestGoodEntity _shopGood;

			public PurchaseAction(ChestGoodEntity shopGood)
			{
				_shopGood = shopGood;
			}

			public override void SendPurchaseToServer()
			{
				ServerConnector.Instance.Send(new ExtendedGameRequest<ShopGoodIdRequest>(BaseRequest.Types.Type.BUY_CHEST,
					ShopGoodIdRequest.Cmd, new ShopGoodIdRequest(_shopGood.GetId().AsInt())));
			}

			/// <summary>
			/// The price is paid and the chest goes to storage at once, as the server does.
			/// </summary>
			public override void ApplyChangesAfterPurchase()
			{
				Game.Instance.Location.OurResources.DeltaResources(_shopGood.GetPrice().Invert());
				RewardsManager.GiveChest(_shopGood.GetChest().Id, 1, "shop");
			}
		}
	}
}
