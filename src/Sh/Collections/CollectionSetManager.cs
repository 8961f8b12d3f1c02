/*
 * Runs one collection set. It holds per-collection harvest records, the full-progress reward flags
 * and the collectors pass state, and hands out the card, quest, time, shop, ad, rating and
 * travel-zone parts through getters. It acts as its own progress and pass manager, and the quest
 * manager it creates reads harvest state back through it. LoadAfterCardsLoaded rebuilds state from
 * a server entry. Harvesting a collection spends one copy of each of its cards, tells the server,
 * opens the chest, bumps the harvest record and notifies quests. The rating, shop, ad controller
 * and travel zone stay null until their setters are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Collections.Data;
using Sh.Checkers;
using Sh.Collections.Counters;
using Sh.Festivals;
using Sh.Festivals.RatingTop;
using Sh.Festivals.TravelZone;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.Shop.ShopGoods;
using Sh.Utils.Log;
using CollectionSet = Sh.Collections.Data.CollectionSet;


namespace Sh.Collections
{
    public class CollectionSetManager : ICollectionSetManager, ICollectionsProgressManager, ICollectorsPassManager
    {
        public event Action<CardsCollection> CollectionHarvested;
        public event Action FullProgressRewardHarvested;
        public event Action CollectorsPassStateChanged;
        public event Action GlobalRewardChanged;

        private readonly CollectionSet _data;
        private readonly CardsHolder _cards;

        /// <summary>
        /// Maps collection id to its harvest record. Collections never harvested have no entry and
        /// read as zero harvests and no bonus.
        /// </summary>
        private readonly Dictionary<int, CollectionInfo> _collectionIdToState;
        private readonly CollectionSetTimeManager _timeManager;
        private readonly CollectionQuestsManager _quests;
        private FestivalRatingTop _rating;
        private FestivalAdController _adController;
        private IFestivalShop _shop;

        private bool _collectorsPassEnabled;
        private bool _globalRewardCollected;
        /// <summary>
        /// Becomes true when the full reward is collected with the pass on, or when the pass is
        /// enabled after the reward was already collected.
        /// </summary>
        private bool _globalRewardCollectedWithCollectorsPass;
        private IFestivalTravelZone _travelZone;

        private readonly Action _refreshMainRewardCallback;
        private CollectionsEntry.Types.GlobalReward _globalReward;

        public CollectionSetManager(CollectionSet data, CardsHolder cards, Action refreshMainRewardCallback)
        {
            // Passing this lets quest progress read IsCollectionHarvestedAtLeastOnce from this
            // manager.
            _quests = new CollectionQuestsManager(data, this);
            _cards = cards;
            _collectionIdToState = new Dictionary<int, CollectionInfo>();
            _data = data;
            _timeManager = new CollectionSetTimeManager();
            _refreshMainRewardCallback = refreshMainRewardCallback;
            _counters = new CollectionNotificationCounters(this);
        }

        public void SetRating(FestivalRatingTop rating)
        {
            _rating = rating;
        }

        public int CollectionsSetId
        {
            get { return _data.Id; }
        }
        
        public void Enable(int endTime, int dropSwitchOffTimeOffset)
        {
            _timeManager.Enable(endTime, dropSwitchOffTimeOffset);
        }

        public void Disable()
        {
            _timeManager.Disable();
        }

        public void SwitchOffDrop()
        {
            _timeManager.SwitchOffDrop();
        }

        public void LoadAfterCardsLoaded(CollectionsEntry state)
        {
            _collectionIdToState.Clear();
            for (var i = 0; i < state.CollectionsList.Count; i++)
            {
                var info = state.CollectionsList[i];
                _collectionIdToState[info.CollectionId] = new CollectionInfo(info.HarvestedCount,
                    info.HasHarvestedWithCollectorsPass);
            }

            _globalRewardCollected = state.GlobalReward.IsHarvested;
            _globalRewardCollectedWithCollectorsPass = state.GlobalReward.IsHarvestedWithCollectorPass;

            // Raises QuestStateChanged for each claimed quest during this call, after the
            // collection records above are already rebuilt.
            _quests.Load(state);

            _collectorsPassEnabled = state.HasCollectorPass;

            // GlobalRewardChanged fires on the first load, and after that only when the server's
            // reward entry differs from the one held.
            if (_globalReward == null || !_globalReward.Equals(state.GlobalReward))
            {
                _globalReward = state.GlobalReward;
                if (GlobalRewardChanged != null)
                {
                    GlobalRewardChanged();
                }
            }

            // Counters are refreshed last, once all the state above has been replaced.
            _counters.OnCollectionsLoaded();
        }

        public CollectionSet Data
        {
            get { return _data; }
        }

        public ICollectionsProgressManager GetProgress()
        {
            return this;
        }

        public ICollectionsCardsManager GetCards()
        {
            return _cards;
        }

        public ICollectorsPassManager GetCollectorsPass()
        {
            return this;
        }

        public ICollectionTimeManager GetTime()
        {
            return _timeManager;
        }

        public ICollectionQuestsManager GetQuests()
        {
            return _quests;
        }

        public FestivalRatingTop GetRating()
        {
            return _rating;
        }

        public IFestivalShop GetShop()
        {
            return _shop;
        }

        public FestivalAdController GetAd()
        {
            return _adController;
        }

        public IFestivalTravelZone GetTravelZone()
        {
            return _travelZone;
        }

        public CollectionsEntry.Types.GlobalReward GlobalReward
        {
            get { return _globalReward; }
        }

        public int GetTotalAnyHarvestedCollectionsCount()
        {
            // Counts repeats: a collection harvested twice plus another harvested once give 3.
            return _collectionIdToState.Sum(pair => pair.Value.HarvestedCount);
        }

        public int GetAnyHarvestedCollectionsCountInGroup(int groupId)
        {
            var group = Data.GetGroup(groupId);

            // Sums the records whose collection id belongs to the group. Collections in the group
            // with no record add nothing.
            return _collectionIdToState
                .Where(pair =>
                    group.GetCollections().Any(collection =>
                        collection.Id == pair.Key))
                .Sum(pair => pair.Value.HarvestedCount);
        }

        public void CollectRewardsForCollection(int collectionId)
        {
            if (!IsCollectionReadyToHarvest(collectionId))
            {
                Logger.Error("CollectionSetManager.CollectRewardsForCollection collections is not ready");
                return;
            }

            var collection = Data.GetCollection(collectionId);

            // One copy of every card in the collection is spent locally before the server is told.
            _cards.DecrementByHarvestCollection(collection);

            CollectionsCommands.SendHarvestCollection(collectionId);

            
            RewardsManager.GiveChestAndOpenImmediately(collection.ChestId, "CollectRewardsForCollection");

            CollectionInfo state;
            if (_collectionIdToState.TryGetValue(collectionId, out state))
            {
                state.IncreaseCollectedCount(IsCollectorsPassEnabled());
            }
            else
            {
                // A first harvest creates the record with a count of 1 and a bonus flag equal to
                // the current pass state.
                _collectionIdToState[collectionId] = new CollectionInfo(1, IsCollectorsPassEnabled());
            }

            // The record is updated before quests are notified, so quest listeners that re-read
            // progress already see this harvest.
            _quests.HarvestCollection(collection);

            if (CollectionHarvested != null)
            {
                CollectionHarvested(collection);
            }
        }

        public int GetCollectionReadyToHarvestCount(int collectionId)
        {
            var collection = Data.GetCollection(collectionId);
            if (collection == null)
            {
                return 0;
            }

            // The number of possible harvests is the smallest owned count among the collection's
            // cards: counts 2, 5 and 1 give 1. This expects at least one card in the collection,
            // since LINQ Min throws on an empty sequence.
            return collection.GetCards().Min(card => _cards.GetCollectedCardCount(card.Id));
        }

        public bool IsCollectionReadyToHarvest(int collectionId)
        {
            return GetCollectionReadyToHarvestCount(collectionId) > 0;
        }

        public bool IsCollectionHarvestedAtLeastOnce(int collectionId)
        {
            CollectionInfo state;
            if (!_collectionIdToState.TryGetValue(collectionId, out state))
            {
                return false;
            }

            return state.HarvestedCount > 0;
        }


        public bool IsFullRewardCollected()
        {
            return _globalRewardCollected;
        }

        public UniqueItemView GetFullRewardUniqueView()
        {
            return _data.GetFullRewardUniqueView();
        }

        private readonly CollectionNotificationCounters _counters;

        public ICollectionNotificationCounters GetCounters()
        {
            return _counters;
        }

        public bool IsReadyToCollectFullReward()
        {
            // Uses total harvests including repeats, so one collection harvested several times can
            // reach the threshold on its own.
            return !IsFullRewardCollected() &&
                   GetTotalAnyHarvestedCollectionsCount() >= Data.GetTotalCollectionsCountForFullReward();
        }

        public void CollectFullReward()
        {
            // Guards only against collecting twice; readiness from IsReadyToCollectFullReward is
            // not checked here.
            if (_globalRewardCollected)
            {
                Logger.Error("CollectionSetManager.CollectFullReward already collected");
                return;
            }

            var isCollectorsPassEnabled = IsCollectorsPassEnabled();

            //смотрим состояние коллектора пасса при сборе награды действия коллекций
            _globalRewardCollected = true;
            // OR-ing keeps a true value that server state already loaded.
            _globalRewardCollectedWithCollectorsPass |= isCollectorsPassEnabled;

            CollectionsCommands.SendHarvestMainReward(Data.Id);

            // The callback given at construction runs after the command is sent and before
            // FullProgressRewardHarvested.
            _refreshMainRewardCallback.Invoke();

            if (FullProgressRewardHarvested != null)
            {
                FullProgressRewardHarvested();
            }
        }

        public bool IsBonusRewardReceivedForCollection(int collectionId)
        {
            CollectionInfo info;
            return _collectionIdToState.TryGetValue(collectionId, out info) && info.BonusRewardCollected;
        }

        public bool IsCollectorsPassEnabled()
        {
            return _collectorsPassEnabled;
        }

        public bool IsBonusRewardCollectedForFullReward()
        {
            return _globalRewardCollectedWithCollectorsPass;
        }

        public void EnableFromReward()
        {
            // A repeat enable is logged but still runs the steps below.
            if (_collectorsPassEnabled)
            {
                Logger.Error("CollestionSetManager.EnableFromReward already enabled");
            }

            _collectorsPassEnabled = true;

            // If the full reward was already collected, it now also counts as collected with the
            // pass.
            _globalRewardCollectedWithCollectorsPass |= _globalRewardCollected;

            // Only collections that already have a record get the bonus here. Collections
            // harvested later take the bonus from the pass flag when their record is created or
            // bumped.
            foreach (var pair in _collectionIdToState)
            {
                _collectionIdToState[pair.Key].CollectorsPassPurchased();
            }

            if (CollectorsPassStateChanged != null)
            {
                CollectorsPassStateChanged();
            }
        }

        public RewardListGoodEntity GetCollectorsPassGood()
        {
            // GetShop returns null until SetShop is called. This picks the first visible
            // reward-list good whose view type is the collectors pass, or returns null.
            return GetShop()
                .GetFirstShopGood(entity =>
                {
                    var goods = entity as RewardListGoodEntity;
                    return goods != null && goods.GetViewData() != null &&
                           goods.GetViewData().ViewType == RewardListGoodView.Types.ViewType.COLLECTORS_PASS &&
                    goods.IsVisibleGood();
                }) as RewardListGoodEntity;
        }

        public void OpenCollectorPassDialog()
        {
            var firstRewardListGoodEntity = GetCollectorsPassGood();
            if (firstRewardListGoodEntity != null)
            {
                firstRewardListGoodEntity.TryPurchase();
            }
            else
            {
                Logger.Error("CollectionSetManager.OpenCollectorPassDialog no suitable shop good");
            }
        }

        public void SetAdController(FestivalAdController adController)
        {
            _adController = adController;
            // The counters are told once an ad controller has been supplied.
            _counters.AdvertisementInited();
        }

        public void SetShop(IFestivalShop shop)
        {
            _shop = shop;
        }

        public void SetTravelZone(IFestivalTravelZone value)
        {
            _travelZone = value;
        }

        public void Dispose()
        {
            _counters.Dispose();
        }
    }
}
