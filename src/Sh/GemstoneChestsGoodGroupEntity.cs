using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;

namespace Sh
{
	/// <summary>
	/// The gemstone chests sold together (a shop good view lists their goods): one tile in the
	/// shop, named and drawn by its first chest, whose purchase dialog offers each chest; each chest
	/// is bought through its own good.
	/// </summary>
	public class GemstoneChestsGoodGroupEntity : BaseShopGoodEntity<ShopGood, GemstoneChestsGoodGroupEntity>, IShopGoodGroup
	{
		private readonly List<IShopGoodEntity> _goods = new List<IShopGoodEntity>();
		private readonly Dictionary<IShopGoodEntity, GemstoneChestWrapper> _wrappers = new Dictionary<IShopGoodEntity, GemstoneChestWrapper>();

		public GemstoneChestsGoodGroupEntity()
		{
		}

		public GemstoneChestsGoodGroupEntity(GemstoneGoodView view, IList<ShopGood> allShopGoods, IShop shop)
		{
			foreach (var id in view.ShopGoodIdsList)
			{
				var shopGood = allShopGoods.FirstOrDefault(good => good.Id == id);
				if (shopGood == null)
				{
					continue;
				}

				var entity = ShopGoodEntitiesFactory.CreateShopGoodEntity(shopGood, shop);
				var chestGood = entity as ChestGoodEntity;
				if (chestGood != null)
				{
					_wrappers[entity] = new GemstoneChestWrapper(chestGood, _goods.Count);
				}
				_goods.Add(entity);
			}

			var first = allShopGoods.FirstOrDefault(good => view.ShopGoodIdsList.Contains(good.Id));
			if (first != null)
			{
				Init(first, shop);
			}
		}

		protected override ShopGood GetExtension(ShopGood shopGood)
		{
			return shopGood;
		}

		/// <summary>
		/// The group itself is never bought: its dialog buys one of its chests.
		/// </summary>
		protected override IPurchaseAction CreatePurchaseAction()
		{
			return null;
		}

		protected override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
		{
			var dialog = Main.Instance.GuiManager.ShowDialog<GemstoneChestsPurchaseDialog>();
			dialog.Init(this);
			return dialog;
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.GemstoneChests;
		}

		public override int GetCount()
		{
			return _goods.Count;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		public IList<IShopGoodEntity> GetShopGoods()
		{
			return _goods;
		}

		public GemstoneChestWrapper GetChestWrapper(ChestGoodEntity chestGood)
		{
			GemstoneChestWrapper wrapper;
			return _wrappers.TryGetValue(chestGood, out wrapper) ? wrapper : null;
		}

		private Chest FirstChest
		{
			get { return _wrappers.Values.Select(w => w.ChestGood.GetChest()).FirstOrDefault(); }
		}

		public string GetTitleLid()
		{
			return GetNameLid();
		}

		public string GetNameLid()
		{
			return FirstChest != null ? FirstChest.Name : string.Empty;
		}

		public string GetIcon()
		{
			return FirstChest != null ? FirstChest.Icon : string.Empty;
		}
	}
}
