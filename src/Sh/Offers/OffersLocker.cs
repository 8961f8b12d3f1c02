using System;

namespace Sh.Offers
{
    /// <summary>
    /// Keeps offers from dying by time while a dialog that shows them is open; Unlock releases the
    /// lock once, later calls do nothing.
    /// </summary>
    public class OffersLocker
    {
        private Action _unlock;

        public OffersLocker(Action unlock)
        {
            _unlock = unlock;
        }

        public void Unlock()
        {
            if (_unlock == null)
                return;
            _unlock();
            _unlock = null;
        }
    }
}
