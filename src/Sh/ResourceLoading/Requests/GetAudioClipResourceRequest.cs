/*
 * Wraps a WWW download as an audio clip request. The constructor starts a coroutine on
 * Main.Instance at once. The coroutine waits for the download, then decodes the clip with an audio
 * type chosen from the file name's extension. Success means a clip was produced. The result state
 * separates download errors (Failed) from data that could not be decoded (FailedBrokenResource).
 */
using System;
using System.Collections;
using UnityEngine;

namespace Sh.ResourceLoading.Requests
{
    public class GetAudioClipResourceRequest : IResourcesRequest<AudioClip>
    {
        private readonly WWW _wwwFile;
        private readonly string _name;
        private IEnumerator _coroutine;

        private AudioClip _result;
        
        public GetAudioClipResourceRequest(string name, WWW wwwFile)
        {
            _wwwFile = wwwFile;
            _name = name;
            _coroutine = Work();
            Main.Instance.StartCoroutine(_coroutine);  
        }
        
        public ResourcesRequestResult GetResultState()
        {
            return _resultState;
        }

        public float GetProgress()
        {
            // Progress comes straight from the WWW object and is independent of the decode step.
            return _wwwFile.progress;
        }

        public void Cancel()
        {
            if (_coroutine != null)
            {
                Main.Instance.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }
        
        public bool IsFinished()
        {
            return _state.Finished();
        }

        public bool Succeeded()
        {
            return _result != null;
        }

        public AudioClip GetResult()
        {
            return _result;
        }
        
        /// <summary>
        /// Holds the enum's default value until Work finishes, so read it only after IsFinished
        /// returns true.
        /// </summary>
        private ResourcesRequestResult _resultState;
        private ResourcesRequestState _state = ResourcesRequestState.Loading;
        
        private IEnumerator Work()
        {
            // Yielding the WWW object makes Unity resume this coroutine once the download
            // completes or fails.
            yield return _wwwFile;

            if (!string.IsNullOrEmpty(_wwwFile.error))
            {
                Utils.Log.Logger.Log("Error loading local asset: " + _name + " " + _wwwFile.error);
                _resultState = ResourcesRequestResult.Failed;
            }
            else
            {
                _result = GetAudioClipFromWww(_wwwFile, System.IO.Path.GetExtension(_name));
                // A null clip is reported as FailedBrokenResource, which LoadAndGetResourceRequest
                // treats as a cue to delete the file and download it again.
                _resultState = _result == null ? ResourcesRequestResult.FailedBrokenResource : ResourcesRequestResult.Success;
            }
            
            _state = ResourcesRequestState.Finished;
        }
        
        /// <summary>
        /// The extension is compared in lower case, so ".OGG" counts as ".ogg" and decodes as OGG
        /// Vorbis. ".mp3" decodes as MPEG with streaming on. Any other extension, or none, is
        /// decoded as WAV. None of these clips are 3D.
        /// </summary>
        private static AudioClip GetAudioClipFromWww(WWW www, string extension)
        {
            string loweCaseExtension = extension.ToLower();
            if (loweCaseExtension == ".ogg")
            {
                return www.GetAudioClip(false, false, AudioType.OGGVORBIS);
            }
            else if (loweCaseExtension == ".mp3")
            {
                return www.GetAudioClip(false, true, AudioType.MPEG);
            }
            return www.GetAudioClip(false, false, AudioType.WAV);
        }
    }
}
