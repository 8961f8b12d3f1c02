/*
 * Compares a premium end time with server time to answer whether premium is active, expired or
 * purchased. PremiumChanged is raised on every Init and again the first time UpdateGameTime finds
 * no time left. While Id is 0, UpdateGameTime does nothing, so Init must run first.
 */
using System;
using Sh.Settings;

namespace Sh.Premium {
    public class PremiumState : ITimeDependentBehaviour {
        private int _id;
        public int Id => _id;
        public int EndTimeInSeconds { get; private set; }
        private bool _isPurchased;

        public event Action PremiumChanged;

        private bool _premiumExpiredWithinSession;
        private bool _initialize;

        public void Init(PremiumAccount account, int endTime, bool purchased) {
            _id = account.Id;
            EndTimeInSeconds = endTime;
            _initialize = true;
            _premiumExpiredWithinSession = false;
            // The flag is OR-ed in, so once a purchase is recorded a later Init with false does
            // not clear it.
            _isPurchased |= purchased;
            if (PremiumChanged != null) {
                PremiumChanged();
            }
        }
        public bool IsPremiumPurchased() 
        {
            return _isPurchased;
        }
        public bool IsPremiumActive() {
            return GetTimeToEnd() > 0;
        }

        public bool IsPremiumWasExpired() {
            if (IsPremiumActive()) {
                return false;
            }
            // An end time of 0 means there was never a premium period, so it does not count as
            // expired.
            return EndTimeInSeconds > 0;
        }

        public int GetTimeToEnd() {
            // Example: end 1000 and server time 1200 gives 0; server time 900 gives 100; server
            // time 1000 gives 1000 - 1000 = 0 through the last line.
            if (EndTimeInSeconds < GameTime.ServerTime) {
                return 0;
            }
            return EndTimeInSeconds != 0 ? EndTimeInSeconds - GameTime.ServerTime : 0;
        }

        public void UpdateGameTime() {
            if (Id == 0) {
                return;
            }

            // This flag limits the expiry event to one per Init, because Init resets it to false.
            if (_premiumExpiredWithinSession) {
                return;
            }

            if (GetTimeToEnd() <= 0) {
                _premiumExpiredWithinSession = true;
                if (PremiumChanged != null) {
                    PremiumChanged();
                }
            }
        }

        public TimeDependentType GetTimeDependentType() {
            return TimeDependentType.SessionBehaviour;
        }

        public int GetTimeDependentId() {
            return (int)TimeDependentId.PremiumState;
        }

        public bool IsInitialized => _initialize;
    }
}
