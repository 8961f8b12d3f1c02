using System;
using System.Diagnostics;

namespace Sh
{
    /// <summary>
    /// The game's clocks: time since the process started, and the server's clock as last reported
    /// by the server and advanced locally since then.
    /// </summary>
    public static class GameTime
    {
        private static readonly Stopwatch FromStart = Stopwatch.StartNew();
        private static bool _usingStopwatch = true;
        private static int _serverTimeAtUpdate;
        private static long _millisecondsAtUpdate;

        public static long MillisecondsFromStart =>
            _usingStopwatch ? FromStart.ElapsedMilliseconds : (long) (UnityEngine.Time.realtimeSinceStartup * 1000);

        public static int SecondsFromStart => (int) (MillisecondsFromStart / 1000);

        /// <summary>
        /// Seconds of the server's clock; before the first server response it is the local UTC.
        /// </summary>
        public static int ServerTime =>
            _millisecondsAtUpdate == 0 && _serverTimeAtUpdate == 0
                ? Utc
                : _serverTimeAtUpdate + (int) ((MillisecondsFromStart - _millisecondsAtUpdate) / 1000);

        public static int Utc => (int) DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        public static void SetUsingStopwatch(bool value)
        {
            _usingStopwatch = value;
        }

        /// <summary>
        /// Takes the server's clock from a response.
        /// </summary>
        public static void UpdateServerTime(int serverTime)
        {
            _serverTimeAtUpdate = serverTime;
            _millisecondsAtUpdate = MillisecondsFromStart;
        }
    }
}
