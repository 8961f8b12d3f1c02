using System;

namespace Sh.Location.AutoClicker
{
    /// <summary>
    /// How long an auto-clicker works: active until its end time (server time).
    /// </summary>
    public class AutoClickerContract
    {
        private readonly int _autoClickerId;
        private readonly int _endTime;

        public AutoClickerContract(int autoClickerId, int endTime)
        {
            _autoClickerId = autoClickerId;
            _endTime = endTime;
        }

        public int GetAutoClickerId()
        {
            return _autoClickerId;
        }

        public int GetSecondsLeft()
        {
            return Math.Max(0, _endTime - GameTime.ServerTime);
        }

        public bool IsActive()
        {
            return GetSecondsLeft() > 0;
        }
    }
}
