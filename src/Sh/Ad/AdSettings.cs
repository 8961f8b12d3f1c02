using System.Collections.Generic;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Ad
{
    /// <summary>
    /// Holds the client-side advertising settings of the loaded settings package, one entry per ad
    /// network type. Reloading the settings replaces the previous entries.
    /// </summary>
    public static class AdSettings
    {
        private static readonly Dictionary<AdvertisingOnClient.Types.AdType, AdvertisingOnClient> _settings =
            new Dictionary<AdvertisingOnClient.Types.AdType, AdvertisingOnClient>();

        public static void Init(IList<AdvertisingOnClient> advertisings)
        {
            _settings.Clear();
            foreach (AdvertisingOnClient advertising in advertisings)
            {
                _settings[advertising.Type] = advertising;
                Logger.Log("AdSettings: " + advertising.Type + " enabled=" + advertising.Enabled);
            }
        }
    }
}
