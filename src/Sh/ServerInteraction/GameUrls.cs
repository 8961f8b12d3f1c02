namespace Sh.ServerInteraction
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using JetBrains.Annotations;
    using UnityEngine;
    using Utils.Log;

    public class GameUrls
    {
        /// <summary>
        /// Storage key for the last chosen server URL. It is read at startup and deleted by
        /// ResetServerUrlOnError.
        /// </summary>
        public const string LastServerUrlKey = "GameUrls.LastServerUrlKey";
        [NotNull]
        private readonly ReadOnlyCollection<string> _defaultUrls;
        [CanBeNull]
        private string _downloadedResourcesManifestVersion;
        [CanBeNull]
        private string _downloadedResourcesManifestUrl;
        [NotNull]
        private readonly List<string> _allCurrentServerNodeUrls;

        [NotNull]
        public string ServerUrl { get; private set; }
        [NotNull]
        public string ResourcesUrl { get; private set; }

        public GameUrls()
        {
            _defaultUrls = new List<string>
                           {
                                   "http://game.server.example",
                                   "http://proxy.server.example"
                           }.AsReadOnly();
            _allCurrentServerNodeUrls = new List<string>();

            LoadDefaultServerUrl();

            ResourcesUrl = GetBuildVersionedResourcesUrl("http://static.server.example/resources/");
        }

        private void LoadDefaultServerUrl()
        {
            Logger.Log("GameUrls.LoadDefaultServerUrl");

            string url = SharedData.Common.LoadString(LastServerUrlKey, string.Empty);
            // An empty or missing saved value falls back to the first default. A saved URL that is
            // not among the defaults is still used, but IndexOf then returns -1 in the failover
            // methods.
            url = !string.IsNullOrEmpty(url) ? url : _defaultUrls[0];
            IEnumerable<string> allUrls = _defaultUrls;

            SetServerUrl(url, allUrls, "LoadDefaultServerUrl");
        }

        public bool ShouldReloadResourcesManifest()
        {
            // True when no manifest has been recorded, or when the recorded one came from a
            // different resources URL, for example after SetResourcesUrl or a build version
            // change.
            return string.IsNullOrEmpty(_downloadedResourcesManifestUrl) || _downloadedResourcesManifestUrl != ResourcesUrl;
        }

        public void LogResourceVersions()
        {
            Logger.Log("CurrentResources: " + (!string.IsNullOrEmpty(_downloadedResourcesManifestUrl) ? _downloadedResourcesManifestUrl : "null") + " " + (!string.IsNullOrEmpty(_downloadedResourcesManifestVersion) ? _downloadedResourcesManifestVersion : "null"));
        }

        public void ResourcesManifestLoaded(string url, string version)
        {
            _downloadedResourcesManifestVersion = version;
            _downloadedResourcesManifestUrl = url;
        }

        /// <summary>
        /// Clearing both values makes ShouldReloadResourcesManifest return true.
        /// </summary>
        public void ForceShouldReloadManifest()
        {
            _downloadedResourcesManifestVersion = null;
            _downloadedResourcesManifestUrl = null;
        }

        public void ChangeNode(IList<string> nodeUrls)
        {
            // The first node becomes the current server; an empty list throws here.
            string url = nodeUrls[0];

            SetServerUrl(url, nodeUrls, "change node");
        }

        private void SetServerUrl(string newUrl, IEnumerable<string> allUrls, string reason)
        {
            // The list is cleared before AddRange, which is why SelectNextServerUrl passes in a
            // copy rather than this same list.
            _allCurrentServerNodeUrls.Clear();
            _allCurrentServerNodeUrls.AddRange(allUrls);
            ServerUrl = newUrl;
            SharedData.Common.SaveString(LastServerUrlKey, newUrl);
            ClientVersionCommand.SetShouldReload();
            Logger.LogFormat("Server url changed to '{0}' caused by '{1}'", ServerUrl, reason);
        }

        public void SetResourcesUrl(string url)
        {
            ResourcesUrl = url;
            Logger.LogFormat("Resources url changed to '{0}'", ResourcesUrl);
        }

        public static string GetBuildVersionedResourcesUrl(string baseUrl)
        {
            // No separator is added, so the base needs its trailing slash. A base ending in
            // "resources/" with version V gives "resources/V/".
            return baseUrl + BuildVersion.Version + "/";
        }

        /// <summary>
        /// Removing the saved URL makes LoadDefaultServerUrl pick the first default again and
        /// restore the default node list.
        /// </summary>
        public void ResetServerUrlOnError()
        {
            SharedData.Common.Delete(LastServerUrlKey);
            LoadDefaultServerUrl();
        }

        public bool CanSelectNextServerUrl()
        {
            int index = _allCurrentServerNodeUrls.IndexOf(ServerUrl);
            Logger.LogFormat("GameUrls.CanSelectNextServerUrl current is {0} found index is {1} of {2}", ServerUrl, index, _allCurrentServerNodeUrls.Count);

            // With two nodes, index 0 gives true and index 1 gives false. An unknown current URL
            // (-1) gives true whenever the list is not empty.
            return index + 1 < _allCurrentServerNodeUrls.Count;
        }

        public void SelectNextServerUrl()
        {
            int currentIndex = _allCurrentServerNodeUrls.IndexOf(ServerUrl);

            Logger.LogFormat("GameUrls.SelectNextServerUrl current is {0} found index is {1} of {2}", ServerUrl, currentIndex, _allCurrentServerNodeUrls.Count);

            // An unknown current URL gives -1 + 1 = 0, so the first node is selected.
            int index = Mathf.Max(0, currentIndex + 1);

            if (index < _allCurrentServerNodeUrls.Count)
            {
                string url = _allCurrentServerNodeUrls[index];

                SetServerUrl(url, new List<string>(_allCurrentServerNodeUrls), "SelectNextServerUrl");
            }
            else
            {
                Logger.Error("GameUrls.SelectNextServerUrl no next url");
            }
        }
    }
}
