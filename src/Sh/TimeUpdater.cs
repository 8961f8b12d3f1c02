using System;
using System.Collections.Generic;

namespace Sh
{
    /// <summary>
    /// Drives the game's clock: once per second of server time it updates every registered
    /// collection of time-dependent behaviours, then raises TimeStepPerformed.
    /// </summary>
    public class TimeUpdater
    {
        private readonly List<TimedGameObjectsCollection> _collections = new List<TimedGameObjectsCollection>();
        private int _lastStepTime;

        public event Action TimeStepPerformed;

        public void AddCollection(TimedGameObjectsCollection collection)
        {
            if (!_collections.Contains(collection))
            {
                _collections.Add(collection);
            }
        }

        public void RemoveCollection(TimedGameObjectsCollection collection)
        {
            _collections.Remove(collection);
        }

        /// <summary>
        /// Called each frame; does a step when the server's second has changed.
        /// </summary>
        public void Update()
        {
            int now = GameTime.ServerTime;
            if (now == _lastStepTime)
            {
                return;
            }

            _lastStepTime = now;
            foreach (TimedGameObjectsCollection collection in _collections.ToArray())
            {
                collection.UpdateGameTime();
            }

            TimeStepPerformed?.Invoke();
        }
    }
}
