/*
 * Tracks elapsed battle time from externally supplied deltas and reports the time remaining,
 * clamped so it does not drop below zero.
 */
using UnityEngine;

namespace Sh.Battle.DisplayController
{
    public class BattleTimer : IBattleTimer
    {
        private readonly float _maxBattleTime;
        private float _time;

        public BattleTimer(float maxBattleTime)
        {
            _maxBattleTime = maxBattleTime;
            _time = 0f;
        }

        public void Advance(float dt)
        {
            _time += dt;
        }

        public float GetTimeFromStart()
        {
            return _time;
        }

        public float GetLeftTime()
        {
            // Example: with a maximum of 90 and 95 elapsed, this gives Max(0, -5) = 0. Advance
            // itself does not cap the elapsed time.
            return Mathf.Max(0f, _maxBattleTime - _time);
        }
    }
}
