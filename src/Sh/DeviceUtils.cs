/*
 * Answers the game's questions about the device, mostly straight from Unity's SystemInfo, Screen
 * and Application. Graphics quality and the application icon are stored in SharedData.Common under
 * fixed keys. When no quality has been saved, the default is worked out from memory and screen
 * height. The platform answers here are fixed values.
 */
using System;
using System.IO;
using Sh.Platform;
using Sh.ServerInteraction;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public enum GraphicsQuality
    {
        Low = 0,
        Mid = 1,
        High = 2
    }

    /// <summary>
    /// What the game asks of the device it runs on: platform, graphics quality, safe area, memory,
    /// disk and network.
    /// </summary>
    public static class DeviceUtils
    {
        private const string GraphicsQualityKey = "DeviceUtils.GraphicsQuality";
        private const string ApplicationIconKey = "DeviceUtils.ApplicationIcon";
        private const long HighResMinimumMemoryMb = 2048;
        private const int HighResMinimumScreenHeight = 1080;

        public static readonly SafeAreaFields SafeArea = new SafeAreaFields();

        public static bool SupportsGyroscope => SystemInfo.supportsGyroscope;

        public static GraphicsQuality GraphicsQuality
        {
            // When nothing is saved, the default is High only if there are at least 2048 MB of
            // memory and the screen is at least 1080 pixels tall; otherwise it is Mid, and Low is
            // never the default. For example, 4096 MB with a 900-pixel screen gives Mid.
            get { return SharedData.Common.LoadEnum(GraphicsQualityKey, IsHighResEnabled() ? GraphicsQuality.High : GraphicsQuality.Mid); }
            // Written only through SetGraphicsQualityAndReload, so a change of quality always
            // comes with a scene reload.
            private set { SharedData.Common.SaveEnum(GraphicsQualityKey, value); }
        }

        /// <summary>
        /// The platform part of asset bundle names.
        /// </summary>
        public static string Platform()
        {
            return "standalone";
        }

        public static PlatformType GetPlatform()
        {
            return PlatformType.WINDOWS_PLATFORM;
        }

        public static string GetGraphicsQualityAsString()
        {
            return GraphicsQuality.ToString().ToLower();
        }

        public static void SetGraphicsQualityAndReload(GraphicsQuality value)
        {
            GraphicsQuality = value;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
        }

        public static bool IsHighResSupportedByMemory()
        {
            return SystemInfo.systemMemorySize >= HighResMinimumMemoryMb;
        }

        public static bool IsHighResSupportedByResolution()
        {
            return Screen.height >= HighResMinimumScreenHeight;
        }

        public static bool IsHighResEnabled()
        {
            return IsHighResSupportedByMemory() && IsHighResSupportedByResolution();
        }

        /// <summary>
        /// Bytes used by the process.
        /// </summary>
        public static long GetApplicationMemory()
        {
            // GC.GetTotalMemory(false) counts the managed heap without forcing a collection first.
            return GC.GetTotalMemory(false);
        }

        /// <summary>
        /// Megabytes free on the disk of the persistent data path.
        /// </summary>
        public static double GetFreeSpace()
        {
            try
            {
                DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath)));
                // AvailableFreeSpace is given in bytes; dividing twice by 1024 turns it into
                // megabytes.
                return drive.AvailableFreeSpace / 1024.0 / 1024.0;
            }
            catch (Exception e)
            {
                Logger.Warning("DeviceUtils.GetFreeSpace " + e.Message);
                // When the drive cannot be read, the free space is reported as unlimited, so any
                // comparison of free space against a requirement passes.
                return double.MaxValue;
            }
        }

        public static string GetSystemLanguage()
        {
            return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        public static bool IsNetworkAvailable()
        {
            // Unity reports only the kind of reachability, carrier or local network, so true does
            // not prove that a server can be reached.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void OpenStoreOnApplication()
        {
            Logger.Log("DeviceUtils.OpenStoreOnApplication: no store on this platform");
        }

        public static bool SupportsApplicationIconChange()
        {
            return true;
        }

        /// <summary>
        /// The icon set last (null: the default icon).
        /// </summary>
        public static string GetApplicationIcon()
        {
            string iconName = SharedData.Common.LoadString(ApplicationIconKey, string.Empty);
            // The empty string is stored to mean "no icon set", so setting null and reading it
            // back gives null.
            return iconName == string.Empty ? null : iconName;
        }

        public static void SetApplicationIcon(string iconName)
        {
            SharedData.Common.SaveString(ApplicationIconKey, iconName ?? string.Empty);
        }
    }
}
