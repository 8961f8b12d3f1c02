/*
 * Widens a LayoutGroup's padding by the device safe-area margins selected through _align, so its
 * children are laid out inside them. The padding from the editor is captured in Awake. Refresh
 * runs there and again on every SafeAreaFieldsReseted until OnDestroy, building a new RectOffset
 * each time. Nothing requires the layout component, so _layout must be assigned in the inspector
 * before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.ScreenSafeFields
{
    public class ExpandPaddingByScreenSafeFields : MonoBehaviour
    {
        [SerializeField] private LayoutGroup _layout;
        private RectOffset _initialPadding;

        [SerializeField] private ScreenSafeFieldPosition _align = ScreenSafeFieldPosition.Horizontal;

        #region Unity

        protected void Awake()
        {
            _initialPadding = _layout.padding;

            DeviceUtils.SafeArea.SafeAreaFieldsReseted += Refresh;
            Refresh();
        }

        protected void OnDestroy()
        {
            DeviceUtils.SafeArea.SafeAreaFieldsReseted -= Refresh;
        }

        #endregion

        private void Refresh()
        {
            // A fresh copy is built and then assigned through the padding property, while the
            // captured baseline object is never modified. This keeps margins from accumulating
            // across refreshes.
            var newPadding = new RectOffset(_initialPadding.left, _initialPadding.right, _initialPadding.top, _initialPadding.bottom);
            switch (_align)
            {
                case ScreenSafeFieldPosition.Horizontal:
                    newPadding.left += DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    newPadding.right += DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.Bottom:
                    newPadding.bottom += DeviceUtils.SafeArea.GetBottomScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.Top:
                    newPadding.top += DeviceUtils.SafeArea.GetTopScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.All:
                    newPadding.left += DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    newPadding.right += DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    newPadding.bottom += DeviceUtils.SafeArea.GetBottomScreenSafeField();
                    newPadding.top += DeviceUtils.SafeArea.GetTopScreenSafeField();
                    break;

                default:
                    // An unhandled position is logged, and the copied baseline padding is assigned
                    // unchanged.
                    Sh.Utils.Log.Logger.Error("ScreenSafeFieldComponent.Awake default switch");
                    break;
            }

            _layout.padding = newPadding;
        }
    }
}
