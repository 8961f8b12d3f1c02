/*
 * Wraps the single PvP settings message and reads per-throne-grade opponent-change data from it.
 * Both lookups scan SettingsByThroneGradeList for an exact grade match and fall back to zero with
 * a warning.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperPvp : IDataHelperElement
    {
        private readonly IMessageWrapper<PvpSettings> _data;

        public DataHelperPvp()
        {
            _data = MessagesReaderFactory.CreateForMessage(PvpSettings.DefaultInstance, 170u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public PvpSettings GetPvpSettings()
        {
            // Returns the message held by the wrapper; both lookups below go through it.
            return _data.GetMessage();
        }

        /// <summary>
        /// The price is always in FOOD and only the amount comes from the matching grade; a missing
        /// grade yields a change costing 0 food.
        /// </summary>
        public KeyValuePair<ResourceType, int> GetChangePvpOpponentPrice(int throneGrade)
        {
            var pvpSettings = GetPvpSettings();
            foreach (var settings in pvpSettings.SettingsByThroneGradeList)
            {
                if (settings.ThroneGrade == throneGrade)
                {
                    return new KeyValuePair<ResourceType, int>(ResourceType.FOOD, settings.ChangeOpponentInfo.FoodPrice);
                }
            }
            
            Logger.Warning("can not find change opponent cooldown for throne " + throneGrade);
            return new KeyValuePair<ResourceType, int>(ResourceType.FOOD, 0);
        }
        
        public int GetChangePvpOpponentCooldown(int throneGrade)
        {
            var pvpSettings = GetPvpSettings();
            foreach (var settings in pvpSettings.SettingsByThroneGradeList)
            {
                if (settings.ThroneGrade == throneGrade)
                {
                    // A missing grade falls through to 0 below, which means no cooldown rather
                    // than an error.
                    return settings.ChangeOpponentInfo.CooldownSec;
                }
            }
            
            Logger.Warning("can not find change opponent cooldown for throne " + throneGrade);
            return 0;
        }
    }
}
