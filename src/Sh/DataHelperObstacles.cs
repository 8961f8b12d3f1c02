/*
 * Looks up obstacle records by id from a lazily read message dictionary. An unknown id is logged
 * as an error and yields null.
 */
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh {
    public class DataHelperObstacles : IDataHelperElement {
        private readonly IMessagesDictionary<Obstacle> _data;

        public DataHelperObstacles() {
            _data = MessagesReaderFactory.CreateForRepeatedWithId(Obstacle.DefaultInstance, 122u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _data.SetDataReader(reader);
        }

        public void Clear() {
            _data.Clear();
        }

        /// <summary>
        /// Callers must handle null, because the error log is the only other sign of a miss.
        /// </summary>
        public Obstacle GetObstacleArticle(int id) {
            Obstacle obstacle;
            if (!_data.TryGetValue(id, out obstacle)) {
                Logger.Error("No obstacle article " + id);
                return null;
            }

            return obstacle;
        }
    }
}
