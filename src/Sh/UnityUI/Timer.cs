/*
 * A countdown label driven by real time. Init sets the seconds, the formatter and the completion
 * callback and draws the label at once; after that, each Update subtracts unscaled frame time, and
 * the label is rewritten only when the whole-second value changes. When that value reaches zero,
 * the timer stops and fires onComplete once. Init with zero or negative seconds completes inside
 * Init, and calling Init again restarts the timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A countdown label: shows the seconds left through the formatter (two time units by
    /// default), ticks down in real time and calls onComplete once when it reaches zero.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        [SerializeField] private Text _text;

        private Func<int, string> _formatter;
        private Action<Timer> _onComplete;
        private float _secondsLeft;
        /// <summary>
        /// -1 is never a real value, so the first Refresh always writes the label.
        /// </summary>
        private int _shownSeconds = -1;
        private bool _running;

        private int SecondsLeft
        {
            // Rounds up, so 2.3 seconds left shows as 3, and clamps at 0 once time has run past
            // zero.
            get { return Mathf.Max(0, Mathf.CeilToInt(_secondsLeft)); }
        }

        public void Init(int seconds, Action<Timer> onComplete = null)
        {
            Init(seconds, null, onComplete);
        }

        public void Init(int seconds, Func<int, string> formatter, Action<Timer> onComplete = null)
        {
            _formatter = formatter ?? DefaultFormat;
            _onComplete = onComplete;
            _secondsLeft = Mathf.Max(0, seconds);
            _shownSeconds = -1;
            _running = true;
            Refresh();
        }

        private static string DefaultFormat(int seconds)
        {
            return DateUtils.FormatSeconds(seconds, 2);
        }

        protected void Update()
        {
            if (!_running)
            {
                return;
            }

            // Unscaled time keeps the countdown going while the game's time scale is paused or
            // slowed.
            _secondsLeft -= Time.unscaledDeltaTime;
            Refresh();
        }

        private void Refresh()
        {
            int seconds = SecondsLeft;
            if (seconds != _shownSeconds)
            {
                _shownSeconds = seconds;
                _text.text = _formatter(seconds);
            }

            if (seconds == 0 && _running)
            {
                _running = false;
                if (_onComplete != null)
                {
                    _onComplete(this);
                }
            }
        }
    }
}
