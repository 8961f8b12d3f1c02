namespace Sh.ServerInteraction
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using JetBrains.Annotations;
    using UnityEngine;
    using UnityEngine.Networking;
    using UnityUI;
    using Utils.Log;

    public class HttpCommand
    {
        /// <summary>
        /// Time of the last observed progress change; the timeout check uses it together with the
        /// start time.
        /// </summary>
        private long _lastProgressMilliseconds;
        private long _startLoadingMilliseconds;
        private readonly string _url;
        [CanBeNull]
        private Action<string> _onFail;
        [CanBeNull]
        private Action<float> _onProgress;
        [CanBeNull]
        private Action<byte[]> _onSuccess;
        /// <summary>
        /// Counts attempts started. Some retry paths decrement it so that those retries do not use
        /// up the attempt limit.
        /// </summary>
        private int _currentAttempt;
        private readonly int _maxAttemptsCount;
        [CanBeNull]
        private UnityWebRequest _request;
        [CanBeNull]
        private readonly byte[] _postData;
        private bool _disposed;
        /// <summary>
        /// Stays -100 until a response or error records the real code.
        /// </summary>
        private long _code = -100;
        private readonly HttpCommandDnsHack _dnsHacker = new HttpCommandDnsHack();
        private readonly HttpCommandResultUrlChecker _urlChecker = HttpCommandResultUrlChecker.Create();
        /// <summary>
        /// A sorted dictionary, so query parameters are always appended in key order.
        /// </summary>
        [CanBeNull]
        private SortedDictionary<string, string> _requestParameters;
        [CanBeNull]
        private Dictionary<string, string> _headers;
        private bool _silentErrors;
        private readonly HttpCommandTimeoutType _timeoutType;
        private DisconnectionDisplayType _disconnectDisplayType;
        private bool _acceptGzip;

        public HttpCommand(string url, Action<byte[]> onSuccess, Action<float> onProgress, Action<string> onFail, int maxAttemptsCount, HttpCommandTimeoutType timeoutType)
        {
            _url = url;
            _onFail = onFail;
            _onProgress = onProgress;
            _onSuccess = onSuccess;
            _maxAttemptsCount = maxAttemptsCount;
            _timeoutType = timeoutType;
        }

        public HttpCommand(string url, Action<byte[]> onSuccess, Action<float> onProgress, Action<string> onFail, int maxAttemptsCount, byte[] postData, HttpCommandTimeoutType timeoutType)
                : this(url, onSuccess, onProgress, onFail, maxAttemptsCount, timeoutType)
        {
            _postData = postData;
        }

        public void SetDisconnectDisplayType(DisconnectionDisplayType value)
        {
            _disconnectDisplayType = value;
        }

        public void SetAcceptGzippedResponses(bool value)
        {
            _acceptGzip = value;
        }

        public void SetHeader([NotNull] string key, [NotNull] string value)
        {
            if (_headers == null)
            {
                _headers = new Dictionary<string, string>();
            }

            _headers[key] = value;
        }

        public void AddRandomToUrl()
        {
            // Adds or replaces an "rnd" parameter holding a random number, so each retry URL
            // differs from the last.
            AddRequestParameter("rnd", UnityEngine.Random.Range(0, 999999999).ToString());
        }

        public void AddRequestParameter([NotNull] string key, [NotNull] string value)
        {
            if (_requestParameters == null)
            {
                _requestParameters = new SortedDictionary<string, string>();
            }

            _requestParameters[key] = value;
        }

        /// <summary>
        /// After Dispose this only writes a log entry; the coroutine still starts but returns at
        /// once.
        /// </summary>
        public void Start()
        {
            if (_disposed)
            {
                if (_silentErrors)
                {
                    Logger.Warning("HttpCommand.Start called after Dispose");
                }
                else
                {
                    Logger.Error("HttpCommand.Start called after Dispose");
                }
            }

            Main.Instance.StartCoroutine(MainCoroutine());
        }

        public void Dispose()
        {
            _disposed = true;
            _onFail = null;
            _onProgress = null;
            _onSuccess = null;

            if (_request != null)
            {
                _request.Abort();
                _request.Dispose();
                _request = null;
            }
        }

        [NotNull]
        private string GenerateUrl()
        {
            StringBuilder result = new StringBuilder();
            result.Append(_url);

            if (_requestParameters != null)
            {
                List<string> strings = new List<string>();
                foreach (KeyValuePair<string, string> i in _requestParameters)
                {
                    strings.Add(i.Key + "=" + i.Value);
                }

                // Parameters b=2 and a=1 give url?a=1&b=2.
                result.Append("?").Append(string.Join("&", strings.ToArray()));
            }

            // The host-to-IP substitution is applied last, to the complete URL string.
            return _dnsHacker.GetUrl(result);
        }

        private IEnumerator MainCoroutine()
        {
            if (_disposed)
            {
                yield break;
            }

            // Incremented before the request is built, so the first attempt is logged without an
            // attempt suffix.
            ++_currentAttempt;

            _request = new UnityWebRequest(GenerateUrl());
            _request.url = GenerateUrl();
            _urlChecker.Started(_request.url);

            Logger.Log("HttpCommand.Start: " + _request.url + (_currentAttempt <= 1 ? string.Empty : "(attempt " + _currentAttempt + ")"));

            if (_acceptGzip)
            {
                // The header stays in the dictionary, so later attempts send it too.
                SetHeader("Accept-Encoding", "gzip");
            }

            if (_headers != null)
            {
                foreach (KeyValuePair<string, string> pair in _headers)
                {
                    _request.SetRequestHeader(pair.Key, pair.Value);
                }
            }

            _request.downloadHandler = new DownloadHandlerBuffer();

            if (_postData != null)
            {
                _request.method = UnityWebRequest.kHttpVerbPOST;
                _request.uploadHandler = new UploadHandlerRaw(_postData);
            }

            _lastProgressMilliseconds = GameTime.MillisecondsFromStart;
            _startLoadingMilliseconds = GameTime.MillisecondsFromStart;
            float lastProgress = 0;

            _request.SendWebRequest();

            // Polls once per frame until the request is done, has failed or is disposed. Each
            // progress change of at least 0.00001 resets the no-progress timer and is reported to
            // onProgress.
            while (!_disposed && !_request.isDone && !IsWwwError())
            {
                float currentProgress = GetProgress();
                bool progressChanged = Math.Abs(lastProgress - currentProgress) >= 0.00001;

                if (progressChanged)
                {
                    _lastProgressMilliseconds = GameTime.MillisecondsFromStart;
                    lastProgress = currentProgress;

                    if (_onProgress != null)
                    {
                        _onProgress(currentProgress);
                    }
                }

                if (_timeoutType.IsTimeout(_lastProgressMilliseconds, _startLoadingMilliseconds))
                {
                    // A timeout goes through the same error path as other failures, so it may be
                    // retried.
                    yield return ProcessHttpError("HTTP timeout exceeded.");

                    yield break;
                }

                yield return null;
            }

            if (_disposed)
            {
                yield break;
            }

            if (IsWwwError())
            {
                yield return ProcessHttpError(_request.error ?? "no_message");

                yield break;
            }

            // Silent commands skip the redirect check. When the final URL differs from the one
            // sent and the checker still allows a retry, the attempt counter is lowered first, so
            // this retry does not count against the limit.
            if (_request != null && !_disposed && !_silentErrors)
            {
                bool urlChanged;
                _urlChecker.CheckUrlAndSendMetricsIfNeeded(_request.url, out urlChanged);

                if (urlChanged && _urlChecker.ShouldRetry())
                {
                    _urlChecker.RetryPrepared();
                    --_currentAttempt;
                    yield return ProcessHttpError("url changed to '" + _request.url + "'");

                    yield break;
                }
            }

            if (_request == null)
            {
                Logger.Error("HttpCommand.MainCoroutine request is null");

                yield break;
            }

            string extractBytesError;
            // A gzip decoding failure is treated as an ordinary HTTP error, with retry.
            byte[] resultBytes = ExtractBytes(_request, out extractBytesError);

            if (!string.IsNullOrEmpty(extractBytesError))
            {
                yield return ProcessHttpError(extractBytesError);

                yield break;
            }

            // Success clears this command's disconnect indicator and informs the IP fallback,
            // which records a statistic only if the fallback was in use.
            Main.Instance.GuiManager.DisconnectDisplay.SetDisconnectionState(_disconnectDisplayType, false);
            _dnsHacker.SuccessResponse();
            _code = _request.responseCode;

            if (_onSuccess != null)
            {
                // The logged byte count is the size before decompression.
                Logger.Log("HttpCommand.success: " + _request.url + " (" + _request.downloadHandler.data.Length + " bytes)");
                _onSuccess(resultBytes);
            }

            if (_request != null)
            {
                _request.Dispose();
                _request = null;
            }
        }

        [NotNull]
        private static byte[] ExtractBytes([NotNull] UnityWebRequest request, [CanBeNull] out string extractError)
        {
            byte[] result = request.downloadHandler.data;
            extractError = null;
            string encoding = request.GetResponseHeader("Content-Encoding");

            if (!string.IsNullOrEmpty(encoding) && encoding.ToLower() == "gzip")
            {
                try
                {
                    result = Ionic.Zlib.GZipStream.UncompressBuffer(result);
                    Logger.LogFormat("HttpCommand.success gzipped response ({0}/{1})", request.downloadHandler.data.Length, result.Length);
                }
                catch (Exception e)
                {
                    extractError = "cannot uncompress gzip response: " + e.Message;
                }
            }

            return result;
        }

        private float GetProgress()
        {
            if (_request == null)
            {
                Logger.Warning("GetProgress no request");

                return 0f;
            }

            if (_postData == null)
            {
                return _request.downloadProgress;
            }

            // For a POST, progress is the mean of upload and download progress; upload 1.0 and
            // download 0.2 give 0.6.
            return (_request.downloadProgress + _request.uploadProgress) / 2.0f;
        }

        private bool IsWwwError()
        {
            if (_request.isNetworkError || !string.IsNullOrEmpty(_request.error))
            {
                return true;
            }

            // Only status codes 400–417 and 500–505 count as errors, so 503 fails while 418 or 511
            // do not.
            return _request.isDone && IsErrorHttpCode(_request.responseCode);
        }

        private static bool IsErrorHttpCode(long responseCode)
        {
            return responseCode >= 400 && responseCode <= 417 || responseCode >= 500 && responseCode <= 505;
        }

        /// <summary>
        /// Shared failure path: it sets the disconnect indicator, records the response code, drops
        /// the request and adds a fresh random parameter before deciding whether to retry.
        /// </summary>
        private IEnumerator ProcessHttpError([NotNull] string error)
        {
            Main.Instance.GuiManager.DisconnectDisplay.SetDisconnectionState(_disconnectDisplayType, true);
            // Built before AddRandomToUrl, so this is the URL the failed attempt was sent to;
            // request.url may differ after a redirect.
            string currentUrl = GenerateUrl();
            string resultUrl = _request.url;
            _code = _request.responseCode;
            _request.Dispose();
            _request = null;
            AddRandomToUrl();

            StringBuilder errorText = new StringBuilder();
            errorText.Append("HttpCommand.HttpError in '").Append(currentUrl).Append("': '").Append(error).Append("' code: ").Append(_code);

            if (_maxAttemptsCount > 1)
            {
                errorText.Append(" attempt: ").Append(_currentAttempt).Append("/").Append(_maxAttemptsCount);
            }

            if (_dnsHacker.IsApplied())
            {
                errorText.Append(" (DNS hack applied)");
            }

            if (resultUrl != currentUrl)
            {
                errorText.Append(" last url: '").Append(resultUrl).Append("'");
            }

            // On the last attempt, an error mentioning "destination host" may arm the IP
            // substitution once. The counter is then lowered so that one more attempt is made with
            // the IP URL.
            if (_currentAttempt >= _maxAttemptsCount && !_silentErrors && _dnsHacker.ArmHackIfNeeded(_url, error))
            {
                --_currentAttempt;
            }

            if (_currentAttempt < _maxAttemptsCount)
            {
                Logger.Warning(errorText);
                yield return new WaitForSeconds(GameSettings.HttpReconnectDelay);
                // The retry runs as a MainCoroutine nested inside this one, which finishes only
                // after the retry does.
                yield return MainCoroutine();
            }
            else
            {
                errorText.Append(" no retries left");
                Logger.Warning(errorText);

                // onFail receives the full error text, including the attempt count and the "no
                // retries left" suffix.
                if (_onFail != null)
                {
                    _onFail(errorText.ToString());
                }
            }
        }

        public long GetLastResponseCode()
        {
            return _code;
        }

        public void SetSilentErrors(bool value)
        {
            _silentErrors = value;
        }
    }
}
