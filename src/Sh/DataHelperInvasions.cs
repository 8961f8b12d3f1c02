/*
 * Serves invasion settings looked up by integer id from a lazily read message dictionary, and
 * picks the settings for one throne grade inside an invasion. SetDataReader must be called before
 * any lookup. Clear empties the dictionary.
 */
using Sh.Settings;

namespace Sh {
    public class DataHelperInvasions : IDataHelperElement {
        private readonly IMessagesDictionary<Invasion> _data;
    
        public DataHelperInvasions() {
            _data = MessagesReaderFactory.CreateForRepeatedWithId<Invasion>(Sh.Settings.Invasion.DefaultInstance, 402u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _data.SetDataReader(reader);
        }

        public void Clear() {
            _data.Clear();
        }

        /// <summary>
        /// Returns the first entry whose ThroneGrade equals throneRoomGrade. It returns null when
        /// the invasion id is unknown or no entry matches; for example, grade 3 against entries for
        /// grades 1 and 2 gives null.
        /// </summary>
        public Invasion.Types.InvasionSettingsForThroneGrade GetInvasionThroneGradeSettings(int invasionId, int throneRoomGrade) {
            Invasion invasion = GetInvasion(invasionId);
            if (invasion == null)
                return null;
            foreach (Invasion.Types.InvasionSettingsForThroneGrade invasionSettingsForThroneGrade in invasion.InvasionSettingsForThroneGradeList) {
                if (invasionSettingsForThroneGrade.ThroneGrade == throneRoomGrade)
                    return invasionSettingsForThroneGrade;
            }

            return null;
        }

        public Invasion GetInvasion(int invasionId) {
            Invasion invasion;
            return !_data.TryGetValue(invasionId, out invasion) ? null : invasion;
        }
    }
}
