/*
 * Reads festival settings, travel zones, festival shops, shop goods and global progress entries
 * from one shared reader and serves id lookups over them. GetFestivalShopId walks a festival's
 * content to find the shop of a given visual type. GetFestivalShopPurhases turns the shop goods
 * into the real-money purchases they reference, resolving diamond goods through the injected
 * DataHelperDiamonds. Unknown ids mostly give null, while GetGlobalProgressSettings returns the
 * default instance and GetFestivalShopId returns -1.
 */
using System;
using System.Collections.Generic;

using Sh.Settings;
using Sh.Utils.Log;
using JetBrains.Annotations;
using FestivalShop = Sh.Settings.FestivalShop;

namespace Sh
{
	public class DataHelperFestivals : IDataHelperElement
	{
		private readonly IMessagesDictionary<Festival> _festivalsData;
		private readonly IMessagesDictionary<FestivalTravelZone> _festivalTravelZonesData;
		private readonly IMessagesDictionary<Settings.FestivalShop> _shops;
		private readonly IMessagesCollection<ShopGood> _shopGoods;
		private readonly IMessagesDictionary<FestivalGlobalProgress> _globalProgresses;
		
		private readonly DataHelperDiamonds _diamonds;

		public DataHelperFestivals(DataHelperDiamonds diamonds)
		{
			_festivalsData = MessagesReaderFactory.CreateForRepeatedWithId(Festival.DefaultInstance, 818u);
			_festivalTravelZonesData = MessagesReaderFactory.CreateForRepeatedWithId(FestivalTravelZone.DefaultInstance, 922u);
			_shops = MessagesReaderFactory.CreateForRepeatedWithId(Settings.FestivalShop.DefaultInstance, 850u);
			_shopGoods = MessagesReaderFactory.CreateForRepeated(ShopGood.DefaultInstance, 858u);
			_globalProgresses = MessagesReaderFactory.CreateForRepeatedWithId(FestivalGlobalProgress.DefaultInstance,
				970u);
			
			_diamonds = diamonds;
		}

		public void SetDataReader([NotNull] LazyCodedInputStreamReader reader)
		{
			_festivalsData.SetDataReader(reader);
			_festivalTravelZonesData.SetDataReader(reader);
			_shops.SetDataReader(reader);
			_shopGoods.SetDataReader(reader);
			_globalProgresses.SetDataReader(reader);
		}

		public void Clear()
		{
			_festivalsData.Clear();
			_festivalTravelZonesData.Clear();
			_shops.Clear();
			_shopGoods.Clear();
		}
		
		/// <summary>
		/// Unknown ids give null without logging, as in GetFestivalTravelZone.
		/// </summary>
		public Festival GetFestival(int id)
		{
			Festival res;
			return _festivalsData.TryGetValue(id, out res) ? res : null;
		}

		public FestivalTravelZone GetFestivalTravelZone(int zoneId)
		{
			FestivalTravelZone res;
			return _festivalTravelZonesData.TryGetValue(zoneId, out res) ? res : null;
		}

		[CanBeNull]
		public Settings.FestivalShop GetShopById(int id)
		{
			Settings.FestivalShop res;
			if (_shops.TryGetValue(id, out res))
			{
				return res;
			}
			Logger.Error("can't find festival shop with id " + id);
			return null;
		}

		public IEnumerable<ShopGood> GetGoods()
		{
			return _shopGoods.GetCollection();
		}

		public int GetFestivalShopId(int festivalId, FestivalShopVisual.Types.Type shopType)
		{
			Festival festival = GetFestival(festivalId);
			// Only SHOP content items that carry a ShopFestivalContent extension are considered.
			// The first referenced shop whose visual type matches wins, and an unknown shop id is
			// logged by GetShopById and skipped.
			foreach (FestivalContent content in festival.ContentList)
			{
				if (content.Type == FestivalContentType.SHOP)
				{
					ShopFestivalContent shopContent = content.GetExtension(ShopFestivalContent.Ext);
					if (shopContent != null)
					{
						Settings.FestivalShop shop = GetShopById(shopContent.ShopId);
						if (shop != null && shop.VisualSettings.Type == shopType)
						{
							return shop.Id;
						}
					}
				}
			}
			// -1 marks that no matching shop was found.
			Logger.Error($"can't find shop with type {shopType} in festival with id {festivalId}");
			return -1;
		}

		public IEnumerable<RealPurchase> GetFestivalShopPurhases()
		{
			List<RealPurchase> purhases = new List<RealPurchase>();
			// Goods are converted in collection order. Each diamond or animal good adds one
			// purchase, a premium good up to four, a reward-list good one only when it has a real
			// purchase, and the other listed types none.
			foreach (ShopGood shopGood in _shopGoods.GetCollection())
			{
				switch (shopGood.Type)
				{
					case ShopGood.Types.Type.DIAMOND_GOOD:
						purhases.Add(PurchaseFromDiamod(shopGood));
						break;
					case ShopGood.Types.Type.ANIMAL_GOOD:
						purhases.Add(PurchaseFromAmimal(shopGood));
						break;
					case ShopGood.Types.Type.PREMIUM_GOOD:
						purhases.AddRange(PurcahsesFromPremium(shopGood));
						break;
					case ShopGood.Types.Type.REWARD_LIST_GOOD:
						RealPurchase rewardPurchase = PurchaseFromRewardPack(shopGood);
						if(rewardPurchase != null)
							purhases.Add(rewardPurchase);
						break;
					case ShopGood.Types.Type.UNKNOWN_GOOD:
					case ShopGood.Types.Type.EQUIPMENT_GOOD:
					case ShopGood.Types.Type.PORTAL_SPELL_GOOD:
					case ShopGood.Types.Type.RANDOM_REWARD_GOOD:
					case ShopGood.Types.Type.ROOM_GOOD:
					case ShopGood.Types.Type.SOUL_MODIFIER_GOOD:
					case ShopGood.Types.Type.CRAFT_PIECE_GOOD:
					case ShopGood.Types.Type.RELATIVE_RESOURCE_GOOD:
					case ShopGood.Types.Type.CHEST_GOOD:
					case ShopGood.Types.Type.PERIODIC_CHEST_GOOD:
					case ShopGood.Types.Type.AUTO_CLICKER_GOOD:
					case ShopGood.Types.Type.GENERATED_EQUIPMENT_GOOD:
					case ShopGood.Types.Type.ADS_CHEST_GOOD:
						break;
					// An enum value not listed above throws, so a new good type has to be added to
					// one of the branches.
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			return purhases;
		}

		[CanBeNull]
		private static RealPurchase PurchaseFromRewardPack(ShopGood shopGood)
		{
			var rewardsListGood = shopGood.GetExtension(RewardListGood.Ext);
			return !rewardsListGood.HasRealPurchase ? null : new RealPurchase(rewardsListGood.RealPurchase);
		}

		/// <summary>
		/// The large and small premium each add their purchase, followed by their old price when
		/// present. For example, a large premium with an old price and a small one without give
		/// three purchases.
		/// </summary>
		private static IEnumerable<RealPurchase> PurcahsesFromPremium(ShopGood shopGood)
		{
			List<RealPurchase> purchases = new List<RealPurchase>();
			PremiumGood premGood = shopGood.GetExtension(PremiumGood.Ext);
			if (premGood.HasLargePremium)
			{
				purchases.Add(new RealPurchase(premGood.LargePremium.RealPurchase));
				if (premGood.LargePremium.HasOldPrice)
				{
					purchases.Add(new RealPurchase(premGood.LargePremium.OldPrice));
				}
			}
			if (premGood.SmallPremium != null)
			{
				purchases.Add(new RealPurchase(premGood.SmallPremium.RealPurchase));
				if (premGood.SmallPremium.HasOldPrice)
				{
					purchases.Add(new RealPurchase(premGood.SmallPremium.OldPrice));
				}
			}
			return purchases;
		}

		private static RealPurchase PurchaseFromAmimal(ShopGood shopGood)
		{
			var animalGood = shopGood.GetExtension(AnimalGood.Ext);
			return new RealPurchase(animalGood.RealPurchase);
		}

		private RealPurchase PurchaseFromDiamod(ShopGood shopGood)
		{
			var diamondGood = shopGood.GetExtension(DiamondGood.Ext);
			// The diamond id is resolved through DataHelperDiamonds, and that diamond's SKU info
			// becomes the purchase.
			var diamonds = _diamonds.GetDiamond(diamondGood.DiamondId);

			return new RealPurchase(diamonds.SkusInfo);
		}

		/// <summary>
		/// Unlike the other lookups, a missing id is logged and the message's default instance is
		/// returned instead of null.
		/// </summary>
		public FestivalGlobalProgress GetGlobalProgressSettings(int id)
		{
			FestivalGlobalProgress progress;
			if (_globalProgresses.TryGetValue(id, out progress))
			{
				return progress;
			}
			Logger.Error($"DataHelperFestivals.GetGlobalProgressSettings no data for id {id}");
			return FestivalGlobalProgress.DefaultInstance;
		}
	}
}
