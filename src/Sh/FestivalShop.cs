/*
 * Builds a festival shop whose whole catalogue is created once, in the constructor, and then
 * switches between the groups of that catalogue as the server sends state. Construction turns the
 * festival goods into entities and splits them, for each group in this shop's settings, into
 * listed categories, an optional banner category and exclusive goods. Rotated goods from every
 * group go to the rotated-goods behaviour. SetState picks the current group by a shop-and-group
 * key, and the goods, banner, wrapper and restriction lookups all read through that key.
 * Real-money purchases first reserve the good on the server and start the platform purchase only
 * after a status answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Metrica.Common;
using Sh.Data;
using Sh.Festivals;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.Shop.ShopGoods;
using Sh.UnityUI;
using Sh.UnityUI.Offer;
using static Sh.UnityUI.Screens.MainScreen;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class FestivalShop : BaseShop, IFestivalShop
    {
        /// <summary>
        /// Entities for every festival good, sorted by ShopGoodsHelper.SortGoods; category, banner
        /// and exclusive lists are filled by looking goods up here by id.
        /// </summary>
        private readonly List<IShopGoodEntity> _allGoods;
        /// <summary>
        /// Rotated goods of every group and category of this shop, handed to the rotated-goods
        /// behaviour in one call.
        /// </summary>
        private readonly List<IShopGoodEntity> _allRotatedGoods;
        /// <summary>
        /// Has an entry for every group of the shop, even when its list is empty, so SetState also
        /// uses it to tell known groups from unknown ones.
        /// </summary>
        private readonly Dictionary<FestivalShopAndGroupKey, List<IShopGoodEntity>> _allExclusiveGoods;
        private readonly Dictionary<FestivalShopAndGroupKey, Sh.UnityUI.BannerData> _allBanners;
        /// <summary>
        /// Listed categories per group; a category pulled out as the group's banner is not listed
        /// here.
        /// </summary>
        private readonly Dictionary<FestivalShopAndGroupKey, AdditionalShopWrapper> _allGroups;

        /// <summary>
        /// Null until the first accepted SetState; until then the lookups return null or an empty
        /// list.
        /// </summary>
        private FestivalShopAndGroupKey _currentKey;
        private Sh.Settings.FestivalShopVisual _currentVisualSettings;
        private Sh.Settings.FestivalShop _currentShopSettings;
        /// <summary>
        /// The negation of IsSaleAvailable from the last accepted state, reported by LockedForSale.
        /// </summary>
        private bool _lockedForSale;

        /// <summary>
        /// The collections must exist before FestivalGoods is built and InitShopGoods runs, since
        /// InitShopGoods fills them and hands goods to both behaviours.
        /// </summary>
        public FestivalShop(int id)
        {
            Id = id;
            OnChanged = new LockableVoidEvent();
            _allGoods = new List<IShopGoodEntity>();
            _allBanners = new Dictionary<FestivalShopAndGroupKey, Sh.UnityUI.BannerData>();
            _allGroups = new Dictionary<FestivalShopAndGroupKey, AdditionalShopWrapper>();
            _allExclusiveGoods = new Dictionary<FestivalShopAndGroupKey, List<IShopGoodEntity>>();
            _allRotatedGoods = new List<IShopGoodEntity>();
            FestivalGoods = new FestivalGoodsShopBehaviour(this, EventsDispatcher, RotatedGoods);
            AddBehaviour(FestivalGoods);
            InitShopGoods();
        }

        public FestivalGoodsShopBehaviour FestivalGoods { get; private set; }

        public IShopGoodEntity GetFirstShopGood(Func<IShopGoodEntity, bool> predicate)
        {
            return GetShopGoods().FirstOrDefault(predicate);
        }

        /// <summary>
        /// The ads chests the server offers in this shop now; they come with the shop's state.
        /// </summary>
        public IList<AdsChestGoodEntry> AdsChests { get; private set; } = new List<AdsChestGoodEntry>();

        /// <summary>
        /// Stores the list and pushes each entry's state into the ads chest good of the current
        /// group with the same id. Entries whose id matches no good, or matches a good of another
        /// type, are skipped. Because it searches GetShopGoods, it only finds goods once the
        /// current key is set.
        /// </summary>
        private void SetAdsChests(IList<AdsChestGoodEntry> adsChests)
        {
            AdsChests = adsChests;
            foreach (var entry in adsChests)
            {
                var good = GetShopGoods().FirstOrDefault(g => g.GetId().AsInt() == entry.ShopGoodId) as AdsChestGoodEntity;
                if (good != null)
                {
                    good.SetState(entry);
                }
            }
        }

        public LockableVoidEvent OnChanged
        {
            get;
            private set;
        }

        public bool IsWaitForUpdate
        {
            get;
            private set;
        }

        public CurrencyShopSettings CurrencyShopSettings
        {
            get;
            set;
        }

        [CanBeNull]
        public AdditionalShopWrapper GetShopWrapper()
        {
            return _currentKey == null || !_allGroups.ContainsKey(_currentKey) ? null : _allGroups[_currentKey];
        }

        public override int? GetShopId()
        {
            return Id;
        }

        private void InitShopGoods()
        {
            // Settings and visual settings come from the festival data by this shop's id; the
            // visual type later picks the purchase and reward flow.
            _currentShopSettings = DataHelper.Festivals.GetShopById(Id);
            _currentVisualSettings = _currentShopSettings.VisualSettings;

            //создание всех наборов
            foreach (Sh.Settings.ShopGood shopGoodProto in DataHelper.Festivals.GetGoods())
            {
                IShopGoodEntity shopGoodEntity = ShopGoodEntitiesFactory.CreateShopGoodEntity(shopGoodProto, this);
                _allGoods.Add(shopGoodEntity);
            }
            ShopGoodsHelper.SortGoods(_allGoods);


            foreach (Sh.Settings.Group group in _currentShopSettings.GroupsList)
            {
                // Each group gets its key and its exclusive list registered before its categories
                // are read.
                FestivalShopAndGroupKey key = new FestivalShopAndGroupKey(Id, group.Id);
                List<AdditionalShopCategoryWrapper> categoriesForGroup = new List<AdditionalShopCategoryWrapper>();
                Sh.Settings.ChestBannerView bannerView = group.ChestBannerView;

                List<IShopGoodEntity> exclusiveGoodsForGroup = new List<IShopGoodEntity>();
                _allExclusiveGoods[key] = exclusiveGoodsForGroup;

                foreach (Sh.Settings.Group.Types.Category category in group.CategoriesList)
                {
                    List<IShopGoodEntity> goodsInCategory = new List<IShopGoodEntity>();

                    //фиксированные слоты предмета
                    List<IShopGoodEntity> rotatedGoodsInCategory = category.RotatedGoodsList.SelectMany(slot => slot.GoodIdsList.Select(item => ShopGoodsHelper.SelectById(_allGoods, item))).ToList();
                    goodsInCategory.AddRange(rotatedGoodsInCategory);
                    _allRotatedGoods.AddRange(rotatedGoodsInCategory);

                    //случайные слоты предмета
                    List<IShopGoodEntity> randomGoodsInCategory = category.RandomGoodsList.SelectMany(slot => slot.GoodsList.Select(weightedGood => ShopGoodsHelper.SelectById(_allGoods, weightedGood.Good.GoodId))).ToList();
                    goodsInCategory.AddRange(randomGoodsInCategory);

                    // Simple and exclusive goods join the same category; exclusive ones are also
                    // collected for the group so CheckRestrictions can skip restrictions for them.
                    goodsInCategory.AddRange(category.SimpleGoodsList.Select(slot => ShopGoodsHelper.SelectById(_allGoods, slot.GoodId)));
                    List<IShopGoodEntity> exclusiveGoods = new List<IShopGoodEntity>();
                    exclusiveGoods.AddRange(category.ExclusiveGoodsList.Select(id => ShopGoodsHelper.SelectById(_allGoods, id)));
                    goodsInCategory.AddRange(exclusiveGoods);
                    exclusiveGoodsForGroup.AddRange(exclusiveGoods);

                    // Distinct keeps a good once when it sits in more than one list of the
                    // category, e.g. a good listed both as rotated and as simple shows once.
                    AdditionalShopCategoryWrapper wrapper = new AdditionalShopCategoryWrapper(category.CategoryName, goodsInCategory.Distinct());
                    // The category named by the group's banner view becomes the group's banner
                    // instead of a listed category; if several categories carry that name, the
                    // last one read is the banner.
                    if (bannerView != null && bannerView.CategoryName == category.CategoryName)
                    {
                        _allBanners[key] = new Sh.UnityUI.BannerData(wrapper, bannerView);
                    }
                    else
                    {
                        categoriesForGroup.Add(wrapper);
                    }
                }
                // Sorted with the same helper as _allGoods once all categories of the group are
                // read.
                ShopGoodsHelper.SortGoods(exclusiveGoodsForGroup);
                _allGroups[key] = new AdditionalShopWrapper(categoriesForGroup);
            }

            // Both behaviours receive their goods only after all groups are built.
            RotatedGoods.SetAllRotatedGoods(_allRotatedGoods);
            FestivalGoods.SetAllGoods(_allGoods);
        }

        public override List<IShopGoodEntity> GetShopGoods()
        {
            // An empty list, never null, when no group is current.
            return _currentKey == null || !_allGroups.ContainsKey(_currentKey) ? new List<IShopGoodEntity>() : _allGroups[_currentKey].GetAllShopGoods();
        }

        [CanBeNull]
        public Sh.UnityUI.IBannerData GetBanner()
        {
            return _currentKey == null || !_allBanners.ContainsKey(_currentKey) ? null : _allBanners[_currentKey];
        }

        private int _endTime;

        public int GetEndTime()
        {
            return _endTime;
        }

        private IPurchaseStrategy _simpleStrategy;

        public override IPurchaseStrategy CreateSimpleStrategy()
        {
            // Created on first use and reused afterwards; the auto clicker strategy is this same
            // instance.
            return _simpleStrategy ?? (_simpleStrategy = new FestivalPurchaseStrategy(this));
        }

        public override IPurchaseStrategy CreatePremiumStrategy()
        {
            return PremiumPurchaseStrategy.Instance;
        }

        public override IPurchaseStrategy CreateAutoClickerStrategy()
        {
            return CreateSimpleStrategy();
        }

        public int Id
        {
            get;
            private set;
        }

        /// <summary>
        /// A state for another shop, or for a group missing from the settings, is logged and
        /// ignored, leaving the current state untouched. Otherwise the current group, end time and
        /// sale lock are switched, then limited goods, festival goods and ads chests are updated.
        /// </summary>
        public void SetState(FestivalShopContentState state, int endTime)
        {
            if (state.ShopId != Id)
            {
                Logger.Error("Wrong shopId, skip FestivalShopContentState");
                return;
            }
            FestivalShopAndGroupKey newKey = new FestivalShopAndGroupKey(state.ShopId, state.GroupId);
            if (!_allExclusiveGoods.ContainsKey(newKey))
            {
                Logger.Error("Unknown groupId, skip FestivalShopContentState");
                return;
            }
            // The change event is locked while the state changes and called explicitly after
            // unlocking, when the whole new state is in place.
            OnChanged.Lock();
            _currentKey = newKey;
            _endTime = endTime;
            _lockedForSale = !state.IsSaleAvailable;

            LimitedGoods.Init(state.CountedGoodsList, new List<ShopGoodCountEntry>());
            // The group id was checked against the settings above, so the map can be read directly.
            FestivalGoods.SetCurrentGoods(state, _allExclusiveGoods[_currentKey]);

            // Must follow the key change: SetAdsChests finds goods through GetShopGoods, which
            // reads _currentKey.
            SetAdsChests(state.AdsChestsList);

            OnChanged.Unlock();
            OnChanged.Call();
        }

        public Sh.Settings.FestivalShopVisual.Types.Type VisualSettingsType
        {
            get
            {
                return _currentVisualSettings.Type;
            }
        }

        public Sh.Settings.FestivalShopVisual VisualSettings
        {
            get
            {
                return _currentVisualSettings;
            }
        }

        /// <summary>
        /// Three guards run before reserving: diamond prices must be loaded, no reservation or
        /// diamond purchase may be in progress, and the purchase must map to a non-empty sku.
        /// </summary>
        public override void ProcessRealPurchaseGood(IShopGoodEntity shopGood, RealPurchase realPurchase)
        {
            if (ShopManager.DiamondPrices.Empty)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.CantBuy.PricesLoading"));
                Statistics.SendMetric(Statistics.Metric.Billing, 40);
                return;
            }

            // A non-null reserved good means an earlier reservation is still unanswered, so only
            // one real purchase is reserved at a time.
            if (_reservedShopGood != null || ShopManager.DiamondPurchaseInProgress)
            {
                MRGSWrapper.DisplayTransactionInProgressMessage();
                return;
            }

            int shopGoodId = shopGood.GetId().AsInt();
            string sku = ShopManager.DiamondPrices.GetSku(realPurchase);
            if (string.IsNullOrEmpty(sku))
            {
                Logger.LogFormat("FestivalShop.ProcessRealPurchaseGood: wrong sku(shopGood={0})", shopGoodId);
                return;
            }

            // Kept until a reserve callback runs, because the response handler needs the good and
            // purchase to start the platform purchase.
            _reservedShopGood = shopGood;
            _reservedRealPurchase = realPurchase;
            FestivalsCommands.SendReserveRealPurchaseGood(shopGoodId, sku, HandleAnyResponseAfterReserveRealPurchase, HandleErrorAfterReserveRealPurchase);
        }

        private IShopGoodEntity _reservedShopGood;
        private RealPurchase _reservedRealPurchase;

        private void ClearReservedShopGood()
        {
            _reservedShopGood = null;
            _reservedRealPurchase = null;
        }

        /// <summary>
        /// Only a STATUS response starts the platform purchase; LIKE_OFFER shops use the clan gift
        /// wrapper, which reports back through OnFestivalGoodPurchaseCompleted. An ERROR response
        /// shows a message, and any other type raises a critical error.
        /// </summary>
        private void HandleAnyResponseAfterReserveRealPurchase(BaseResponse response)
        {
            if (_reservedRealPurchase == null)
            {
                Logger.Error("FestivalShop.HandleAnyResponseAfterReserveRealPurchase: reservedRealPurchase is null");
            }
            else if (response.Type == BaseResponse.Types.Type.STATUS)
            {
                if (_currentVisualSettings.Type == Sh.Settings.FestivalShopVisual.Types.Type.LIKE_OFFER)
                {
                    MRGSWrapper.Buy(new BuyableClanGiftWrapper(_reservedShopGood, _reservedRealPurchase, OnFestivalGoodPurchaseCompleted));
                }
                else
                {
                    MRGSWrapper.Buy(new BuyableShopGoodWrapper(_reservedShopGood, _reservedRealPurchase));
                }
            }
            else if (response.Type == BaseResponse.Types.Type.ERROR)
            {
                Logger.Error("FestivalShop.HandleAnyResponseAfterReserveRealPurchase: error response");
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Merchant.Purchase.Forbidden.By.Server"));
            }
            else
            {
                ErrorHandler.CriticalError(ErrorType.FestivalShopPurchaseError, "FestivalShop.HandleAnyResponseAfterReserveRealPurchase: Wrong server response " + response.Type);
            }

            // Cleared in every branch, after Buy has been handed the reserved good and purchase,
            // so a later purchase can reserve again.
            ClearReservedShopGood();
        }

        /// <summary>
        /// Request failure: the error is logged and the reservation freed, with no message shown to
        /// the player.
        /// </summary>
        private void HandleErrorAfterReserveRealPurchase(string error)
        {
            Logger.ErrorFormat("FestivalShop.HandleErrorAfterReserveRealPurchase: {0}", error);
            ClearReservedShopGood();
        }

        /// <summary>
        /// Only LIKE_OFFER shops react; COMMANDER_PATH and MERCHANT do nothing, and any other
        /// visual type throws.
        /// </summary>
        public void OnFestivalGoodPurchaseCompleted(IShopGoodEntity shopGood)
        {
            switch (_currentVisualSettings.Type)
            {
                case Settings.FestivalShopVisual.Types.Type.LIKE_OFFER:
                    CloseDialogAndShowRewards(shopGood);
                    break;
                case Settings.FestivalShopVisual.Types.Type.COMMANDER_PATH:
                    break;
                case Settings.FestivalShopVisual.Types.Type.MERCHANT:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only reward-list goods have rewards to show; others are logged and ignored. Open dialogs
        /// are closed only when an offer dialog is among them, and effects play only in a normal
        /// location.
        /// </summary>
        private void CloseDialogAndShowRewards(IShopGoodEntity shopGood)
        {
            Logger.Warning("FestivalShop.CloseDialogAndShowReward: begin!");
            RewardListGoodEntity rewardListGood = shopGood as RewardListGoodEntity;
            if (rewardListGood == null)
            {
                Logger.Warning("FestivalShop.CloseDialogAndShowReward: rewardListGood is null!");
                return;
            }

            if (Main.Instance.GuiManager.HasDialog<OfferDialog>())
            {
                Logger.Warning("FestivalShop.CloseDialogAndShowReward: startClosingDialogs");
                Main.Instance.GuiManager.CloseActiveDialogs();
            }
            else
            {
                Logger.Warning("FestivalShop.CloseDialogAndShowReward: GuiManager has no offersDialog!");
            }

            if (Game.IsOurNormalLocation())
            {
                // The effect is anchored at the offers button and drawn on the canvas above the
                // main screen; either may be null when the button, screen or canvas is missing.
                ContextButton? offersButton = Game.Instance.GetMainScreen().GetContextButton(ButtonType.Offers);
                GameObject offersAnchorGameObject = offersButton?.button.gameObject;
                GameObject parentCanvas = Game.Instance.GetMainScreen() != null ? Game.Instance.GetMainScreen().gameObject : null;
                if (parentCanvas != null)
                {
                    parentCanvas = parentCanvas.GetComponentInParent<Canvas>() != null ? parentCanvas.GetComponentInParent<Canvas>().gameObject : null;
                }
                RewardsManager.PlayEffectsOnGui(parentCanvas, rewardListGood.Rewards, offersAnchorGameObject);
            }
        }

        /// <summary>
        /// Until SetState runs, _endTime is 0, so the shop counts as expired whenever server time
        /// is positive. The end time itself counts as expired: end 500 at server time 500 returns
        /// true.
        /// </summary>
        public override bool IsExpired()
        {
            return _endTime <= GameTime.ServerTime;
        }

        public override bool LockedForSale()
        {
            return _lockedForSale;
        }

        /// <summary>
        /// Exclusive goods of the current group pass without checking restrictions; other goods,
        /// and every good before a group is set, go to the base check. The map is read without
        /// ContainsKey because _currentKey is only assigned after SetState confirmed the key.
        /// </summary>
        public override bool CheckRestrictions(IShopGoodEntity shopGood, Sh.Restrictions.RestrictionsCollection shopGoodRestrictions)
        {
            if (_currentKey != null
                && shopGood != null
                && ShopGoodsHelper.HasShopGood(_allExclusiveGoods[_currentKey], shopGood))
            {
                return true;
            }

            return base.CheckRestrictions(shopGood, shopGoodRestrictions);
        }
    }

    /// <summary>
    /// Key of a shop id and a group id, compared by value, used for the per-group maps.
    /// </summary>
    public class FestivalShopAndGroupKey
    {
        private const int MAX_GROUP_COUNT = 10000;

        private readonly int _shopId;
        private readonly int _groupId;

        public FestivalShopAndGroupKey(int shopId, int groupId)
        {
            _shopId = shopId;
            _groupId = groupId;
        }

        public int ShopId
        {
            get
            {
                return _shopId;
            }
        }

        public int GroupId
        {
            get
            {
                return _groupId;
            }
        }

        /// <summary>
        /// Equal only to another key with the same shop and group ids; null or another type is
        /// unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            var festivalShopAndGroupKey = other as FestivalShopAndGroupKey;
            return festivalShopAndGroupKey != null && Equals(festivalShopAndGroupKey);
        }

        protected bool Equals(FestivalShopAndGroupKey other)
        {
            return _shopId == other._shopId && _groupId == other._groupId;
        }

        /// <summary>
        /// Example: shop 3, group 7 gives 3 * 10000 + 7 = 30007.
        /// </summary>
        public override int GetHashCode()
        {
            return _shopId * MAX_GROUP_COUNT + _groupId;
        }
    }
}
