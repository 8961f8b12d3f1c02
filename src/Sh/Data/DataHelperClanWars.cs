/*
 * Exposes the clan wars settings message as typed values and lookups; the message is read from the
 * shared config stream under its config id. SetDataReader must hand the wrapper a reader before
 * any getter runs, because every property and method reads the current message through GetMessage,
 * and Clear drops it again. The throne price lookup and the activity rating lookup log an error
 * and return a fallback value instead of throwing when no entry matches.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Data
{
    public class DataHelperClanWars : IDataHelperElement
    {
        private readonly IMessageWrapper<ClanWarsSettings> _rawData;

        public DataHelperClanWars()
        {
            _rawData = MessagesReaderFactory.CreateForMessage(ClanWarsSettings.DefaultInstance,
                (uint) Config.CONFIG_CLAN_WARS_SETTINGS);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _rawData.SetDataReader(reader);
        }

        public void Clear()
        {
            _rawData.Clear();
        }

        public int RequiredClanMembersCount
        {
            get { return _rawData.GetMessage().RequiredClanMembersForRequestSubmit; }
        }

        public int MinMembershipTime
        {
            get { return _rawData.GetMessage().MinMembershipTimeToParticipation; }
        }

        public int ClanWarChatAdditionalTimeSec
        {
            get { return _rawData.GetMessage().ClanWarChatSettings.ChatFinishTimeSec; }
        }

        public int ClanWarAllBattlesDuration
        {
            get { return _rawData.GetMessage().ClanWarSchedule.BattlesDuration; }
        }

        public int ClanWarBattleDuration
        {
            get { return _rawData.GetMessage().BattleRoundDuration; }
        }

        public int MapRefreshTime
        {
            get { return _rawData.GetMessage().ActiveMapRefreshInterval; }
        }

        public int ClanWarChatMessageCooldown
        {
            get { return _rawData.GetMessage().ClanWarChatSettings.MessageCooldown; }
        }

        public int GetPriceForThroneLevel(int level)
        {
            // Takes the first throne entry whose Throne equals the level; with entries for thrones
            // 1, 2 and 3, level 4 finds nothing.
            var food = _rawData.GetMessage().SettingsByThroneList
                .FirstOrDefault(item => item.Throne == level);
            if (food == null)
            {
                Logger.Error("Can't find food price for throne level " + level);
                // A missing level yields the largest int as the price rather than zero, so a
                // missing entry never reads as free.
                return int.MaxValue;
            }

            return food.PlaceSquadFoodPrice;
        }

        public ReadOnlyCollection<ClanResourceRewardSettings.Types.RewardProgress> GetClanResourceRewards()
        {
            return _rawData.GetMessage().RewardSettings.RewardsProgressList;
        }

        public int GetClanWarRating(ClanWarsSettings.Types.ClanWarActivityType actitvityType)
        {
            // Linear scan that returns the rating of the first entry whose type matches; an
            // unmatched type logs an error and yields 0.
            foreach (var setting in _rawData.GetMessage().RatingSettings.ActivityRatingsList)
            {
                if (setting.Type == actitvityType)
                {
                    return setting.Rating;
                }
            }

            Logger.Error("can't find rating settings for activity type " + actitvityType);
            return 0;
        }
    }
}
