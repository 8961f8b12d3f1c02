/*
 * Preloads profile settings into cached history lengths, tourney cup icons and a list of
 * aggression ranges, then answers lookups from those caches. SetDataReader must run before the
 * getters because it triggers PreloadData. Clear does not touch the cached values, so they stay
 * until the next reader is set. GetAggression turns an attack/defence ratio into one Aggression by
 * scanning the ranges in settings order.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh
{
    public class DataHelperProfile : IDataHelperElement
    {
        private readonly IMessageWrapper<ProfileSettings> _data;
        private readonly List<AggressionWithRange> _aggressions = new List<AggressionWithRange>();
        private string _firstCupIcon;
        private string _secondCupIcon;
        private string _thirdCupIcon;

        private int _aggressionHistoryMaxLength;

        public int KillsAndDeathsHistoryMaxLength { get; private set; }

        public DataHelperProfile()
        {
            _data = MessagesReaderFactory.CreateForMessage(ProfileSettings.DefaultInstance,
                626u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
            PreloadData();
        }

        public void Clear()
        {
            _data.Clear();
        }

        private void PreloadData()
        {
            var profileSettings = _data.GetMessage();
            _aggressionHistoryMaxLength = profileSettings.AggressionHistoryMaxLength;
            KillsAndDeathsHistoryMaxLength = profileSettings.KillsAndDeathsHistoryMaxLength;

            // Each settings entry becomes a range that ends at its own ToRatio and starts at the
            // previous entry's ToRatio, and the first range starts at 0. For ratios 0.5, 1 and 2
            // this gives (0, 0.5], (0.5, 1] and (1, 2].
            _aggressions.Clear();
            var aggressionCount = profileSettings.AggressionSettingsList.Count;
            if (aggressionCount > 0)
            {
                _aggressions.Add(new AggressionWithRange(null, profileSettings.AggressionSettingsList[0],
                    0, _aggressionHistoryMaxLength));
            }
            for (var i = 1; i < aggressionCount; i++)
            {
                _aggressions.Add(new AggressionWithRange(profileSettings.AggressionSettingsList[i - 1], profileSettings.AggressionSettingsList[i],
                    0, _aggressionHistoryMaxLength));    
            }

            _firstCupIcon = profileSettings.TourneyAchievementSettings.FirstIcon;
            _secondCupIcon = profileSettings.TourneyAchievementSettings.SecondIcon;
            _thirdCupIcon = profileSettings.TourneyAchievementSettings.ThirdIcon;
        }

        public Aggression GetAggression(int attacks, int defences)
        {
            // Both counts are floored at 1 to avoid dividing by zero: 0 attacks against 4 defences
            // gives 1/4 = 0.25, and 6 against 2 gives 3.
            var ratio = Mathf.Max(attacks, 1f) / Mathf.Max(defences, 1f);
            foreach (var aggression in _aggressions)
            {
                if (aggression.Contains(ratio))
                {
                    return aggression.GetAggression();
                }
            }
            
            Log.Logger.WarningFormat("Cant find aggression for attacks {0} and defences {1}", attacks, defences);
            // A ratio above the last range, such as 3 with the ranges above, lands here and gets
            // the first range's aggression; with no settings at all, an empty Aggression is
            // returned.
            return _aggressions.Count > 0 ? _aggressions[0].GetAggression() : new Aggression();
        }
        
        public string GetFirstCupIcon()
        {
            return _firstCupIcon;
        }

        public string GetSecondCupIcon()
        {
            return _secondCupIcon;
        }

        public string GetThirdCupIcon()
        {
            return _thirdCupIcon;
        }
        
        /// <summary>
        /// Pairs a ratio interval (from, to] with the Aggression built from its upper settings
        /// entry.
        /// </summary>
        private class AggressionWithRange
        {
            private readonly float _from;
            private readonly float _to;
            private readonly Aggression _aggression;

            public AggressionWithRange(Settings.Aggression from, Settings.Aggression to, int clampFrom, int clampTo)
            {
                _from = from != null ? from.ToRatio : 0;
                _to = to.ToRatio;
                // Bounds outside [clampFrom, clampTo] are warned about and clamped; with clampTo
                // 10, a ToRatio of 12 becomes 10.
                if (_from < clampFrom || _from > clampTo || _to < clampFrom || _to > clampTo || _from > _to)
                {
                    Log.Logger.WarningFormat("wrong aggression range: {0}-{1}", _from, to);
                    _from = Mathf.Clamp(_from, clampFrom, clampTo);
                    _to = Mathf.Clamp(_to, clampFrom, clampTo);
                }
                
                _aggression = new Aggression(to);
            }

            public bool Contains(float ratio)
            {
                // The second clause lets a zero ratio fall into the range that starts at 0.
                return _from < ratio && ratio <= _to || _from == 0 && ratio == 0;
            }

            public Aggression GetAggression()
            {
                return _aggression;
            }
        }

        public class Aggression
        {
            private readonly string _icon;
            private readonly string _description;

            public Aggression(Settings.Aggression data)
            {
                _icon = data.Icon;
                _description = data.Description;
            }

            public Aggression()
            {
                _icon = string.Empty;
                _description = string.Empty;
            }

            public string Icon
            {
                get { return _icon; }
            }

            public string LocalizedDescription
            {
                // The description is passed through Localization.Get on each read rather than
                // being stored translated.
                get { return Localization.Get(_description); }
            }
        }
    }
}
