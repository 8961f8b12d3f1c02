namespace Sh.ServerInteraction
{
    using Utils.Log;

    public class HttpCommandTimeoutType
    {
        public static readonly HttpCommandTimeoutType NoProgressForShortTime = new HttpCommandTimeoutType(true, false);
        public static readonly HttpCommandTimeoutType NotCompletedInLongTime = new HttpCommandTimeoutType(false, true);
        public static readonly HttpCommandTimeoutType Strict = new HttpCommandTimeoutType(true, true);
        private readonly bool _useProgress;
        private readonly bool _useGlobalTimeout;

        private HttpCommandTimeoutType(bool useProgress, bool useGlobalTimeout)
        {
            _useProgress = useProgress;
            _useGlobalTimeout = useGlobalTimeout;

            // The constructor is private and used only by the three instances, none of which has
            // both flags off.
            if (!_useProgress && !_useGlobalTimeout)
            {
                Logger.Error("TimeoutType.IsTimeout wrong settings");
            }
        }

        public bool IsTimeout(long lastProgressMilliseconds, long startLoadingMilliseconds)
        {
            // Seconds are converted to milliseconds; with HttpTimeout at 10, the request times out
            // once more than 10000 ms pass without progress.
            if (_useProgress && GameTime.MillisecondsFromStart - lastProgressMilliseconds > 1000L * GameSettings.HttpTimeout)
            {
                return true;
            }

            if (_useGlobalTimeout && GameTime.MillisecondsFromStart - startLoadingMilliseconds > 1000L * GameSettings.HttpTimeoutNoResult)
            {
                return true;
            }

            return false;
        }
    }
}
