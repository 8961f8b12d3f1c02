using UnityEngine;

namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// A full-screen GUI shown by the ScreenManager, one at a time under the dialogs. A cached
    /// screen is kept (inactive) when another one replaces it and is shown again later.
    /// </summary>
    public class BaseScreen : GuiBase
    {
        public virtual void HandleBack()
        {
        }

        public virtual bool ShouldHaveHorizontalScreenSafeFields()
        {
            return true;
        }

        public virtual bool ShouldBeCached()
        {
            return false;
        }

        /// <summary>
        /// The camera whose picture the blurred background behind dialogs is made from; null
        /// means Camera.main.
        /// </summary>
        public virtual Camera GetCameraForBlurredBackground()
        {
            return null;
        }
    }
}
