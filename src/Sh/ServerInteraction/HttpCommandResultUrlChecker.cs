namespace Sh.ServerInteraction
{
    using System;
    using System.Linq;
    using JetBrains.Annotations;

    public abstract class HttpCommandResultUrlChecker
    {
        public static HttpCommandResultUrlChecker Create()
        {
            return new EnabledUrlChecker();
        }

        public abstract void Started([NotNull] string url);

        public abstract void RetryPrepared();

        public abstract void CheckUrlAndSendMetricsIfNeeded([NotNull] string resultUrl, out bool urlChanged);

        public abstract bool ShouldRetry();

        private class EnabledUrlChecker : HttpCommandResultUrlChecker
        {
            private const int MaxRetriesCount = 2;
            /// <summary>
            /// Static, so the detailed error report is sent at most once per process across all
            /// commands.
            /// </summary>
            private static bool _oneReportSent;
            private string _url;
            private int _retriesCount;

            public override void Started(string url)
            {
                _url = url;
            }

            public override void RetryPrepared()
            {
                ++_retriesCount;
            }

            public override void CheckUrlAndSendMetricsIfNeeded(string resultUrl, out bool urlChanged)
            {
                urlChanged = _url != resultUrl;

                // An entry "!abc" makes a change to any URL containing "abc", in any letter case,
                // count as no change.
                if (urlChanged && GameSettings.CompromisedHttpUrlsCollection.Any(urlInSettings => urlInSettings.StartsWith("!") && resultUrl.ToLower().Contains(urlInSettings.ToLower().Substring(1))))
                {
                    urlChanged = false;
                }

                if (!urlChanged)
                {
                    // A matching URL after earlier retries means a retry helped, and that case
                    // gets its own statistic.
                    if (_retriesCount > 0)
                    {
                        Statistics.ClientError(Statistics.ClientErrorType.SuccessAfterHttpRequestUrlChanged);
                    }

                    return;
                }

                bool matchBlacklisted = GameSettings.CompromisedHttpUrlsCollection.Any(urlInSettings => !urlInSettings.StartsWith("!") && resultUrl.ToLower().Contains(urlInSettings.ToLower()));

                if (!_oneReportSent && !matchBlacklisted)
                {
                    ErrorHandler.LogError("Request url changed", Statistics.ClientErrorType.HttpRequestUrlChanged, string.Format("Request url changed to '{0}'", resultUrl));
                    _oneReportSent = true;
                }

                // The changed-URL statistic is recorded only on the first occurrence for this
                // command, not on its retries.
                if (_retriesCount == 0)
                {
                    Statistics.ClientError(Statistics.ClientErrorType.HttpRequestUrlChanged);
                }
            }

            public override bool ShouldRetry()
            {
                return _retriesCount < MaxRetriesCount;
            }
        }
    }
}
