/*
 * Holds the location's AutoClicker components, each on a new GameObject made by Create. AddRange
 * builds them from loaded entries with their stored end times; Add handles a reward, either
 * creating one or replacing the contract of the one with the same id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.Location.AutoClicker
{
    /// <summary>
    /// The location's auto-clickers, one per auto-clicker kind: loaded with the location, added
    /// or prolonged by rewards.
    /// </summary>
    public class AutoClickerCollection : IEnumerable<AutoClicker>
    {
        private readonly List<AutoClicker> _autoClickers = new List<AutoClicker>();

        public void AddRange(IList<AutoClickerEntry> entries)
        {
            foreach (AutoClickerEntry entry in entries)
            {
                Create(new AutoClickerContract(entry.AutoClickerId, entry.EndTime));
            }
        }

        /// <summary>
        /// A reward: a new auto-clicker, or more working time for the one already there.
        /// </summary>
        public void Add(int autoClickerId, int workingSeconds)
        {
            AutoClicker existing = GetExistsAutoClicker(autoClickerId);
            if (existing == null)
            {
                Create(new AutoClickerContract(autoClickerId, GameTime.ServerTime + workingSeconds));
                return;
            }
            // The new end is now plus the time still left plus the reward: 100 s left and a 60 s
            // reward end 160 s from now; an expired contract counts as 0 left, giving 60 s.
            existing.SetContract(new AutoClickerContract(autoClickerId, GameTime.ServerTime + existing.Contract.GetSecondsLeft() + workingSeconds));
        }

        public AutoClicker GetExistsAutoClicker(int id)
        {
            // Null when no auto-clicker has that id; otherwise the first match.
            return _autoClickers.FirstOrDefault(a => a.Id == id);
        }

        public void PauseAllActivity()
        {
            foreach (AutoClicker autoClicker in _autoClickers)
            {
                autoClicker.Pause();
            }
        }

        public IEnumerator<AutoClicker> GetEnumerator()
        {
            return _autoClickers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Create(AutoClickerContract contract)
        {
            // The new GameObject gets its name from Init, built from the auto-clicker id.
            AutoClicker autoClicker = new GameObject().AddComponent<AutoClicker>();
            autoClicker.Init(contract);
            _autoClickers.Add(autoClicker);
        }
    }
}
