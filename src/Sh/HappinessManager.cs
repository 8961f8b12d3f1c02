/*
 * Tracks the location's happiness between a configured minimum and maximum, lowers it over time,
 * raises it on game events and reports each change to the server. Init sets the starting value and
 * decrease time and enables the manager; until then UpdateGameTime, DeltaCurrent, Increase and
 * SetCurrentValue do nothing. UpdateGameTime applies online decreases whose interval and amount
 * come from the settings entry for the current throne room grade. While the main tutorial runs,
 * the decrease clock still advances but the value is left alone. The current value picks a scale
 * grade, which supplies the icon, color, default equipment and bonus coefficients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class HappinessManager : ITimeDependentBehaviour, IHappinessManager
    {
        /// <summary>
        /// Read once, when the manager is created.
        /// </summary>
        private readonly Happiness _settings = DataHelper.GetHappiness();
        private int _currentValue;
        /// <summary>
        /// Server time up to which decreases have been applied; it only ever moves forward in whole
        /// intervals.
        /// </summary>
        private int _lastDecreaseTime;

        private bool _enable;

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return 1;
        }

        public void UpdateGameTime()
        {
            if (!_enable) return;

            bool changeHappiness = !Main.Instance.Session.Tutorial.IsUnderMainTutorial();

            UpdateDecreasing(changeHappiness);

            if (changeHappiness)
                CheckForLowestState();
        }

        private void CheckForLowestState()
        {
        }

        public int GetDecreaseTime()
        {
            return _lastDecreaseTime;
        }

        /// <summary>
        /// Subscribes to feature changes so the value can be trimmed when the maximum changes, then
        /// enables the manager and only afterwards allows happiness state to be sent to the server.
        /// </summary>
        public void Init(int happiness, int lastDecreaseTime)
        {
            _currentValue = happiness;
            _lastDecreaseTime = lastDecreaseTime;

            Main.Instance.Session.Features._onFeatureChanged += OnFeaturesChanges;

            Logger.LogFormat("HappinessManager init with happiness value: {0}", _currentValue);
            _enable = true;
            ServerInteraction.ClientHappinessStateCommand.EnableSend();
        }

        /// <summary>
        /// The extra-happiness feature feeds GetMax, so a change can lower the cap and the value is
        /// trimmed to it; a value already below the cap is left as is. The field is written
        /// directly, with no logging, screen refresh or server message.
        /// </summary>
        private void OnFeaturesChanges(Settings.LocationFeature.Types.FeatureType featuretype)
        {
            if (featuretype != Settings.LocationFeature.Types.FeatureType.ADDITIONAL_HAPPINESS)
                return;

            _currentValue = Math.Min(_currentValue, GetMax());
        }

        /// <summary>
        /// Adds a signed delta and clamps it to the range. With min 0, max 100 and current 95, +10
        /// gives 100 and -120 gives 0. The result is sent with the current server time.
        /// </summary>
        public void DeltaCurrent(int value)
        {
            if (!_enable) return;

            SetCurrentValue(Mathf.Clamp(GetCurrent() + value, GetMin(), GetMax()));
            ServerInteraction.ClientHappinessStateCommand.Send(_currentValue, GameTime.ServerTime, "CHANGING by rewards");

            Game.Instance.TryToUpdateStatsOnMainScreen();
        }

        /// <summary>
        /// Maps the grade's icon name to a display color; a null or unknown icon gives white.
        /// </summary>
        public Color GetCurrentColor()
        {
            string icon = GetCurrentIcon();
            switch (icon)
            {
                case "black": return Color.grey;
                case "red": return Color.red;
                case "orange": return new Color(252 / 255f, 175 / 255f, 35 / 255f);
                case "yellow": return Color.yellow;
                case "green": return new Color(113 / 255f, 187 / 255f, 127 / 255f);
            }

            return Color.white;
        }

        public string GetCurrentIcon()
        {
            // When the value falls inside no grade range, this is null and no icon is returned.
            HappinessScaleGrade grade = GetHappinessScaleGrade();
            return grade == null ? null : grade.Icon;
        }

        public IList<HappinessScaleGrade.Types.EquipmentInfo> GetCurrentDefaultEquipments()
        {
            // With no grade the default grade's empty list is given, the same instance every time.
            HappinessScaleGrade grade = GetHappinessScaleGrade();
            return (grade ?? HappinessScaleGrade.DefaultInstance).DefaultEquipmentsList;
        }

        /// <summary>
        /// Applies every whole interval elapsed since the last decrease in one step. With interval
        /// Time 60 and Value 2, 150 elapsed units give 2 decreases: the value drops by 4 but not
        /// below min, and the decrease time moves forward 120, so the leftover 30 counts next time.
        /// A Time of 0 turns decreasing off. The server gets the advanced decrease time, not the
        /// current time.
        /// </summary>
        private void UpdateDecreasing(bool changeHappiness)
        {
            IntervalValue interval = GetHappinessSettings().OnlineDecrease;
            if (interval.Time == 0)
                return;

            int timesToDecrease = (GameTime.ServerTime - _lastDecreaseTime) / interval.Time;
            if (timesToDecrease > 0)
            {
                _lastDecreaseTime += timesToDecrease * interval.Time;

                if (changeHappiness)
                {
                    SetCurrentValue(Math.Max(GetCurrent() - timesToDecrease * interval.Value, GetMin()));
                    Logger.LogFormat("HappinessManager online decrease happiness (value: {0})", _currentValue);
                    Game.Instance.TryToUpdateStatsOnMainScreen();

                    ServerInteraction.ClientHappinessStateCommand.Send(_currentValue, _lastDecreaseTime, "ONLINE DECREASING");
                }
            }
        }

        /// <summary>
        /// Finds the entry whose ThroneLevel equals the current throne room grade; with none, it
        /// logs an error and uses the default instance.
        /// </summary>
        private HappinessByThroneLevel GetHappinessSettings()
        {
            int grade = Game.Instance.Location.Rooms.GetThroneRoomGrade();
            for (int i = 0; i < _settings.SettingsByThroneLevelList.Count; i++)
            {
                if (_settings.SettingsByThroneLevelList[i].ThroneLevel == grade)
                    return _settings.SettingsByThroneLevelList[i];
            }

            Logger.Error("GetHappinessSettings no settings for current grade " + grade);
            return HappinessByThroneLevel.DefaultInstance;
        }

        /// <summary>
        /// Returns the first grade whose inclusive MinValue..MaxValue range holds the current
        /// value, so list order decides when ranges overlap.
        /// </summary>
        private HappinessScaleGrade GetHappinessScaleGrade()
        {
            foreach (HappinessScaleGrade scaleGrade in _settings.ScaleGradesList)
            {
                if (scaleGrade.MinValue <= GetCurrent() && scaleGrade.MaxValue >= GetCurrent())
                    return scaleGrade;
            }

            Logger.Error("can't find happiness grade scale for current happiness " + GetCurrent());
            return null;
        }

        public int GetCurrent()
        {
            return _currentValue;
        }

        /// <summary>
        /// The configured maximum plus the extra-happiness feature's added value, when that feature
        /// is present.
        /// </summary>
        public int GetMax()
        {
            int value = 0;

            if (_settings != null)
                value += _settings.MaxHappinessValue;

            if (Main.Instance.Session.Features.HasFeature(Settings.LocationFeature.Types.FeatureType.ADDITIONAL_HAPPINESS))
                value += Main.Instance.Session.Features.GetFeature<AdditionalValueFeatureIntegrator>(Settings.LocationFeature.Types.FeatureType.ADDITIONAL_HAPPINESS).GetAdditionalValue();

            return value;
        }

        public int GetMin()
        {
            return _settings == null ? 0 : _settings.MinHappinessValue;
        }
        
        /// <summary>
        /// Does nothing during the main tutorial. The amount comes from the current throne settings
        /// for this event type, 0 when none is listed. The result is capped at max, with no lower
        /// clamp.
        /// </summary>
        public void Increase(IncreaseEventType eventType)
        {
            if (!_enable || Main.Instance.Session.Tutorial.IsUnderMainTutorial())
                return;

            HappinessByThroneLevel happines = GetHappinessSettings();
            SetCurrentValue(Math.Min(GetCurrent() + GetIncreaseValue(happines, eventType), GetMax()));
            ServerInteraction.ClientHappinessStateCommand.Send(_currentValue, GameTime.ServerTime, "INCREASING by reason " + eventType);

            Game.Instance.TryToUpdateStatsOnMainScreen();
        }

        private static int GetIncreaseValue(HappinessByThroneLevel happines, IncreaseEventType eventType)
        {
            return happines.IncreaseHappinessList.Where(item => item.Type == eventType).Select(item => item.Value).FirstOrDefault();
        }

        /// <summary>
        /// Gives 0 when there is no grade or the grade lists no bonus of this type.
        /// </summary>
        public float GetBonusCoefficient(BonusEffectType type)
        {
            HappinessScaleGrade grade = GetHappinessScaleGrade();
            if (grade == null)
                return 0;
            return grade.BonusesList.Where(item => item.Type == type).Select(item => item.Coefficient).FirstOrDefault();
        }

        private void SetCurrentValue(int value)
        {
            if (!_enable)
                return;

            _currentValue = value;
            Logger.LogFormat("current happiness: {0}", _currentValue);
            Game.Instance.TryToUpdateStatsOnMainScreen();
        }
    }
}
