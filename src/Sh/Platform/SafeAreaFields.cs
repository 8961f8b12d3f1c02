/*
 * Works out the screen's safe-area margins (bottom, horizontal and top) in canvas units and caches
 * them until the cache is cleared. Each getter calls LazyRecalculate. It sets fixed margins when
 * the device model is in one of two GameSettings model lists. Otherwise it converts the pixel
 * insets held by a SafeAreaFieldsDelegate component. When the delegate reports changed insets, its
 * callback runs ResetCalculated, which clears the cache and raises SafeAreaFieldsReseted.
 */
using System.Linq;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Platform
{
    public class SafeAreaFields
    {
        /// <summary>
        /// Raised after the cache flag is cleared, so handlers that read the getters get recomputed
        /// values.
        /// </summary>
        public event System.Action SafeAreaFieldsReseted;

        public int GetHorizontalScreenSafeField()
        {
            LazyRecalculate();

            return _horizontal;
        }

        public int GetBottomScreenSafeField()
        {
            LazyRecalculate();

            return _bottom;
        }

        public int GetTopScreenSafeField()
        {
            LazyRecalculate();
            
            return _top;
        }

        /// <summary>
        /// A margin that PixelsToCanvasPoints truncates to 0 counts as no margin here.
        /// </summary>
        public bool HasHorizontalFields()
        {
            return GetHorizontalScreenSafeField() >= 1;
        }

        public bool HasBottomField()
        {
            return GetBottomScreenSafeField() >= 1;
        }
        
        /// <summary>
        /// The _calculated flag makes every later getter call return the cached fields until
        /// ResetCalculated clears it. Model matching is case-insensitive because both sides are
        /// lowered.
        /// </summary>
        private void LazyRecalculate()
        {
            if (_calculated)
            {
                return;
            }

            _bottom = 0;
            _horizontal = 0;
            _top = 0;

            string deviceModelToLower = SystemInfo.deviceModel.ToLower();

            // A model in both lists gets the first list's values: a bottom margin only. The second
            // list also adds a horizontal margin of 90.
            if (GameSettings.IPadXDeviceModels.Any(iPhoneXModelName => iPhoneXModelName.ToLower() == deviceModelToLower))
            {
                _bottom = 50;
                _horizontal = 0;
                _top = 0;
            }
            else if (GameSettings.IPhoneXDeviceModels.Any(iPhoneXModelName => iPhoneXModelName.ToLower() == deviceModelToLower))
            {
                _bottom = 50;
                _horizontal = 90;
                _top = 0;
            }
            else
            {
                // Before InitDelegate runs, the delegate is null, so all three margins are 0, and
                // that 0 stays cached until the next reset.
                _bottom = PixelsToCanvasPoints(_delegateComponent == null ? 0 : _delegateComponent.GetBottom());
                _horizontal = PixelsToCanvasPoints(_delegateComponent == null ? 0 : _delegateComponent.GetHorizontal());
                _top = PixelsToCanvasPoints(_delegateComponent == null ? 0 : _delegateComponent.GetTop());
            }

            _calculated = true;
            Logger.LogFormat(
                "SafeAreaFields.LazyRecalculate horizontal = {0} bottom = {1}",
                _horizontal,
                _bottom
            );
        }

        /// <summary>
        /// Only clears the flag. The recomputation happens on the next getter call, typically made
        /// by subscribers to the event.
        /// </summary>
        public void ResetCalculated()
        {
            _calculated = false;

            if (SafeAreaFieldsReseted != null)
            {
                SafeAreaFieldsReseted();
            }
        }

        /// <summary>
        /// Needed for real insets on unlisted devices. It wires the delegate's change callback to
        /// cache invalidation.
        /// </summary>
        public void InitDelegate(GameObject targetObject)
        {
            _delegateComponent = targetObject.AddComponent<SafeAreaFieldsDelegate>();
            _delegateComponent.Init(OnSafeInsetsChanged);
        }

        private void OnSafeInsetsChanged()
        {
            ResetCalculated();
        }

        /// <summary>
        /// Scales pixels along the axis the canvas matches. A screen wider than the reference
        /// aspect uses the height ratio, and any other screen uses the width ratio. Example:
        /// reference 1920x1080 and screen 1080x2400 gives screen ratio 0.45, which is below 1.78,
        /// so ratio = 1920/1080 ≈ 1.78 and 100 pixels become 177.
        /// </summary>
        private static int PixelsToCanvasPoints(int pixels)
        {
            // Returning early skips the main canvas lookup entirely.
            if (pixels == 0)
            {
                return 0;
            }
            
            
            Vector2 resolution = UI.UIUtils.MainCanvas.GetComponent<UnityUI.ScreenSafeFields.CorrectCanvasBySafeFields>().OriginReferenceResolution;
            float screenRatio = (float)Screen.width / Screen.height;
            float canvasRatio = resolution.x / resolution.y;
            float ratio;

            if (screenRatio > canvasRatio)
            {
                ratio = resolution.y / Screen.height;
            }
            else
            {
                ratio = resolution.x / Screen.width;
            }

            return (int)(pixels * ratio);
        }
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private bool _calculated;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private int _bottom;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private int _horizontal;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private int _top;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private SafeAreaFieldsDelegate _delegateComponent;
    }

    /// <summary>
    /// Keeps the last pixel insets reported through DisplayCutoutChanged and calls the owner back
    /// only when they differ.
    /// </summary>
    public class SafeAreaFieldsDelegate : MonoBehaviour
    {
        /// <summary>
        /// Expects three integers separated by ';' in the order horizontal;top;bottom, for example
        /// "0;80;40". A wrong field count or any unparsable field logs an error and keeps the old
        /// insets without a callback.
        /// </summary>
        public void DisplayCutoutChanged(string value)
        {
            string[] stringValues = value.Split(';');

            if (stringValues.Length != 3)
            {
                Logger.Error("SafeAreaFieldsDelegate.DisplayCutoutChanged split error: " + value);
                return;
            }
            
            Logger.LogFormat("SafeAreaFieldsDelegate.DisplayCutoutChanged: {0}", value);
            
            if (!int.TryParse(stringValues[0], out int horizontalInsetsInPixels) || 
                !int.TryParse(stringValues[1], out int topInsetInPixels) || 
                !int.TryParse(stringValues[2], out int bottomInsetInPixels))
            {
                Logger.Error("SafeAreaFieldsDelegate.DisplayCutoutChanged cannot parse value: " + value);
                return;
            }

            // Identical reports are dropped, so they never clear the owner's cache.
            if (horizontalInsetsInPixels == _horizontalInsetsInPixels && topInsetInPixels == _topInsetInPixels && bottomInsetInPixels == _bottomInsetInPixels)
            {
                return;
            }

            _horizontalInsetsInPixels = horizontalInsetsInPixels;
            _topInsetInPixels = topInsetInPixels;
            _bottomInsetInPixels = bottomInsetInPixels;
            
            if (_onSafeInsetsChanged != null)
            {
                _onSafeInsetsChanged();
            }
        }

        /// <summary>
        /// The callback is stored before the static Java request, so a report arriving after this
        /// call finds it set.
        /// </summary>
        public void Init(System.Action onSafeInsetsChanged)
        {
            _onSafeInsetsChanged = onSafeInsetsChanged;
            var helper = new AndroidJavaClass("com.my.hustlecastle.DisplayCutoutHelper");
            helper.CallStatic("requestInsets");
        }

        public int GetHorizontal()
        {
            return _horizontalInsetsInPixels;
        }

        public int GetTop()
        {
            return _topInsetInPixels;
        }

        public int GetBottom()
        {
            return _bottomInsetInPixels;
        }
        
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private System.Action _onSafeInsetsChanged;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private int _horizontalInsetsInPixels;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private int _topInsetInPixels;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private int _bottomInsetInPixels;
    }
}
