/*
 * Reads the portal settings message and answers per-level, timing and rating-top queries from it,
 * and it also provides a shop built from the message's categories. SetDataReader must come first,
 * because it also builds the shop wrapper against the PortalShop from ShopManager. Clear leaves
 * that shop in place. Per-level queries take the first LevelsList entry with a matching Level, and
 * return zero, an empty string or an empty list when there is none. Spell lookups are delegated to
 * DataHelperSpells.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Shop;
using Sh.Spells;

namespace Sh.Portal {
    public class DataHelperPortal : IDataHelperElement {

        private readonly IMessageWrapper<Settings.Portal> _portal;
        private readonly DataHelperSpells _spells;
        
        /// <summary>
        /// Rebuilt by PreloadData on each SetDataReader call; null until the first call.
        /// </summary>
        private AdditionalShopWrapper _shop;
        
        public DataHelperPortal(DataHelperSpells spells) {
            _portal = MessagesReaderFactory.CreateForMessage(Settings.Portal.DefaultInstance, 506u);
            _spells = spells;
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _portal.SetDataReader(reader);
            PreloadData();
        }

        public void Clear() {
            _portal.Clear();
        }

        /// <summary>
        /// Each settings category becomes a wrapper bound to the portal shop and to the factory
        /// that creates its goods. When there are no categories, an empty shop wrapper is still
        /// created.
        /// </summary>
        private void PreloadData() {
            var shop = ShopManager.GetShop<PortalShop>();
            List<AdditionalShopCategoryWrapper> categories = new List<AdditionalShopCategoryWrapper>();
            
            var settingsCategories = _portal.GetMessage().Shop;
            if (!settingsCategories.CategoriesNullOrEmpty) {
                foreach (var category in settingsCategories.CategoriesList) {
                    categories.Add(
                        new AdditionalShopCategoryWrapper(
                            category.CategoryName,
                            category.GoodsList,
                            shop,
                            ShopGoodEntitiesFactory.CreateShopGoodEntity
                        )
                    );
                }
            }
            _shop = new AdditionalShopWrapper(categories);
        }

        public PortalSpell GetSpell(int spellId) {
            return _spells.GetPortalSpell(spellId);
        }

        public int GetLevelFoodPrice(int level) {
            var levelEntry = _portal.GetMessage().LevelsList.FirstOrDefault(element => element.Level == level);
            return levelEntry != null ? levelEntry.FoodPrice : 0;
        }

        public string GetLevelBackgroundImage(int level) {
            var levelEntry = _portal.GetMessage().LevelsList.FirstOrDefault(element => element.Level == level);
            return levelEntry != null ? levelEntry.BackgroundImage : string.Empty;
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<string> GetLevelRequiredMobImages(int level) {
            var levelEntry = _portal.GetMessage().LevelsList.FirstOrDefault(element => element.Level == level);
            // An unknown level gets a new empty read-only collection rather than null.
            return levelEntry != null ? levelEntry.RequiredMobImagesList : new System.Collections.ObjectModel.ReadOnlyCollection<string>(new List<string>());
        }

        /// <summary>
        /// Collects the mob ids of boss entries across all waves, in wave order. A boss that
        /// appears in several waves is listed once per appearance.
        /// </summary>
        public IList<int> GetLevelWavesBosses(int level) {
            var result = new List<int>();
            var levelEntry = _portal.GetMessage().LevelsList.FirstOrDefault(element => element.Level == level);
            if (levelEntry == null) {
                return result;
            }
            foreach (var mobWave in levelEntry.WavesList) {
                foreach (var mob in mobWave.SpecificMobsList) {
                    if (mob.Boss) {
                        result.Add(mob.MobLevel.MobId);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Win rewards always come first, and the first-win extras are appended after them only
        /// when firstWin is true.
        /// </summary>
        public IList<Reward> GetLevelRewards(int level, bool firstWin) {
            var levelEntry = _portal.GetMessage().LevelsList.FirstOrDefault(element => element.Level == level);
            var result = new List<Reward>();
            if (levelEntry == null) {
                return result;
            }

            result.AddRange(levelEntry.WinRewardsList);
            if (firstWin) {
                result.AddRange(levelEntry.AdditionalFirstWinRewardsList);
            }

            return result;
        }

        public int GetLevelMobsPower(int level) {
            var levelEntry = _portal.GetMessage().LevelsList.FirstOrDefault(element => element.Level == level);
            return levelEntry != null ? levelEntry.MobsPower : 0;
        }

        public int GetLevelMaxVisibilityCompleteCount() {
            return _portal.GetMessage().LevelCompletedListLength;
        }

        public int GetOpenPeriod() {
            return _portal.GetMessage().OpenPeriod;
        }

        public int GetScoopDurationLimit() {
            return _portal.GetMessage().ScoopDurationLimit;
        }

        /// <summary>
        /// The shop phase length is read from the CloseDelay setting.
        /// </summary>
        public int GetShopPhaseDuration() {
            return _portal.GetMessage().CloseDelay;
        }
        
        public AdditionalShopWrapper GetShop() {
            return _shop;
        }

        public int GetMinRequiredThroneRoomGrade() {
            return _portal.GetMessage().RequiredThroneGrade;
        }

        public IList<TopPlaceReward> GetAllRatingTopRewards() {
            return _portal.GetMessage().Top.TopPlaceRewardsList;
        }

        public int GetRatingTopSize() {
            return _portal.GetMessage().Top.TopSize;
        }
        
        /// <summary>
        /// Treats TopPlaceRewardsList as sorted by Place, with each entry covering places from its
        /// own Place up to just before the next entry's Place. With entries at places 1, 2 and 4,
        /// place 3 gets the place 2 rewards. Any place not matched by a band gets the last entry
        /// when it is at most GetRatingTopSize. With a top size of 10, place 7 gets the place 4
        /// rewards, and place 11 gets an empty list.
        /// </summary>
        public IList<Reward> GetRatingTopReward(int place) {

            var rewards = _portal.GetMessage().Top.TopPlaceRewardsList;
            for (int i = 0; i < rewards.Count - 1; i++) {
                if (place >= rewards[i].Place && place < rewards[i + 1].Place) {
                    return rewards[i].RewardsList;
                }
            }
            
            if (rewards.Count > 0 && place <= GetRatingTopSize()) {
                return rewards[rewards.Count - 1].RewardsList;
            }

            return new List<Reward>();
        }

        public int GetAppliedRewardsLifetime() {
            return _portal.GetMessage().Top.AppliedRewardsLifetime;
        }

        public int GetRewardsLifetime() {
            return _portal.GetMessage().Top.RewardsLifetime;
        }
    }
}
