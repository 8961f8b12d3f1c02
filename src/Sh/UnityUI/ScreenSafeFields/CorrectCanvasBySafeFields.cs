/*
 * Enlarges the CanvasScaler's reference resolution by the device safe-area margins, adding top
 * plus bottom to the height and twice the horizontal margin to the width. Awake records the
 * resolution set in the editor, applies the enlarged value and subscribes Refresh to
 * SafeAreaFieldsReseted until OnDestroy. Every refresh starts from the recorded value, so repeated
 * events never add up.
 */
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.ScreenSafeFields
{
    [RequireComponent(typeof(CanvasScaler))]
    [DisallowMultipleComponent]
    public class CorrectCanvasBySafeFields : MonoBehaviour
    {
        private CanvasScaler _canvasScaler;
        private Vector2 _originResolution;

        public Vector2 OriginReferenceResolution
        {
            // Before Awake has cached the scaler, the recorded field is still unset, so the value
            // is read straight from the component.
            get { return _canvasScaler != null ? _originResolution : GetComponent<CanvasScaler>().referenceResolution; }
        }

        #region Unity

        protected void Awake()
        {
            _canvasScaler = GetComponent<CanvasScaler>();
            _originResolution = _canvasScaler.referenceResolution;
            Refresh();

            DeviceUtils.SafeArea.SafeAreaFieldsReseted += Refresh;
        }

        protected void OnDestroy()
        {
            DeviceUtils.SafeArea.SafeAreaFieldsReseted -= Refresh;
        }

        #endregion

        private void Refresh()
        {
            var newResolution = _originResolution;
            newResolution.y += DeviceUtils.SafeArea.GetBottomScreenSafeField() +
                               DeviceUtils.SafeArea.GetTopScreenSafeField();
            newResolution.x += 2 * DeviceUtils.SafeArea.GetHorizontalScreenSafeField();

            _canvasScaler.referenceResolution = newResolution;
        }
    }
}
