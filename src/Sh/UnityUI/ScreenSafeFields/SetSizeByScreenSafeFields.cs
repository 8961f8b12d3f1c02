/*
 * Sets one dimension of a RectTransform's sizeDelta to the matching device safe-area margin and
 * leaves the other dimension alone. Refresh runs in Awake and again on each SafeAreaFieldsReseted
 * until OnDestroy unsubscribes.
 */
using UnityEngine;

namespace Sh.UnityUI.ScreenSafeFields
{
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class SetSizeByScreenSafeFields : MonoBehaviour
    {
        [SerializeField] private ScreenSafeFieldPosition _align = ScreenSafeFieldPosition.Horizontal;

        #region Unity

        protected void Awake()
        {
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
            RectTransform rt = GetComponent<RectTransform>();
            // Starting from the current sizeDelta keeps the axis that _align does not pick. No
            // baseline is stored, because the chosen axis is overwritten rather than added to.
            Vector2 size = rt.sizeDelta;

            switch (_align)
            {
                case ScreenSafeFieldPosition.Horizontal:
                    size.x = DeviceUtils.SafeArea.GetHorizontalScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.Bottom:
                    size.y = DeviceUtils.SafeArea.GetBottomScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.Top:
                    size.y = DeviceUtils.SafeArea.GetTopScreenSafeField();
                    break;
                case ScreenSafeFieldPosition.All:
                    // All has no single dimension to set, so it is only logged and the size is
                    // written back unchanged.
                    Sh.Utils.Log.Logger.Error("SetSizeByScreenSafeFields.Refresh ScreenSafeFieldPosition.All is logicaly wrong");
                    break;

                default:
                    Sh.Utils.Log.Logger.Error("SetSizeByScreenSafeFields.Refresh default switch");
                    break;
            }

            rt.sizeDelta = size;
        }
    }
}
