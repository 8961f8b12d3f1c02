/*
 * Tracks, per offer id, when the offer was last displayed, persisting the time as
 * account-dependent shared data. The constructor loads the stored value, DisplayedNow records the
 * current Unix time and saves it, and the queries compare that time against a never-shown sentinel
 * or the start of the current day.
 */
using System;
using JetBrains.Annotations;

namespace Sh.Offers
{
    public class OfferStatusStorageData
    {
        /// <summary>
        /// Sentinel stored when the offer has never been shown; a real Unix time is never negative.
        /// </summary>
        private const int WasNotDisplayedTime = -1;
        private readonly int _offerId;
        private int _lastDisplayTimeLocalTime;

        public OfferStatusStorageData(int offerId)
        {
            _offerId = offerId;
            _lastDisplayTimeLocalTime = SharedData.AccountDependent.LoadInt(DisplayedSharedDataKey,
                WasNotDisplayedTime);
        }

        [NotNull]
        private string DisplayedSharedDataKey
        {
            get { return "offer_displayed_" + _offerId; }
        }

        public void DisplayedNow()
        {
            _lastDisplayTimeLocalTime = DateUtils.NowToUnixTime();
            Save();
        }

        private void Save()
        {
            SharedData.AccountDependent.SaveInt(DisplayedSharedDataKey, _lastDisplayTimeLocalTime);
        }

        public bool WasDisplayed()
        {
            return _lastDisplayTimeLocalTime != WasNotDisplayedTime;
        }

        public bool WasDisplayedThisDay()
        {
            return IsInThisDay(_lastDisplayTimeLocalTime);
        }

        private static bool IsInThisDay(int localSeconds)
        {
            if (localSeconds == WasNotDisplayedTime)
            {
                return false;
            }

            // The stored value is read as seconds since the Unix epoch in UTC.
            var displayedDayStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(localSeconds);
            DateTime localNow = DateTime.Now;
            // Subtracting the time of day from now gives local midnight; three hours are then
            // added, so a day starts at 03:00 local time.
            DateTime localDayStart = localNow - localNow.TimeOfDay;
            localDayStart = localDayStart.AddHours(3);

            // Before 03:00 the new day has not begun yet: at 01:30, 03:00 today lies ahead of now,
            // so the boundary moves back to 03:00 yesterday.
            if (localDayStart > localNow)
            {
                localDayStart = localDayStart.AddHours(-24);
            }

            return displayedDayStart > localDayStart;
        }
    }
}
