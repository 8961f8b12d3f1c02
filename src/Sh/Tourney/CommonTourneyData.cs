using System;
using Sh.ServerInteraction;

namespace Sh.Tourney
{
    /// <summary>
    /// What every tourney state carries: when the next free tourney can be taken. Listeners hear
    /// when that time changes and when it is reached.
    /// </summary>
    public class CommonTourneyData
    {
        private int _nextFreeTourneyAvailableTime;
        private bool _freeTourneyAvailable;

        public event Action FreeTourneysStateChanged;

        public void LoadFromState(TourneyState state)
        {
            int time = state.HasNextFreeTourneyAvailableServerTime ? state.NextFreeTourneyAvailableServerTime : 0;
            if (time == _nextFreeTourneyAvailableTime)
            {
                return;
            }
            _nextFreeTourneyAvailableTime = time;
            _freeTourneyAvailable = IsFreeTourneyAvailable();
            FreeTourneysStateChanged?.Invoke();
        }

        public void UpdateGameTime()
        {
            bool available = IsFreeTourneyAvailable();
            if (available == _freeTourneyAvailable)
            {
                return;
            }
            _freeTourneyAvailable = available;
            FreeTourneysStateChanged?.Invoke();
        }

        public bool IsFreeTourneyAvailable()
        {
            return GameTime.ServerTime >= _nextFreeTourneyAvailableTime;
        }
    }
}
