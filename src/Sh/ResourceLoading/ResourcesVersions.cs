/*
 * Downloads the resources manifest for this platform over HTTP and parses it into a table of file
 * name to version and size. Load clears the CDN fallback flag and starts an HttpCommand. On
 * failure with a bad network the table is cleared. Otherwise one retry is made against the
 * resources URL with CDN substitutions applied, and a second failure clears the table and raises a
 * critical error. On success the text goes to LoadFromString, which callers can also use directly.
 * IsLoading holds while an HttpCommand is kept, and IsLoaded holds once the table has entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Sh.Utils.Log;
using Sh.ServerInteraction;
using Sh.UnityUI;

namespace Sh.ResourceLoading
{
    public class ResourcesVersions
    {
        private HttpCommand _loader;
        private struct FileVersionInfo
        {
            public long Version;
            public long Size;
        }

        /// <summary>
        /// Filled only by LoadFromString and emptied by Clear. Missing names make Size and Version
        /// return 0.
        /// </summary>
        private readonly Dictionary<string, FileVersionInfo> _fileToDate = new Dictionary<string, FileVersionInfo>();

        private readonly char Delimiter = ' ';
        /// <summary>
        /// Stays "NA" unless the manifest's first line is a "Version: " header.
        /// </summary>
        private string _lastVersion = "NA";

        private readonly ReplacerToCdn _replacerToCdn = new ReplacerToCdn();

        /// <summary>
        /// Records whether the single CDN fallback attempt has been used. Reset re-arms it,
        /// ApplyReplace uses it, and Success reports statistics only when the fallback led to
        /// success.
        /// </summary>
        private class ReplacerToCdn
        {
            private static readonly Dictionary<string, string> CdnReplaces = new Dictionary<string, string>();

            private bool _replaceApplied;

            public void Reset()
            {
                _replaceApplied = false;
            }

            public bool ShouldRetry()
            {
                return !_replaceApplied;
            }

            public void ApplyReplace()
            {
                Statistics.ClientError(Statistics.ClientErrorType.SwitchToCdn);
                _replaceApplied = true;
            }

            public string GetReplacedUrl()
            {
                string url = GameSettings.GameUrls.ResourcesUrl;
                foreach (var replacePair in CdnReplaces)
                {
                    // Each key found in the base resources URL is replaced by its value, in the
                    // dictionary's enumeration order.
                    url = url.Replace(replacePair.Key, replacePair.Value);
                }
                return url;
            }

            public void Success()
            {
                if (_replaceApplied)
                {
                    Logger.Log("ResourcesVersions.ReplacerToCdn success");
                    Statistics.ClientError(Statistics.ClientErrorType.SuccessAfterSwitchToCdn);
                }
            }
        }

        public ResourcesVersions()
        {

        }

        public bool Contains(string resource)
        {
            return _fileToDate.ContainsKey(resource);
        }

        public long Size(string resource)
        {
            if (_fileToDate.ContainsKey(resource))
            {
                return _fileToDate[resource].Size;
            }
            Logger.Error("Missing resource for size: " + resource);
            // An unknown resource reports size 0 and logs an error, while Version logs only a
            // warning.
            return 0;
        }

        public long Version(string resource)
        {
            if (_fileToDate.ContainsKey(resource))
            {
                return _fileToDate[resource].Version;
            }
            Logger.Warning("Missing resource for version: " + resource);
            return 0;// fake version
        }

        /// <summary>
        /// Matches by string prefix, so "ui/" returns "ui/a.png" and "ui/x/b.png". A prefix "ui"
        /// would also match "uix/c.png".
        /// </summary>
        public List<string> GetAllFilesInFolder(string startFolder)
        {
            List<string> files = new List<string>();
            foreach (var fileName in _fileToDate.Keys)
            {
                if (fileName.StartsWith(startFolder))
                {
                    files.Add(fileName);
                }
            }
            return files;
        }

        /// <summary>
        /// Also stops any download and re-arms the CDN fallback through StopLoading.
        /// </summary>
        private void Clear()
        {
            _lastVersion = "NA";
            _fileToDate.Clear();
            StopLoading();
        }

        /// <summary>
        /// Disposing and nulling _loader is what makes IsLoading return false.
        /// </summary>
        public void StopLoading()
        {
            _replacerToCdn.Reset();
            if (_loader != null)
            {
                _loader.Dispose();
                _loader = null;
            }
        }

        public void Load(string resourcesRoot, Action<float> setProgress)
        {
            _replacerToCdn.Reset();
            LoadInternal(resourcesRoot, setProgress);
        }

        private void LoadInternal(string resourcesRoot, Action<float> setProgress)
        {
            // The URL is resourcesRoot followed directly by "ResourcesManifest_", the platform
            // string and ".txt", so resourcesRoot needs its trailing separator.
            _loader = new HttpCommand(
                resourcesRoot + "ResourcesManifest_" + DeviceUtils.Platform() + ".txt",
                OnSuccess,
                progress => { if (setProgress != null) setProgress(progress); },
                error => OnFail(error, setProgress),
                GameSettings.HttpAttemptsCount,
                HttpCommandTimeoutType.Strict);
            
            _loader.AddRandomToUrl();
            _loader.SetDisconnectDisplayType(DisconnectionDisplayType.ResourcesManifest);
            _loader.Start();

        }

        private void OnFail(string error, Action<float> setProgress)
        {
            // With a bad network the table is cleared and no retry or critical error is raised
            // here.
            if (ErrorHandler.CheckAndReportBadNetworkState())
            {
                Clear();
            }
            else if (_replacerToCdn.ShouldRetry())
            {
                Logger.Warning("ResourcesVersions: http failed with '" + error + "'. Switching to cdn");
                _replacerToCdn.ApplyReplace();
                // The retry URL comes from GameSettings.GameUrls.ResourcesUrl with replacements
                // applied, not from the resourcesRoot passed to Load.
                LoadInternal(_replacerToCdn.GetReplacedUrl(), setProgress);
            }
            else
            {
                Clear();
                ErrorHandler.CriticalError(ErrorType.FailedToLoadResourcesVersions,
                    "Failed to receive resources versions with error: " + error);
            }
        }


        private void OnSuccess(byte[] bytes)
        {
            // Must run before Clear, because Clear resets the flag that Success reads through
            // StopLoading.
            _replacerToCdn.Success();
            Clear();
            Logger.Log("ResourceVersions downloaded: " + bytes.Length + " bytes");
            string content = Encoding.UTF8.GetString(bytes);
            LoadFromString(content); 
        }

        public void LoadFromString(string content)
        {
            Clear();
            // Lines are split on '\n' only. A trailing '\r' lands in the version field, which
            // Int64.Parse accepts as trailing white space.
            var lines = content.Split('\n');
            for (int index = 0; index < lines.Length; index++)
            {
                var str = lines[index];
                if (str.Length == 0)
                    continue;
                
                // The header is recognized only on the first line. "Version: " is 9 characters, so
                // "Version: abc" stores "abc". On any later line the header splits into two parts
                // and fails the three-part check.
                if (index == 0 && str.IndexOf("Version: ") == 0)
                {
                    _lastVersion = str.Substring(9);
                }
                else
                {
                    // Each entry is "name size version" separated by single spaces. For example,
                    // "ui/a.png 2048 17" gives size 2048 and version 17. Names containing spaces,
                    // or doubled spaces, give the wrong part count.
                    var val = str.Split(Delimiter);
                    if (val.Length != 3)
                    {
                        // One bad line empties the whole table, so a partly parsed manifest is
                        // never kept. Non-numeric numbers make Int64.Parse throw instead.
                        Clear();
                        ErrorHandler.CriticalError(ErrorType.FailedToParseResourcesVersions,
                            "Wrong line in manifest: " + str);
                        return;
                    }
                    var resourceName = val[0];
                    var size = val[1];
                    var date = val[2];
                    // A repeated name keeps the values from its last line.
                    _fileToDate[resourceName] = new FileVersionInfo() {
                        Version = Int64.Parse(date),
                        Size = Int64.Parse(size)
                    };
                }                    
            }
        }

        public bool IsLoading()
        {
            return _loader != null;
        }

        public bool IsLoaded()
        {
            // A manifest holding only the header line counts as not loaded.
            return _fileToDate.Count > 0;
        }

        public string GetLastVersion()
        {
            return _lastVersion;
        }
    }
}
