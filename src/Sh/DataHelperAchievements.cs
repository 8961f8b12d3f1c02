/*
 * Holds achievement definitions keyed by id, loaded from the config stream, and answers lookups by
 * id plus a crown total over all loaded achievements. A reader must be set through SetDataReader
 * before any lookup, and Clear releases the data.
 */
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperAchievements : IDataHelperElement
    {
        private readonly IMessagesDictionary<Achievement> _data;

        public DataHelperAchievements()
        {
            _data = MessagesReaderFactory.CreateForRepeatedWithId<Achievement>(Achievement.DefaultInstance,
                (uint) Config.CONFIG_ACHIEVEMENT);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public Achievement GetAchievement(int id)
        {
            Achievement result;
            if (!_data.TryGetValue(id, out result))
            {
                Logger.ErrorFormat("Achievement {0} does not exists", id);
                // Unknown ids are logged and answered with the shared default instance, never with
                // null.
                return Achievement.DefaultInstance;
            }
            return result;
        }

        public int GetMaxAchievementLevel()
        {
            return 5;
        }

        public int GetTotalCrowns()
        {
            var count = 0;
            foreach (var achievement in _data.GetValues())
            {
                // Each level counts as one crown and an achievement with no levels adds 0, so
                // achievements with 5, 0 and 2 levels give 7.
                count += achievement.LevelsNullOrEmpty ? 0 : achievement.LevelsList.Count;
            }
            return count;
        }
    }
}
