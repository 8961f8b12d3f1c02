using System;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// Tells the GUI where the on-screen keyboard is and which part of the screen is safe to
    /// draw in.
    /// </summary>
    public class NativeEditBoxHandler : MonoBehaviour
    {
        /// <summary>
        /// Raised with whether the keyboard is shown and the screen area it covers.
        /// </summary>
        public event Action<bool, Rect> OnShowKeyboard;

        /// <summary>
        /// The screen without its safe-area fields, in screen pixels.
        /// </summary>
        public Rect GetScreenRectWithSafeFields()
        {
            int horizontal = DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
            int bottom = DeviceUtils.SafeArea.GetBottomScreenSafeField();
            int top = DeviceUtils.SafeArea.GetTopScreenSafeField();
            return new Rect(horizontal, bottom, Screen.width - 2 * horizontal, Screen.height - bottom - top);
        }
    }
}
