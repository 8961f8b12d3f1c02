namespace Sh.Utils
{
    /// <summary>
    /// Счётчик временного интервала.
    /// </summary>
    public class TimeIntervalCounter
    {
        /// <summary> 
        /// Интервал. 
        /// </summary>
        private readonly int _intervalMilliseconds;

        /// <summary>
        /// Последнее время.
        /// </summary>
        private long _lastCheckTime;

        public TimeIntervalCounter(float intervalSeconds)
        {
            // Seconds are truncated to whole milliseconds, so 0.0015 gives 1. The interval is
            // counted from construction.
            _intervalMilliseconds = (int) (intervalSeconds * 1000);
            _lastCheckTime = GameTime.MillisecondsFromStart;
        }

        /// <summary>
        /// Проверка интервала с момента последней проверки.
        /// </summary>
        public bool Check()
        {
            // Check does not reset the start time. It stays true until Reset is called.
            return GameTime.MillisecondsFromStart - _lastCheckTime >= _intervalMilliseconds;
        }

        /// <summary>
        /// Сброс времени последней проверки.
        /// </summary>
        public void Reset()
        {
            _lastCheckTime = GameTime.MillisecondsFromStart;
        }

        /// <summary>
        /// Подгонка времени последней проверки к следующей проверке.
        /// </summary>
        public void ForceNextCheck()
        {
            // Moves the last check back by one interval, so the next Check returns true at once.
            _lastCheckTime = GameTime.MillisecondsFromStart - _intervalMilliseconds;
        }
    }
}
