/*
 * Pushes a RectTransform's edges outward by the device safe-area margins chosen through _align.
 * Awake stores the offsets set in the editor, subscribes Refresh to SafeAreaFieldsReseted and
 * applies it once. OnDestroy removes the subscription. Refresh always rebuilds from the stored
 * offsets, so repeated reset events never stack the margins.
 */
using UnityEngine;

namespace Sh.UnityUI.ScreenSafeFields
{
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class ExpandOffsetByScreenSafeFields : MonoBehaviour
    {
        /// <summary>
        /// Baseline captured in Awake; each Refresh copies it and adds the margins to the copy.
        /// </summary>
        private Vector2 _initialOffsetMin;
        private Vector2 _initialOffsetMax;

        [SerializeField] private ScreenSafeFieldPosition _align = ScreenSafeFieldPosition.Horizontal;

        #region Unity

        protected void Awake()
        {
            RectTransform rt = GetComponent<RectTransform>();
            _initialOffsetMin = rt.offsetMin;
            _initialOffsetMax = rt.offsetMax;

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
            Vector2 offsetMin = _initialOffsetMin;
            Vector2 offsetMax = _initialOffsetMax;

            // Lowering offsetMin and raising offsetMax grows the rect outward. For example, with a
            // horizontal field of 30 and stored offsets of zero, Horizontal gives offsetMin.x -30
            // and offsetMax.x +30, making the rect 60 wider in all.
            switch (_align)
            {
                case ScreenSafeFieldPosition.Horizontal:
                    offsetMin.x -= DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    offsetMax.x += DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.Bottom:
                    offsetMin.y -= DeviceUtils.SafeArea.GetBottomScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.Top:
                    offsetMax.y += DeviceUtils.SafeArea.GetTopScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.All:
                    offsetMin.x -= DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    offsetMin.y -= DeviceUtils.SafeArea.GetBottomScreenSafeField();

                    offsetMax.x += DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    offsetMax.y += DeviceUtils.SafeArea.GetTopScreenSafeField();
                    break;

                default:
                    // Any value outside the four handled cases is logged, and the stored offsets
                    // are written back unchanged.
                    Sh.Utils.Log.Logger.Error("ScreenSafeFieldComponent.Awake default switch");
                    break;
            }

            RectTransform rt = GetComponent<RectTransform>();
            rt.offsetMin = offsetMin;
            rt.offsetMax = offsetMax;
        }
    }
}
