/*
 * Serves quest, chapter and daily-quest settings from three readers that share one data stream.
 * SetDataReader hands the same reader to all three and then runs PreloadData. PreloadData caches
 * the ads quest, a chest-by-id dictionary and the minimum throne grade from the daily quests
 * message. Quest and chapter lookups log and return null on a miss, so callers must check the
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;
using Log = Sh.Utils.Log;

namespace Sh
{
    public class DataHelperQuests : IDataHelperElement
    {
        private readonly IMessagesDictionary<Quest> _quests;
        private readonly IMessagesDictionary<Chapter> _chapters;
        private readonly IMessageWrapper<DailyQuests> _dailyQuestsData;
        /// <summary>
        /// Filled by PreloadData; until then the ad-quest checks treat it as absent.
        /// </summary>
        private DailyQuests.Types.AdsQuest _adsQuest;
        /// <summary>
        /// Null until PreloadData runs, so GetDailyQuestReward needs SetDataReader to have been
        /// called first.
        /// </summary>
        private Dictionary<int, DailyQuests.Types.QuestPointsChest> _dailyQuestRewards;
        private int _minThroneRoomGrade;

        public DataHelperQuests()
        {
            _quests = MessagesReaderFactory.CreateForRepeatedWithId(Quest.DefaultInstance, 234u);
            _chapters = MessagesReaderFactory.CreateForRepeatedWithId(Chapter.DefaultInstance,
                242u);
            _dailyQuestsData =  MessagesReaderFactory.CreateForMessage(Settings.DailyQuests.DefaultInstance,
                250u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _quests.SetDataReader(reader);
            _chapters.SetDataReader(reader);
            _dailyQuestsData.SetDataReader(reader);
            PreloadData();
        }

        public void Clear()
        {
            _quests.Clear();
            _chapters.Clear();
            _dailyQuestsData.Clear();
        }
        
        public void PreloadData()
        {
            _adsQuest = _dailyQuestsData.GetMessage().AdsQuest;
            // ToDictionary throws if two chests share an Id, which stops the preload before the
            // minimum grade is stored.
            _dailyQuestRewards = _dailyQuestsData.GetMessage().QuestPointsChestsList
                .ToDictionary(p => p.Id, p => p);
            _minThroneRoomGrade = _dailyQuestsData.GetMessage().MinDailyQuestThroneGrade;
        }

        public Quest GetQuest(int id)
        {
            Quest quest;
            if (!_quests.TryGetValue(id, out quest))
            {
                Log.Logger.Error(string.Format("quest with id {0} not found!", id));
                return null;
            }
            
            return quest;
        }

        public bool IsAdQuest(int id)
        {
            // False before PreloadData has run or when no ads quest is cached.
            return _adsQuest != null && _adsQuest.Id == id;
        }

        public string GetAdQuestPlacement()
        {
            // An empty string stands for no ad quest, matching IsAdQuest.
            return _adsQuest != null ? _adsQuest.PlacementId : string.Empty;
        }

        public Chapter GetChapter(int id)
        {
            Chapter chapter;
            if (!_chapters.TryGetValue(id, out chapter))
            {
                Log.Logger.Error(string.Format("chapter with id {0} not found!", id));
                return null;
            }
            
            return chapter;
        }

        public IList<Chapter> GetAllChapters()
        {
            // Returns every chapter from the keyed collection, in whatever order GetValues yields
            // them.
            return _chapters.GetValues();
        }

        public DailyQuests.Types.QuestPointsChest GetDailyQuestReward(int id)
        {
            DailyQuests.Types.QuestPointsChest reward;
            // A missing id is logged and answered with null, as with quests and chapters.
            if (!_dailyQuestRewards.TryGetValue(id, out reward))
            {
                Log.Logger.Error(string.Format("QuestPointsReward with id {0} not found!", id));
                return null;
            }
            
            return reward;
        }

        public int GetMinThroneRoomGradeForDailyQuests()
        {
            return _minThroneRoomGrade;
        }
    }
}
