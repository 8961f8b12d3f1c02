namespace Sh.ServerInteraction
{
    using System.Text;
    using JetBrains.Annotations;

    public class HttpCommandDnsHack
    {
        private bool _dnsHackApplied;

        [NotNull]
        public string GetUrl([NotNull] StringBuilder result)
        {
            return _dnsHackApplied ? ApplyDnsHack(result.ToString()) : result.ToString();
        }

        public void SuccessResponse()
        {
            if (_dnsHackApplied)
            {
                Statistics.ClientError(Statistics.ClientErrorType.SuccessAfterSwitchToIp);
            }
        }

        public bool IsApplied()
        {
            return _dnsHackApplied;
        }

        /// <summary>
        /// Arms at most once, and only for errors that contain "destination host" in any letter
        /// case and URLs that match a prefix in the settings. Returns true only when it arms.
        /// </summary>
        public bool ArmHackIfNeeded([NotNull] string url, string error)
        {
            if (_dnsHackApplied)
            {
                return false;
            }

            if (string.IsNullOrEmpty(error) || !error.ToLower().Contains("destination host"))
            {
                return false;
            }

            if (IsDnsHackAppliable(url))
            {
                _dnsHackApplied = true;
                Utils.Log.Logger.Warning("HttpCommandDnsHack : switching domain name to ip. New value: " + ApplyDnsHack(url));
                Statistics.ClientError(Statistics.ClientErrorType.SwitchToIp);

                return true;
            }

            Utils.Log.Logger.Warning("HttpCommandDnsHack : cannot find ip for domain " + url);

            return false;
        }

        [NotNull]
        private static string ApplyDnsHack([NotNull] string targetUrl)
        {
            // The first matching prefix wins. The URL is lowercased for the comparison but the key
            // is not, so only lowercase keys can match. A key K with value V turns K + "/path"
            // into V + "/path".
            foreach (var kvp in GameSettings.DnsToIpSubstitutionDictionary)
            {
                if (targetUrl.ToLower().StartsWith(kvp.Key))
                {
                    return kvp.Value + targetUrl.Substring(kvp.Key.Length);
                }
            }

            return targetUrl;
        }

        private static bool IsDnsHackAppliable([NotNull] string targetUrl)
        {
            // Applicable when substitution changes the string, which means some prefix matched.
            return ApplyDnsHack(targetUrl) != targetUrl;
        }
    }
}
