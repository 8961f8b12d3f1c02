/*
 * Reads breeding settings from the config stream and derives from them the total breeding duration
 * and the pregnancy cooldown for a throne grade.
 */
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperBreeding : IDataHelperElement
    {
        private readonly IMessageWrapper<BreedingSettings> _data;

        public DataHelperBreeding()
        {
            _data = MessagesReaderFactory.CreateForMessage(BreedingSettings.DefaultInstance,
                (uint) Config.CONFIG_BREEDING_SETTINGS);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public BreedingSettings GetBreedingSettings()
        {
            // A null message is replaced by the default instance, so the methods below always get
            // an object to read from.
            return _data.GetMessage() ?? BreedingSettings.DefaultInstance;
        }

        public int GetBreedingFullTime()
        {
            var breedingSettings = GetBreedingSettings();
            // The full time is the sum of the three phases; stand 10, talk 20 and breeding 30 give
            // 60.
            return breedingSettings.StandTime + breedingSettings.TalkTime + breedingSettings.BreedingTime;
        }

        public int GetBreedingCooldown(int throneRoomGrade)
        {
            var breedingSettings = GetBreedingSettings();

            foreach (var elem in breedingSettings.SettingsByThroneGradeList)
            {
                if (elem.ThroneGrade != throneRoomGrade)
                {
                    continue;
                }
                return elem.PregnancyCooldownSec;
            }
            // A grade with no entry gets 0, and no error is logged.
            return 0;
        }
    }
}
