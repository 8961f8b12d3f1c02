/*
 * Triggers vibration through a static Java helper, gated by a user setting and a device capability
 * check. Both are cached in nullable fields after their first read.
 */
using UnityEngine;

namespace Sh
{
    public static class VibroHelper
    {
        public static void Vibrate(Settings.VibroPattern pattern)
        {
            if (!VibroEnabled || !SupportsVibro)
            {
                return;
            }

            AndroidJavaClass helper = new AndroidJavaClass("com.my.hustlecastle.Device");
            helper.CallStatic("vibrate", (int)pattern);
        }

        public static bool SupportsVibro
        {
            get
            {
                // The Java side is asked once, and the answer is reused afterwards.
                if (_vibroSupported.HasValue)
                {
                    return _vibroSupported.Value;
                }

                AndroidJavaClass helper = new AndroidJavaClass("com.my.hustlecastle.Device");
                _vibroSupported = helper.CallStatic<bool>("supportsVibro");

                return _vibroSupported.Value;
            }
        }
        
        public static bool VibroEnabled
        {
            get
            {
                if (!_vibroEnabled.HasValue)
                {
                    // Defaults to true when nothing was saved under the key.
                    _vibroEnabled = SharedData.Common.LoadBool("vibro", true);
                }

                return _vibroEnabled.Value;
            }
            set
            {
                // Reading VibroEnabled loads the stored value first, so an unchanged value skips
                // the save.
                if (VibroEnabled == value)
                {
                    return;
                }
                
                _vibroEnabled = value;
                SharedData.Common.SaveBool("vibro", _vibroEnabled.Value);
            }
        }
        

        
        private static bool? _vibroSupported;
        private static bool? _vibroEnabled;
    }
}
