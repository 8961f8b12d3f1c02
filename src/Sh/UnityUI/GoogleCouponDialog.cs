using System;

namespace Sh.UnityUI
{
    /// <summary>
    /// Told before a diamond purchase about the store's coupon; the purchase runs when it closes.
    /// </summary>
    public class GoogleCouponDialog : BaseDialog
    {
        private Action _onClose;

        /// <summary>
        /// The client's settings carry no coupon, so there is none to tell of.
        /// </summary>
        public static bool ShouldShow()
        {
            return false;
        }

        public void Init(Action onClose)
        {
            _onClose = onClose;
        }

        public override void Hide(bool immediate = false)
        {
            base.Hide(immediate);
            var onClose = _onClose;
            _onClose = null;
            if (onClose != null)
            {
                onClose();
            }
        }
    }
}
