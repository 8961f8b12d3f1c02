/*
 * Wraps another processor and runs it only when a location condition holds, queueing notifications
 * otherwise. The condition is either any loaded location or the player's own normal location. When
 * the location-loaded event fires, queued notifications are retried in arrival order. Dispose must
 * be called to unsubscribe from the singleton event.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.Notifications
{
    public class OnLocationNotificationProcessor 
        : INotificationProcessor
    {
        private readonly INotificationProcessor _target;
        private readonly Queue<Notification> _delayedNotifications;
        private readonly bool _onlyOurLocation;
        
        public OnLocationNotificationProcessor(INotificationProcessor target, bool onlyOurLocation)
        {
            // Subscribes in the constructor, so every instance stays attached to the singleton
            // until Dispose.
            AfterLocationLoadedCommands.Instance.AfterLocationLoadedAndCommandPackParsed += OnAfterLocationLoadedAndCommandPackParsed;
            _onlyOurLocation = onlyOurLocation;
            _delayedNotifications = new Queue<Notification>();
            _target = target;
        }

        private void OnAfterLocationLoadedAndCommandPackParsed()
        {
            // Copies the queue before clearing it, so a notification that still cannot run is
            // re-queued for the next event instead of looping forever here.
            var needNotifications = new Queue<Notification>(_delayedNotifications);
            _delayedNotifications.Clear();
            while (needNotifications.Count > 0)
            {
                Process(needNotifications.Dequeue());
            }
        }

        public void Process(Notification notification)
        {
            if (CanPerformNow())
            {
                _target.Process(notification);
            }
            else
            {
                _delayedNotifications.Enqueue(notification);
            }
        }

        private bool CanPerformNow()
        {
            // onlyOurLocation false checks only that some location exists; true requires the
            // player's own normal location.
            return !_onlyOurLocation ? Game.LocationExists() : Game.IsOurNormalLocation();
        }

        public void Dispose()
        {
            _delayedNotifications.Clear();
            AfterLocationLoadedCommands.Instance.AfterLocationLoadedAndCommandPackParsed -= OnAfterLocationLoadedAndCommandPackParsed;
        }
    }
}
