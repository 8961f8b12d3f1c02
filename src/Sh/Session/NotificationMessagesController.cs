/*
 * Keeps a first-in first-out queue of triggers and at most one message on screen. Show fills the
 * queue and starts a message if none is showing, and each message's OnComplete drives the next
 * one.
 */
using System;
using System.Collections.Generic;
using Sh.UnityUI;

namespace Sh.Session
{
    /// <summary>
    /// Shows the session's notification pop-ups one at a time: triggers not viewed yet are queued,
    /// each is marked viewed when its message is shown, and the next starts when it completes.
    /// </summary>
    public class NotificationMessagesController : INotificationMessageController
    {
        public event Action OnHideNotification;

        private readonly List<INotificationMessageTrigger> _queue = new List<INotificationMessageTrigger>();
        private INotificationMessage _current;

        public bool IsShowingNow()
        {
            return _current != null;
        }

        public void Show(List<INotificationMessageTrigger> triggers)
        {
            foreach (var trigger in triggers)
            {
                // Duplicates and triggers already viewed are skipped, so Show with [a, a] queues a
                // only once.
                if (!_queue.Contains(trigger) && !NotificationMessageStorage.WasViewed(trigger))
                {
                    _queue.Add(trigger);
                }
            }
            ShowNext();
        }

        /// <summary>
        /// Only queued triggers are dropped; a message already on screen stays.
        /// </summary>
        public void Remove(List<INotificationMessageTrigger> triggers)
        {
            foreach (var trigger in triggers)
            {
                _queue.Remove(trigger);
            }
        }

        private void ShowNext()
        {
            if (_current != null || _queue.Count == 0)
            {
                return;
            }
            var trigger = _queue[0];
            _queue.RemoveAt(0);
            // Marked viewed when it is taken from the queue, before it is shown.
            NotificationMessageStorage.SetViewed(trigger);
            _current = trigger.GetNotificationMessage();
            _current.OnComplete += OnCurrentComplete;
            _current.Show();
        }

        private void OnCurrentComplete()
        {
            // Unsubscribed before the next message starts.
            _current.OnComplete -= OnCurrentComplete;
            _current = null;
            if (OnHideNotification != null)
            {
                // Raised before the next message is shown.
                OnHideNotification();
            }
            ShowNext();
        }
    }
}
