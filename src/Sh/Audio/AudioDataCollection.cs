/*
 * Lazily created singleton that maps audio ids to AudioData, built by Initialize from two local
 * JSON resources, music first and then sounds. Initialize rebuilds the map only when none is
 * loaded or when either resource's server version differs from the one last recorded. If either
 * file fails to load or parse, the map is reset to null, that resource's local copy is deleted and
 * a reload dialog is shown. Find is meant to be called after a successful Initialize; otherwise,
 * or for an unknown id, it logs an error and returns a fake placeholder.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using SimpleJSON;
using Sh;
using Sh.ResourceLoading;
using Sh.UI;
using Sh.Utils.Log;

namespace Sh.Audio
{
    internal class AudioDataCollection
    {
        private static AudioDataCollection _instance;
        public static AudioDataCollection Instance { get { return _instance ?? (_instance = new AudioDataCollection()); } }

        private Dictionary<string, AudioData> _data;
        private const string _musicName = "assets/audio/music.json";
        private const string _soundsName = "assets/audio/sounds.json";

        public AudioDataCollection()
        {
        }
        
        [NotNull]
        public AudioData Find(string id)
        {
            // Before initialization a fresh placeholder is returned on every call and nothing is
            // cached.
            if (!IsInitialized())
            {
                Logger.Error("AudioData not initialized!");
                return AudioData.CreateEmpty(id);
            }

            AudioData d;
            if (!_data.TryGetValue(id, out d))
            {
                Logger.ErrorFormat("Can't find AudioData with id '{0}'", id);
                // An unknown id gets a placeholder that is cached, so the error is logged only on
                // the first lookup of that id.
                d = AudioData.CreateEmpty(id);
                _data[id] = d;
            }
            return d;
        }

        public bool IsInitialized()
        {
            return _data != null;
        }

        public void Initialize()
        {
            IResourcesManager resManager = Main.Instance.ResourcesManager;
            // On the first call _data is null, so loading always happens; after that, a changed
            // server version of either file forces a full rebuild.
            if (_data == null || _lastMusicVersion != resManager.GetServerVersion(_musicName) || _lastSoundsVersion != resManager.GetServerVersion(_soundsName))
            {
                _data = new Dictionary<string, AudioData>();
                if (!LoadResource(_data, _musicName))
                {
                    // Resetting to null keeps IsInitialized false, so Find keeps returning
                    // placeholders and the next Initialize tries again from scratch.
                    _data = null;
                    return;
                }
                if (!LoadResource(_data, _soundsName))
                {
                    _data = null;
                    return;
                }
                
                // Versions are recorded only after both files load, so a failed attempt leaves the
                // old versions and a retry is not skipped.
                _lastMusicVersion = resManager.GetServerVersion(_musicName);
                _lastSoundsVersion = resManager.GetServerVersion(_soundsName);
            }
            Logger.Log("AudioDataCollection.Initialize complete");
        }

        /// <summary>
        /// These are static and start at -1, so they are shared by every instance and hold the
        /// versions of the last successful load.
        /// </summary>
        private static long _lastMusicVersion = -1, _lastSoundsVersion = -1;
        
        private static bool LoadResource(Dictionary<string, AudioData> data, string resourceName)
        {
            IResourcesManager resManager = Main.Instance.ResourcesManager;
            string txt = resManager.GetLocal<string>(resourceName);
            if (txt == null)
            {
                ErrorHandler.LogError("Failed to getLocal " + resourceName, Statistics.ClientErrorType.FailedToLoadResource);
                // The local copy is deleted before the error dialog is shown, on both the
                // missing-text and the parse-failure paths.
                resManager.Delete(resourceName);
                ShowResourceLoadError();
                return false;
            }

            try
            {
                ParseData(data, txt);
            }
            catch (Exception e)
            {
                ErrorHandler.LogError("Failed to parse " + resourceName + " exception " + e, Statistics.ClientErrorType.FailedToLoadResource);
                resManager.Delete(resourceName);
                ShowResourceLoadError();
                return false;
            }
            return true;
        }

        private static Action _reloadAction;
        
        private static void ShowResourceLoadError()
        {
            const string title = "LID.FacebookLogoutDialog.Title";
            const string description = "LID.Errors.DefaultDescription";
            const string buttonLabel = "LID.Common.Reload";
            if (_reloadAction == null)
            {
                // The reload delegate is created on the first error and reused for every later
                // dialog.
                _reloadAction = () => { Main.Instance.SceneController.Reload(ReloadReason.FromError); };
            }
            GuiFactory.ShowResourceLoadError(title, description, buttonLabel, _reloadAction);
        }

        private static void ParseData(Dictionary<string, AudioData> data, string asset)
        {
            // The text must be a top-level JSON array. An element without id or file throws inside
            // the AudioData constructor, and LoadResource catches it.
            var aNode = JSONNode.Parse(asset);
            var aArray = aNode.AsArray;
            foreach (JSONNode node in aArray)
            {
                var iData = new AudioData(node);
                // The first definition of an id wins. Because music loads before sounds, a sound
                // with the same id as a music entry is dropped with a warning.
                if (!data.ContainsKey(iData.Id)) data.Add(iData.Id, iData);
                else Logger.Warning("Double definition audio data with id " + iData.Id);
            }
        }
    }
}
