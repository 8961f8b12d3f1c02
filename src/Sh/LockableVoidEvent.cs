using System;
using System.Collections.Generic;

namespace Sh
{
    /// <summary>
    /// A parameterless event that can be held: calls made while it is locked are merged into one
    /// call at the unlock, so a batch of changes notifies once.
    /// </summary>
    public class LockableVoidEvent
    {
        private readonly List<Action> _handlers = new List<Action>();
        private int _locks;
        private bool _calledWhileLocked;

        public void Add(Action handler)
        {
            _handlers.Add(handler);
        }

        public void Remove(Action handler)
        {
            _handlers.Remove(handler);
        }

        public void Lock()
        {
            _locks++;
        }

        public void Unlock()
        {
            if (_locks == 0)
                return;
            _locks--;
            if (_locks == 0 && _calledWhileLocked)
            {
                _calledWhileLocked = false;
                Call();
            }
        }

        public void Call()
        {
            if (_locks > 0)
            {
                _calledWhileLocked = true;
                return;
            }

            foreach (Action handler in _handlers.ToArray())
            {
                handler();
            }
        }
    }
}
