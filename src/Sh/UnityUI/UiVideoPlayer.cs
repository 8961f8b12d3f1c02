using System;
using UnityEngine;
using UnityEngine.Video;

namespace Sh.UnityUI
{
    /// <summary>
    /// A video shown in the GUI (its player draws into the screen image). The callback, if any,
    /// is told once: true when the video played to its end, false when it could not be played.
    /// </summary>
    public class UiVideoPlayer : MonoBehaviour
    {
        [SerializeField] private VideoPlayer _player;
        [SerializeField] private GameObject _screen;

        private Action<bool> _onComplete;

        private void Awake()
        {
            _player.loopPointReached += OnVideoEnded;
            _player.errorReceived += OnVideoError;
        }

        private void OnDestroy()
        {
            _player.loopPointReached -= OnVideoEnded;
            _player.errorReceived -= OnVideoError;
        }

        public void LoadAndPlay(string video, Action<bool> onComplete)
        {
            _onComplete = onComplete;
            _screen.SetActive(true);
            _player.url = video;
            _player.Play();
        }

        private void OnVideoEnded(VideoPlayer source)
        {
            Complete(true);
        }

        /// <summary>
        /// A video that cannot be played is hidden.
        /// </summary>
        private void OnVideoError(VideoPlayer source, string message)
        {
            Utils.Log.Logger.Warning("UiVideoPlayer: " + message);
            _screen.SetActive(false);
            Complete(false);
        }

        private void Complete(bool played)
        {
            var onComplete = _onComplete;
            _onComplete = null;
            if (onComplete != null)
            {
                onComplete(played);
            }
        }
    }
}
