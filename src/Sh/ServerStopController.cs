using System;

namespace Sh
{
    /// <summary>
    /// The server's planned stop announced by SHUTDOWN_SERVER: how long is left, the text that
    /// tells the player when it happens (in the player's country time), and whether an ad video
    /// may still be started (not once the stop is closer than the battle stop interval).
    /// </summary>
    public class ServerStopController
    {
        private int _stopServerTime;

        public void SetPlannedStopTime(int stopServerTime)
        {
            _stopServerTime = stopServerTime;
        }

        public int GetPlannedStopServerLeftSeconds()
        {
            return Math.Max(0, _stopServerTime - GameTime.ServerTime);
        }

        public bool CanWatchVideo()
        {
            return _stopServerTime == 0 || GetPlannedStopServerLeftSeconds() > DataHelper.StopServer.GetBattleStopTimeInterval();
        }

        public string GetStopDescription()
        {
            int left = GetPlannedStopServerLeftSeconds();
            if (left <= 0)
            {
                return Localization.Get("LID.ServerPlannedStop.Stopped");
            }
            var shift = DataHelper.StopServer.GetTimeShiftForCountry(Main.Instance.Session.Owner.CountryCode);
            var stopTime = DateTimeOffset.FromUnixTimeSeconds(_stopServerTime).UtcDateTime.AddHours(shift);
            return Localization.Get("LID.ServerPlannedStop.Description", stopTime.ToString("HH:mm"), TimeSpan.FromSeconds(left).ToString(@"hh\:mm\:ss"));
        }

        public string GetStopWatchingVideoDescription()
        {
            return Localization.Get("LID.ServerPlannedStop.VideoDisabled");
        }
    }
}
