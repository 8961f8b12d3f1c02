using System;

namespace Sh
{
    /// <summary>
    /// A hold on something (e.g. the location camera hidden for performance) that is released by
    /// running its unlock action, at most once.
    /// </summary>
    public class LockRequest
    {
        private Action _unlock;

        public LockRequest(Action unlock)
        {
            _unlock = unlock;
        }

        private void Unlock()
        {
            Action unlock = _unlock;
            _unlock = null;
            if (unlock != null)
            {
                unlock();
            }
        }

        /// <summary>
        /// Releases the request the reference holds, if any, and clears the reference.
        /// </summary>
        public static void UnlockReference(ref LockRequest request)
        {
            if (request != null)
            {
                request.Unlock();
                request = null;
            }
        }
    }
}
