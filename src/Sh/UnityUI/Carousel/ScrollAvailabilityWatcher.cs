/*
 * Shows or hides a scroll-down indicator object depending on whether a carousel or a plain
 * ScrollRect can still move further down. Scroll events are throttled: each one starts a 0.2 s
 * delayed refresh unless one is already pending. Enabling the component refreshes at once and
 * again on the next frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sh.Utils.Log;

namespace Sh.UnityUI.Carousel
{
    public class ScrollAvailabilityWatcher : MonoBehaviour
    {
        #region Monobehaviour lifecycle

        public void Awake()
        {
            // Exactly one source must be set; if both or neither is set, an error is logged and no
            // listener is attached.
            if ((_carousel == null) == (_scrollRect == null))
            {
                Logger.Error("ScrollAvailabilityWatcher no carousel or scrollRect defined (or both)");
                return;
            }

            if (_carousel != null)
            {
                _carousel.GetCarouselScrollRect().onValueChanged.AddListener(OnScrollValueChanged);
            }

            if (_scrollRect != null)
            {
                _scrollRect.onValueChanged.AddListener(OnScrollValueChanged);
            }
        }

        public void OnDestroy()
        {
            // The carousel's scroll rect may already be destroyed, hence the extra Unity null
            // check.
            if (_carousel != null && _carousel.GetCarouselScrollRect() != null)
            {
                _carousel.GetCarouselScrollRect().onValueChanged.RemoveListener(OnScrollValueChanged);
            }

            if (_scrollRect != null)
            {
                _scrollRect.onValueChanged.RemoveListener(OnScrollValueChanged);
            }
        }

        protected void OnEnable()
        {
            RefreshViewImmediately();
            RefreshViewDelayed(true);
            // Dropping the handle right after starting lets a scroll event in the same frame start
            // its own delayed refresh instead of being ignored.
            _coroutine = null;
        }

        #endregion Monobehaviour lifecycle

        #region Private methods

        private void OnScrollValueChanged(Vector2 arg0)
        {
            RefreshViewDelayed(false);
        }

        /// <summary>
        /// While a refresh is pending, further requests are dropped, so continuous scrolling
        /// refreshes at most once per 0.2 s.
        /// </summary>
        private void RefreshViewDelayed(bool inNextFrame)
        {
            if (_coroutine != null)
            {
                return;
            }
            _coroutine = RefreshDelayed(inNextFrame);
            StartCoroutine(_coroutine);
        }

        private IEnumerator RefreshDelayed(bool inNextFrame)
        {
            if (inNextFrame)
            {
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }
            RefreshViewImmediately();
            // Clearing the handle reopens the gate for the next request.
            _coroutine = null;
        }

        private void RefreshViewImmediately()
        {
            if (_carousel != null)
            {
                _scrollDownObject.SetActive(_carousel.CanScrollDown());
            }
            else if (_scrollRect != null)
            {
                // Unity's verticalNormalizedPosition is 0 at the bottom, so any value above it
                // means there is content left below.
                _scrollDownObject.SetActive(_scrollRect.verticalNormalizedPosition > 0);
            }
            else
            {
                _scrollDownObject.SetActive(false);
            }
        }

        #endregion Private methods

        #region Inspector fields

        [SerializeField]
        private GameObject _scrollDownObject;

        [Header("Specify carousel OR scrollRect")]
        [SerializeField]
        private BaseCarouselWithoutData _carousel;

        [SerializeField]
        private ScrollRect _scrollRect;

        #endregion Inspector fields

        #region Private fields

        private IEnumerator _coroutine;

        #endregion Private fields
    }
}
