/*
 * Exposes level records keyed by level number, and maps an experience amount to a level by
 * scanning the values in collection order.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh {
    public class DataHelperLevel : IDataHelperElement {
        private readonly IMessagesDictionary<Level> _data;

        public DataHelperLevel() {
            _data = MessagesReaderFactory.CreateForRepeatedWithId(Sh.Settings.Level.DefaultInstance, 282u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _data.SetDataReader(reader);
        }

        public void Clear() {
            _data.Clear();
        }

        public IList<Level> GetLevels() {
            return _data.GetValues();
        }

        public Level GetLevel(int level) {
            Level result;
            return !_data.TryGetValue(level, out result) ? null : result;
        }

        /// <summary>
        /// Takes the last element of GetValues as the maximum level, so this is only the highest
        /// level when the values are stored in ascending order.
        /// </summary>
        public Level GetMaxLevel() {
            var values = _data.GetValues();
            return values[values.Count - 1];
        }

        /// <summary>
        /// Returns the first level whose RequiredExperience is at least value. With thresholds 0,
        /// 100 and 250, a value of 120 yields the 250 level. A value above every threshold falls
        /// back to GetMaxLevel.
        /// </summary>
        public Level GetLevelByExperience(int value) {
            foreach (var level in _data.GetValues())
                if (level.RequiredExperience >= value) {
                    return level;
                }

            return GetMaxLevel();
        }
    }
}
