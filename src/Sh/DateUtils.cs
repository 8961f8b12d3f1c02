using System;
using System.Collections.Generic;

namespace Sh
{
    /// <summary>
    /// Durations and dates as the game shows them: a duration as its largest units ("1d 2h"), a
    /// countdown as a clock ("01:02:03"), a server time as the player's local date.
    /// </summary>
    public static class DateUtils
    {
        private const int SecondsInMinute = 60;
        private const int SecondsInHour = 60 * SecondsInMinute;
        private const int SecondsInDay = 24 * SecondsInHour;

        /// <summary>
        /// At most partsCount units, counted from the largest one that is not zero; zero units
        /// after it are left out. A negative duration shows as zero.
        /// </summary>
        public static string FormatSeconds(int seconds, int partsCount = 4)
        {
            seconds = Math.Max(0, seconds);
            var units = new[] { seconds / SecondsInDay, seconds % SecondsInDay / SecondsInHour, seconds % SecondsInHour / SecondsInMinute, seconds % SecondsInMinute };
            var names = new[] { "d", "h", "m", "s" };
            int first = Array.FindIndex(units, unit => unit != 0);
            if (first < 0)
            {
                return "0" + names[3];
            }
            var parts = new List<string>();
            for (int i = first; i < units.Length && i < first + partsCount; i++)
            {
                if (units[i] != 0)
                {
                    parts.Add(units[i] + names[i]);
                }
            }
            return string.Join(" ", parts);
        }

        /// <summary>
        /// "mm:ss" under an hour, "hh:mm:ss" from an hour, the hours going on past a day.
        /// </summary>
        public static string FormatTimer(int seconds)
        {
            seconds = Math.Max(0, seconds);
            int hours = seconds / SecondsInHour;
            int minutes = seconds % SecondsInHour / SecondsInMinute;
            int secs = seconds % SecondsInMinute;
            return hours > 0 ? $"{hours:00}:{minutes:00}:{secs:00}" : $"{minutes:00}:{secs:00}";
        }

        public static string GetDate(int unixTime, bool withTime = false, bool withYear = false)
        {
            var date = DateTimeOffset.FromUnixTimeSeconds(unixTime).ToLocalTime();
            return date.ToString((withYear ? "dd.MM.yyyy" : "dd.MM") + (withTime ? " HH:mm" : ""));
        }

        public static int GetDaysFromSeconds(int seconds)
        {
            return seconds / SecondsInDay;
        }

        public static int NowToUnixTime()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
