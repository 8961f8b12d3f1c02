/*
 * Serves the advertising settings message: the client advertising list, several optional ids and
 * numbers, and lookups of advertising entries and of their per-throne watch rewards. Optional
 * scalar fields fall back to 0 when the message does not carry them, while the list lookups fall
 * back to null. Every getter reads the message through the wrapper, so SetDataReader has to run
 * first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperAdvertising : IDataHelperElement
    {
        private readonly IMessageWrapper<AdvertisingSettings> _data;

        public DataHelperAdvertising()
        {
            _data = MessagesReaderFactory.CreateForMessage<AdvertisingSettings>(AdvertisingSettings.DefaultInstance,
                (uint) Config.CONFIG_ADVERTISING_SETTINGS);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public IList<AdvertisingOnClient> GetClientAdvertisings()
        {
            return _data.GetMessage().AdvertisingOnClientList;
        }

        public int GetTourneyAdvertisingId()
        {
            // The Has check separates an absent field from a stored one; an absent field reads as
            // 0 here, the same as a stored 0.
            return _data.GetMessage().HasTourneyAdvertisementId
                ? _data.GetMessage().TourneyAdvertisementId
                : 0;
        }

        public int GetPortalAdvertisingId()
        {
            return _data.GetMessage().HasPortalAdvertisementId
                ? _data.GetMessage().PortalAdvertisementId
                : 0;
        }

        public int GetFoodAdvertisingId()
        {
            return _data.GetMessage().HasFoodAdvertisementId
                ? _data.GetMessage().FoodAdvertisementId
                : 0;
        }

        public int GetFoodResourcesPercent()
        {
            return _data.GetMessage().HasFoodResourcesPercent
                ? _data.GetMessage().FoodResourcesPercent
                : 0;
        }

        public int GetFoodOfferDelayAfterRefuse()
        {
            return _data.GetMessage().HasFoodOfferDelayAfterRefuse
                ? _data.GetMessage().FoodOfferDelayAfterRefuse
                : 0;
        }

        public ReadOnlyCollection<Restriction> GetFoodAdvertisementRestrictions()
        {
            // Returns null, not an empty collection, when there are no restrictions, so callers
            // must check for null before iterating.
            return _data.GetMessage().FoodAdvertisementRestrictionsNullOrEmpty
                ? null
                : _data.GetMessage().FoodAdvertisementRestrictionsList;
        }

        public Advertising GetAdvertisingById(int id)
        {
            // The first entry whose AdsId matches wins; a miss logs an error and returns null.
            foreach (var item in _data.GetMessage().AdvertisingList)
            {
                if (item.AdsId == id)
                {
                    return item;
                }
            }
            Logger.Error("can't find advertising settings for id " + id);
            return null;
        }

        public ReadOnlyCollection<Advertising> GetAllAdvertisings()
        {
            return _data.GetMessage().AdvertisingList;
        }

        /// <summary>
        /// Picks the watch reward entry with the highest FromThrone not above the grade, starting
        /// from the first list entry, which is taken without a grade check. Example: FromThrone
        /// values 1, 3 and 5 with grade 4 start at 1, move to 3 because 3 is at most 4 and above 1,
        /// then skip 5, giving 3.
        /// </summary>
        public static Advertising.Types.WatchRewardsByThrone GetRewardsForThrone(Advertising advertising,
            int throneRoomGrade)
        {
            Advertising.Types.WatchRewardsByThrone result = null;
            foreach (var setting in advertising.WatchRewardsList)
            {
                if (result == null)
                {
                    result = setting;
                    continue;
                }
                if (setting.FromThrone <= throneRoomGrade && setting.FromThrone > result.FromThrone)
                {
                    result = setting;
                }
            }
            
            // Only an empty WatchRewardsList leaves the result null, since the first entry is
            // always taken.
            if (result == null)
            {
                Logger.Error("DataHelperAdvertising.GetRewardsForThrone no settings for grade " +
                             throneRoomGrade);
            }
            return result;
        }
    }
}
