/*
 * Grows a RectTransform outward by the device safe-area margins, like the _align-based variant,
 * but each edge has its own flag so any combination can be chosen. Offsets from the editor are
 * captured in Awake. Refresh runs once there and again on each SafeAreaFieldsReseted until
 * OnDestroy, and each run restarts from those captured offsets.
 */
using UnityEngine;

namespace Sh.UnityUI.ScreenSafeFields
{
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class ExpandOffsetByScreenSafeFieldsDirectioned : MonoBehaviour
    {
        [SerializeField] private bool _top;
        [SerializeField] private bool _right;
        [SerializeField] private bool _bottom;
        [SerializeField] private bool _left;

        private Vector2 _initialOffsetMin;
        private Vector2 _initialOffsetMax;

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

            // The top edge raises offsetMax.y and the bottom edge lowers offsetMin.y. Both left
            // and right reuse the single horizontal field value, moving offsetMin.x and
            // offsetMax.x in opposite directions.
            if (_top)
                offsetMax.y += DeviceUtils.SafeArea.GetTopScreenSafeField();

            if (_right)
                offsetMax.x += DeviceUtils.SafeArea.GetHorizontalScreenSafeField();

            if (_bottom)
                offsetMin.y -= DeviceUtils.SafeArea.GetBottomScreenSafeField();

            if (_left)
                offsetMin.x -= DeviceUtils.SafeArea.GetHorizontalScreenSafeField();

            RectTransform rt = GetComponent<RectTransform>();
            rt.offsetMin = offsetMin;
            rt.offsetMax = offsetMax;
        }
    }
}
