/*
 * Shows the _arrow object while a ScrollRect still has content below its view and hides it
 * otherwise. Awake caches the components and hooks the scroll value-change event. Start checks the
 * setup, removes this component if anything is missing, and does the first refresh. Every later
 * scroll refreshes again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    [RequireComponent(typeof(ScrollRect))]
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRectArrowDisplay : MonoBehaviour
    {
        [SerializeField] private GameObject _arrow;
        private ScrollRect _scrollRect;

        private RectTransform _scrollTransform;

        #region Unity

        private void Awake()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _scrollTransform = GetComponent<RectTransform>();
            _scrollRect.onValueChanged.AddListener(OnScrollValueChanged);
        }

        private void Start()
        {
            if (_arrow == null || _scrollRect == null || _scrollTransform == null)
            {
                Sh.Utils.Log.Logger.Error("ScrollRectArrowDisplay.Start invalid");
                Destroy(this);
                return;
            }

            Refresh();
        }

        #endregion

        private void OnScrollValueChanged(Vector2 value)
        {
            Refresh();
        }

        private void Refresh()
        {
            _arrow.SetActive(NeedShowArrow());
        }

        private bool NeedShowArrow()
        {
            if (_scrollRect == null || _scrollRect.content == null)
                return false;

            // A vertical normalized position of 0 is the bottom, so below 0.01 the list counts as
            // scrolled to its end and the arrow hides.
            if (_scrollRect.verticalNormalizedPosition < 0.01f)
                return false;

            Vector2 scrollViewSize = _scrollTransform.sizeDelta;
            Vector2 contentSize = _scrollRect.content.sizeDelta;

            // Content that is no taller than the view has nothing to scroll to, so the arrow stays
            // hidden.
            return scrollViewSize.y < contentSize.y;
        }
    }
}
