/*
 * Reads the crusade settings and crusade battle-shop settings messages through two message
 * wrappers that share one reader, and answers lookups against them by throne level, attempt
 * number, fighter stat or rating place. Spell lookups are passed on to the injected
 * DataHelperSpells. The crusade shop for each throne is built lazily from the settings on the
 * first GetShop call and cached in _shops, guarded by _shopInitialized. SetDataReader and Clear
 * forward to both wrappers.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Battle.LoadingTasks;
using Sh.Settings;
using Sh.Shop;
using Sh.Spells;
using Sh.Utils.Log;

namespace Sh.Data
{
	public class DataHelperCrusade : IDataHelperElement
	{
		private readonly IMessageWrapper<CrusadeSettings> _crusadeSettings;
		private readonly IMessageWrapper<CrusadeBattleShopSettings> _crusadeBattleShop;
		private readonly DataHelperSpells _spells;
		/// <summary>
		/// Set once CreateShop has filled _shops. Neither this flag nor _shops is reset by Clear,
		/// so shops that have been built stay cached.
		/// </summary>
		private bool _shopInitialized;
		/// <summary>
		/// Crusade shop per throne level; a later settings entry with the same throne replaces an
		/// earlier one.
		/// </summary>
		private readonly Dictionary<int, AdditionalShopWrapper> _shops = new Dictionary<int, AdditionalShopWrapper>();

		public DataHelperCrusade(DataHelperSpells spells)
		{
			_crusadeSettings = MessagesReaderFactory.CreateForMessage(CrusadeSettings.DefaultInstance, 722u);
			_crusadeBattleShop = MessagesReaderFactory.CreateForMessage(CrusadeBattleShopSettings.DefaultInstance, 730u);
			_spells = spells;
		}

		public void SetDataReader([NotNull] LazyCodedInputStreamReader reader)
		{
			_crusadeSettings.SetDataReader(reader);
			_crusadeBattleShop.SetDataReader(reader);
		}

		public void Clear()
		{
			_crusadeSettings.Clear();
			_crusadeBattleShop.Clear();
		}

		public int MaxSpellsCount
		{
			get { return _crusadeSettings.GetMessage().MaxSpellsCount; }
		}

		public int MaxUnitsCount
		{
			get { return _crusadeSettings.GetMessage().MaxUnitsCount; }
		}

		public int MinUnitsCount
		{
			get { return _crusadeSettings.GetMessage().MinUnitsCount; }
		}

		public int MinThroneRoomGrade
		{
			get { return _crusadeSettings.GetMessage().MinThroneRoomGrade; }
		}

		/// <summary>
		/// An attempt counts as free for premium only when its price entry has a non-premium price
		/// but no premium price; an unknown throne or attempt number yields false.
		/// </summary>
		public bool IsAttemptFreeForPremium(int throneLevel, int attemptNum)
		{
			// With the alternative-prices feature on, every attempt is treated as paid, before any
			// settings are read.
			if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.ALTERNATIVE_CRUSADE_PRICES))
			{
				//always pay for crusade, do not show free battle
				return false;
			}
			SettingsByThrone throneSettings = _crusadeSettings.GetMessage().SettingsByThroneList.FirstOrDefault(s => s.Throne == throneLevel);
			if (throneSettings == null)
			{
				return false;
			}
			PriceSettings.Types.CrusadePriceSettings currentNumSettings =
				throneSettings.Price.CrusadeNumPricesList.FirstOrDefault(p => p.CrusadeNum == attemptNum);
			if (currentNumSettings == null)
			{
				return false;
			}
			// Example: the entry for attempt 2 with a non-premium price set and premium unset
			// gives true; with both set it gives false.
			return currentNumSettings.HasNonPremium && !currentNumSettings.HasPremium;
		}

		public MercenaryByFighterStat GetMercenaryShopSettings(int fighterStat)
		{
			// Each pack holds an inclusive [min; max] range in FighterStatList[0] and [1]. The
			// first pack whose range contains fighterStat wins, and First throws
			// InvalidOperationException when none does.
			IList<MercenaryByFighterStat> settings = _crusadeBattleShop.GetMessage().MercenariesByFighterStatsList;
			//example: 19 belongs to [19;49] mercenaries pack settings
			return settings.First(mbf => mbf.FighterStatList[0] <= fighterStat && fighterStat <= mbf.FighterStatList[1]);
		}

		public SpellsByThrone GetSpellShopSettings(int throneLevel)
		{
			IList<SpellsByThrone> settings = _crusadeBattleShop.GetMessage().SpellsByThronesList;
			// First throws when no entry has this throne level, unlike GetThroneSettings, which
			// logs and returns null.
			return settings.First(mbf => mbf.Throne == throneLevel);
		}

		public CrusadeSpell GetSpell(int spellId)
		{
			return _spells.GetCrusadeSpell(spellId);
		}

		public RewardPack CollectRewardPacks(int throneLevel, int lastBattleNumWon)
		{
			// Collects one reward pack reference per reward whose battle number is at most
			// lastBattleNumWon, in settings order. For example, rewards at battles 1, 3 and 5 with
			// lastBattleNumWon 3 yield the packs for battles 1 and 3.
			List<RewardElement> rewardElements = GetThroneSettings(throneLevel).RewardsList
				.Where(r => r.BattleNum <= lastBattleNumWon)
				.Select(r => new RewardElement(null, new RewardPackRef(r.RewardPackId))).ToList();
			return new RewardPack(rewardElements);
		}

		public SettingsByThrone GetThroneSettings(int throneLevel)
		{
			// Takes the first entry matching the throne; a missing one is logged as an error and
			// null is returned.
			SettingsByThrone rewardsByThroneLevel = _crusadeSettings.GetMessage().SettingsByThroneList.FirstOrDefault(s => s.Throne == throneLevel);
			if (rewardsByThroneLevel == null)
			{
				Logger.Error($"No crusade settings for throne = {throneLevel}");
				return null;
			}
			return rewardsByThroneLevel;
		}

		public CrusadeTop GetCrusadeTop()
		{
			return _crusadeSettings.GetMessage().TopSettings;
		}

		public IList<Reward> GetRatingTopReward(int place)
		{
			CrusadeTop topSettings = _crusadeSettings.GetMessage().TopSettings;
			var placeRewards = topSettings.PlaceRewardsList;

			// PlaceRewardsList is read as ascending interval starts: entry i covers places from
			// its Place up to, but not including, the next entry's Place. Example: starts 1, 4, 11
			// give place 3 the first entry's rewards and place 7 the second's.
			for (int i = 0; i < placeRewards.Count - 1; i++)
			{
				if (place >= placeRewards[i].Place && place < placeRewards[i + 1].Place)
				{
					return placeRewards[i].RewardsList;
				}
			}
			//if place is inside toppersSize, place is in last interval of settings
			if (placeRewards.Count > 0 && place <= topSettings.TopSize)
			{
				// With starts 1, 4, 11 and TopSize 50, places 11 through 50 land here in the last
				// interval.
				return placeRewards[placeRewards.Count-1].RewardsList;
			}
			// Places past TopSize, such as 51 in that example, or an empty rewards list give an
			// empty list rather than null.
			return new List<Reward>();
		}

		public int GetAppliedRewardsLifetime()
		{
			return _crusadeSettings.GetMessage().TopSettings.AppliedRewardsLifetime;
		}

		/// <summary>
		/// Количество секунд, в течении которыых можно было забрать награду за топ.
		/// </summary>
		public int GetRewardsLifetime()
		{
			return _crusadeSettings.GetMessage().TopSettings.RewardsLifetime;
		}

		public int GetRecommendedFighterLevel()
		{
			return _crusadeSettings.GetMessage().RecommendedFighterLevel;
		}

		public NewsMessage GetNewsMessage()
		{
			return _crusadeSettings.GetMessage().ComebackLetter.NewsMessage;
		}

		/// <summary>
		/// Builds one AdditionalShopWrapper per settings shop, keyed by throne. It runs at most
		/// once because the flag is set after the loop.
		/// </summary>
		private void CreateShop()
		{
			if (_shopInitialized) 
				return;

			CrusadeShop shop = ShopManager.GetShop<CrusadeShop>();
			IList<Settings.CrusadeShop> shopList = _crusadeSettings.GetMessage().ShopsList;
			
			foreach (Settings.CrusadeShop crusadeShop in shopList)
			{
				int throne = crusadeShop.Throne;

				// Categories repeated under the same name within one shop are merged. Later goods
				// are appended to the first category's list, which keeps its first-appearance
				// position.
				List<TourneyCategoryWrapper> tmpCategories = new List<TourneyCategoryWrapper>();
				foreach (Settings.CrusadeShop.Types.CrusadeShopCategory categoryData in crusadeShop.CategoriesList)
				{
					TourneyCategoryWrapper existingCategory = tmpCategories.FirstOrDefault(element => element.Name == categoryData.CategoryName);
					if (existingCategory != null)
					{
						existingCategory.ShopGoods.AddRange(categoryData.GoodsList);
					}
					else
					{
						tmpCategories.Add(new TourneyCategoryWrapper(categoryData.CategoryName, categoryData.GoodsList));
					}
				}
				List<AdditionalShopCategoryWrapper> tourneyCategoryWrappers = new List<AdditionalShopCategoryWrapper>();
				// Each merged category is wrapped together with the CrusadeShop instance and the
				// shop-good entity factory.
				tourneyCategoryWrappers.AddRange(tmpCategories.Select(categoryData => new AdditionalShopCategoryWrapper(categoryData.Name, categoryData.ShopGoods, shop, ShopGoodEntitiesFactory.CreateShopGoodEntity)));
				AdditionalShopWrapper newShop = new AdditionalShopWrapper(tourneyCategoryWrappers);
				_shops[throne] = newShop;
			}
			_shopInitialized = true;
		}

		/// <summary>
		/// Builds the shop cache on first use, then looks up by throne grade. A grade with no shop
		/// is logged and null is returned.
		/// </summary>
		public AdditionalShopWrapper GetShop(int throneRoomGrade)
		{
			if (!_shopInitialized)
				CreateShop();
			AdditionalShopWrapper returnShop;
			if (!_shops.TryGetValue(throneRoomGrade, out returnShop))
				Logger.ErrorFormat("DataHelperCrusade.GetShop: empty settings for throne {0}", throneRoomGrade);

			return returnShop;
		}
	}
}
