/*
 * Builds the tourney's shop and per-grade reward tables from a settings message and answers
 * questions about entry prices, refresh costs, ticket sources and news messages. SetDataReader
 * both attaches the reader and calls PreloadData, so the shop, the list of replaceable good ids
 * and the rewards dictionary are built at that moment. Later calls such as GetShop,
 * IsReplaceableGood, ReplaceableGoodsComparator and GetRewardsSettings read these fields and
 * expect SetDataReader to have run first. Other getters read the message directly on each call.
 * TourneyCategoryWrapper is the mutable, name-keyed bucket of goods used while the shop is
 * assembled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Festivals;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Shop;
using Sh.Utils.Log;


namespace Sh.Data{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class DataHelperTourney : IDataHelperElement{
        readonly IMessageWrapper<TourneySettings> _data;
        
        /// <summary>
        /// Built by CreateShop and handed out as is by GetShop.
        /// </summary>
        AdditionalShopWrapper _shop;
        /// <summary>
        /// Ids of the generated goods from every replaceable-goods section, in settings order; that
        /// order drives ReplaceableGoodsComparator.
        /// </summary>
        List<int> _replaceableGoods;
        /// <summary>
        /// Throne room grade to rewards, one entry at most per participation type, filled by
        /// CreateRewards.
        /// </summary>
        Dictionary<int, IList<TourneyRewardsByParticipate>> _rewards;
        

        public DataHelperTourney(){
            _data = MessagesReaderFactory.CreateForMessage(TourneySettings.DefaultInstance, 610u);
        }
        
        
        public void SetDataReader(LazyCodedInputStreamReader reader){
            _data.SetDataReader(reader);
            // The shop and rewards are built here rather than on first use. Clear empties only the
            // wrapper, so these fields keep their values until the next SetDataReader rebuilds
            // them.
            PreloadData();
        }
        
        
        public void Clear(){
            _data.Clear();
        }


        void PreloadData(){
            // CreateShop must read the message before CreateRewards only by convention; they share
            // no state, so either order works.
            CreateShop();
            CreateRewards();
        }
        
        
        void CreateRewards(){
            _rewards = new Dictionary<int, IList<TourneyRewardsByParticipate>>();

            // Dictionary.Add throws ArgumentException if two grade entries share a
            // ThroneRoomGrade.
            foreach (var thronegRoomSetting in _data.GetMessage().SettingsPerThroneRoomGradeList){
                IList<TourneyRewardsByParticipate> rewardsByParticipateList = new List<TourneyRewardsByParticipate>();
                _rewards.Add(thronegRoomSetting.ThroneRoomGrade, rewardsByParticipateList);
				
                // Enum.GetValues walks the participation types in ascending value order, so each
                // grade's list follows that order. Only the first rewards entry per type is used,
                // and a type with no entry is left out.
                foreach (TourneyParticipationType type in Enum.GetValues(typeof(TourneyParticipationType))){
                    var rewardsSetting = thronegRoomSetting.RewardsList.FirstOrDefault(item => item.ParticipationType == type);
                    if (rewardsSetting != null){
                        var rewards = new TourneyRewardsByParticipate(rewardsSetting);
                        rewardsByParticipateList.Add(rewards);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Returns null and logs an error when the grade or the participation type is missing.
        /// Festival extra rewards for the grade, when present, are added to the object returned by
        /// Clone() and not to the stored entry. Without extras the stored entry itself is returned.
        /// </summary>
        public TourneyRewardsByParticipate GetRewardsSettings(int throneGrade, TourneyParticipationType participationType){
            if (_rewards.ContainsKey(throneGrade)){
                var rewardsByParticipation = _rewards[throneGrade].FirstOrDefault(item => item.ParticipationType == participationType);
                
                if (rewardsByParticipation != null){
                    var additionalRewards = FestivalsAdditionalResources.AdditionalTourneyRewards;

                    if (additionalRewards.ContainsKey(throneGrade)){
                        var result = rewardsByParticipation.Clone();
                        result.AddAdditionalRewards(additionalRewards[throneGrade]);
                        return result;
                    }
                    
                    return  rewardsByParticipation;
                }
                Logger.Error("can't find tourney rewards for participation type " + participationType);
                return null;
            }
            Logger.Error("can't find tourney rewards for throne room grade " + throneGrade);
            return null;
        }

        
        /// <summary>
        /// Turns one generated-equipment entry into a ShopGood in the portal category with the
        /// entry's id, price and visibility rules, then attaches a fresh GeneratedEquipmentGood
        /// extension.
        /// </summary>
        static ShopGood CreateGeneratedEquipmentGood(Settings.TourneyShop.Types.GeneratedEquipmentGoodData data){
            var shopGood = new ShopGood(
                data.Id,
                ShopGood.Types.Type.GENERATED_EQUIPMENT_GOOD,
                data.Price,
                CategoryType.PORTAL_CATEGORY,
                null,
                data.VisibilityRestrictionsList);
            
            shopGood.SetExtension(GeneratedEquipmentGood.Ext, new GeneratedEquipmentGood());
            return shopGood;
        }
        
        
        /// <summary>
        /// Merges categories by name across every replaceable-goods section. For example, section A
        /// with category "X" holding goods 1 and 2 and section B with "X" holding good 3 yield one
        /// "X" wrapper with 1, 2, 3. The lazy Select is materialised by AddRange or by the
        /// wrapper's ToList.
        /// </summary>
        List<TourneyCategoryWrapper> ExtractCategoriesFromReplaceableGoods(){
			var categories = new List<TourneyCategoryWrapper>();
            var data = _data.GetMessage().Shop.ReplaceableGoodsList;
            foreach (var replaceableGoods in data){
                foreach (var category in replaceableGoods.CategoriesList){
                    var shopgoods = category.ShopGoodsList.Select(CreateGeneratedEquipmentGood);
                    var found = categories.FirstOrDefault(c => c.Name == category.CategoryName);
                    if (found != null){
                        found.ShopGoods.AddRange(shopgoods);
                    } else{
                        categories.Add(new TourneyCategoryWrapper(category.CategoryName, shopgoods));
                    }
                }
            }
            return categories;
		}
        
        
        /// <summary>
        /// Orders goods by descending position in _replaceableGoods. IndexOf gives -1 for an id not
        /// in the list, so such goods sort after all replaceable ones. Example: lhs at index 0 and
        /// rhs at index 2 give Math.Sign(2 - 0) = 1, so lhs goes after rhs. An absent lhs (-1)
        /// against rhs at 2 gives 1 too.
        /// </summary>
        public int ReplaceableGoodsComparator(IShopGoodEntity lhs, IShopGoodEntity rhs){
			var index1 = _replaceableGoods.IndexOf(lhs.GetId().AsInt());
			var index2 = _replaceableGoods.IndexOf(rhs.GetId().AsInt());
            return Math.Sign(index2 - index1);
        }
        
        
        /// <summary>
        /// The new list holds the same wrapper objects as replaceableCategories, so adding goods to
        /// a found category also changes the wrapper seen by the caller's list. Regular categories
        /// whose name matches a replaceable one are merged into it; others are appended after all
        /// replaceable categories.
        /// </summary>
        List<TourneyCategoryWrapper> AddCategories(List<TourneyCategoryWrapper> replaceableCategories){
            var categories = new List<TourneyCategoryWrapper>();
            categories.AddRange(replaceableCategories);
            
            foreach (var categoryData in _data.GetMessage().Shop.CategoriesList){
                var found = categories.FirstOrDefault(element => element.Name == categoryData.CategoryName);
                if (found != null){
                    found.ShopGoods.AddRange(categoryData.GoodsList);
                } else{
                    categories.Add(new TourneyCategoryWrapper(categoryData.CategoryName, categoryData.GoodsList));
                }
            }
            return categories;
        }
        
        
        void CreateShop(){
            // The ids are collected before AddCategories merges regular goods into the same
            // wrappers. Reversing these steps would mark regular goods sharing a category name as
            // replaceable.
            var data = ExtractCategoriesFromReplaceableGoods();
            _replaceableGoods = new List<int>();
            foreach (var categoryData in data){   
                _replaceableGoods.AddRange(categoryData.ShopGoods.Select(shopGood => shopGood.Id));
            }

            
            var categoriesData = AddCategories(data);
            
            var categories = new List<AdditionalShopCategoryWrapper>();
			// The same TourneyShop instance is passed to every category wrapper.
			var shop = ShopManager.GetShop<TourneyShop>();
			
            categories.AddRange(categoriesData.Select(categoryData => new AdditionalShopCategoryWrapper(
	                categoryData.Name,
	                categoryData.ShopGoods,
	                shop,
	                ShopGoodEntitiesFactory.CreateShopGoodEntity)
	            ));
            
            _shop = new AdditionalShopWrapper(categories);
        }
        
        
        public ResourcesCollection GetParticipationPrice(TourneyParticipationDetails participationDetails){
	        return GetParticipationPrice(participationDetails.ParticipationType, participationDetails.ThroneRoomGrade);
        }

        
        /// <summary>
        /// The throne room settings are looked up even for FREE, so a missing grade is logged there
        /// too. FREE and unknown types both return an empty collection; only an unknown type logs
        /// an error. The ticket and food prices come from the grade's settings.
        /// </summary>
        public ResourcesCollection GetParticipationPrice(TourneyParticipationType participationType, int throneRoomGrade){
            var settings = GetThroneRoomSettings(throneRoomGrade);
            var price    = new ResourcesCollection();
            
            switch (participationType){
                case TourneyParticipationType.FREE:
                   return price;
                case TourneyParticipationType.TOURNEY_TICKET:
                    price[ResourceType.TOURNEY_TICKET] = settings.ParticipatePriceTourneyTicket;
                    break;
                case TourneyParticipationType.FOOD:
                    price[ResourceType.FOOD] = settings.ParticipatePriceFood;
                    break;
                default:
                    Logger.Error("DataHelperTourney.GetParticipationPrice unknown participation type " + participationType);
                    break;
            }
            return price;
        }
        
        
        /// <summary>
        /// A missing grade falls back to the last grade entry in the list, or to the default
        /// instance when the list is empty. Either way the caller gets a non-null value and an
        /// error is logged.
        /// </summary>
        TourneySettings.Types.SettingsPerThroneRoomGrade GetThroneRoomSettings(int throneRoomGrade){
            var settings = _data.GetMessage().SettingsPerThroneRoomGradeList.FirstOrDefault(subSettings => subSettings.ThroneRoomGrade == throneRoomGrade);
            
            if (settings == null){
                Logger.Error("DataHelperTourney.GetThroneRoomSettings no settings for " + throneRoomGrade);
                settings = _data.GetMessage().SettingsPerThroneRoomGradeList.Count > 0 ? _data.GetMessage().SettingsPerThroneRoomGradeList[_data.GetMessage().SettingsPerThroneRoomGradeList.Count - 1] : TourneySettings.Types.SettingsPerThroneRoomGrade.DefaultInstance;
            }
            return settings;
        }

        
        public AdditionalShopWrapper GetShop(){
            return _shop;
        }

        
        public bool IsReplaceableGood(IShopGoodEntity shopGood){
            return _replaceableGoods.Contains(shopGood.GetId().AsInt());
        }
        
        
        /// <summary>
        /// Looks up the first replaceable-goods section for the grade; a grade with no section
        /// gives 0.
        /// </summary>
        public int GetRefreshReplaceableGoodsPriceForThroneGrade(int throneGrade){
            var replaceableGoods = _data.GetMessage().Shop.ReplaceableGoodsList.FirstOrDefault(r => r.ThroneRoomGrade == throneGrade);
            return replaceableGoods == null ? 0 : replaceableGoods.RefreshGoodsPrice;
        }
        
        
        /// <summary>
        /// Same lookup as the refresh price above; a missing grade gives 0 seconds.
        /// </summary>
        public int GetRefreshLockSecondsForThroneGrade(int throneGrade){
            var replaceableGoods = _data.GetMessage().Shop.ReplaceableGoodsList.FirstOrDefault(r => r.ThroneRoomGrade == throneGrade);
            return replaceableGoods == null ? 0 : replaceableGoods.RefreshLockSeconds;
        }

        
        /// <summary>
        /// Unlike GetThroneRoomSettings, this method checks for a null or empty list first and
        /// returns the default instance there. Because of that check, Last() always has an element
        /// to return.
        /// </summary>
        public TourneySettings.Types.SettingsPerThroneRoomGrade GetSettingsForThroneRoom(int throneRoomGrade){
            if (_data == null || _data.GetMessage().SettingsPerThroneRoomGradeNullOrEmpty){
                Logger.Error("DataHelperTourney.GetSettingsForThroneRoom no data");
                return TourneySettings.Types.SettingsPerThroneRoomGrade.DefaultInstance;
            }
            
            var settings = _data.GetMessage().SettingsPerThroneRoomGradeList.FirstOrDefault(subSettings => subSettings.ThroneRoomGrade == throneRoomGrade);
            
            if (settings != null){
                return settings;
            }
            
            Logger.Error("DataHelperTourney.GetSettingsForThroneRoom no settings for grade " + throneRoomGrade);
            return _data.GetMessage().SettingsPerThroneRoomGradeList.Last();
        }
        
        
        public ReadOnlyCollection<TourneySeason.Types.TourneySeasonReward> GetSeasonRewards(){
            return _data.GetMessage().Seasons.RewardsList;
        }

        
        public bool CanGetFromInvasions(){
            return CanGetFromSource(0);
        }
        
        
        public bool CanGetFromChests(){
            return CanGetFromSource(1);
        }
        
        
        public bool CanGetFromQuests(){
            return CanGetFromSource(2);
        }
        
        
        /// <summary>
        /// The bit is shifted first and then masked, since &lt;&lt; binds tighter than &amp;. With
        /// no wrapper or no mask set, every source is allowed. Example: mask 5 (binary 101) allows
        /// invasions (bit 0) and quests (bit 2) but not chests (bit 1).
        /// </summary>
        bool CanGetFromSource(int sourceBit){
            return _data == null || !_data.GetMessage().HasTicketSourcesIntMask || (_data.GetMessage().TicketSourcesIntMask & 1 << sourceBit) != 0;
        }


        public int PhasesCount{
            get => _data.GetMessage().PeriodsCount;
        }
		
		
        public NewsMessage SuperPrizeRewardMessage{
            get => _data.GetMessage().SuperPrizeRewardMessage;
        }
        
        
        public NewsMessage WinnerRewardMessage{
            get => _data.GetMessage().WinnerRewardMessage;
        }
        
        
        public NewsMessage TourneyEndWithoutRewardMessage{
            get => _data.GetMessage().TourneyEndWithoutRewardMessage;
        }
        
        
        public NewsMessage SeasonRewardMessage{
            get => _data.GetMessage().SeasonRewardMessage;
        }
        
        
        public NewsMessage DefaultRewardMessage{
            get => _data.GetMessage().DefaultRewardMessage;
        }


        public int ChatFinishTimeDuration{
            // Returns 0 until the wrapper reports ready or when the message has no chat settings.
            get => _data.IsReady() && _data.GetMessage().TourneyChatSettings != null ? _data.GetMessage().TourneyChatSettings.ChatFinishTimeSec : 0;
        }
	}

	
	/// <summary>
	/// Name is the merge key used by ExtractCategoriesFromReplaceableGoods and AddCategories.
	/// ShopGoods is the list that those merges extend.
	/// </summary>
	public class TourneyCategoryWrapper{
		public readonly string Name;
		public readonly List<ShopGood> ShopGoods;

		public TourneyCategoryWrapper(string name, IEnumerable<ShopGood> shopGoods){
			Name = name;
			// ToList copies the goods into a new list, so later AddRange calls change only this
			// wrapper and not the source sequence.
			ShopGoods = shopGoods.ToList();
		}
	}
}
