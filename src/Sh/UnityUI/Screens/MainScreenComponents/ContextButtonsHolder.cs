/*
 * Slides a panel of context buttons from _minY up to _maxY over _animationTime seconds, keeping
 * every child Button non-interactable until the slide ends. Show calls Hide first, which stops a
 * running slide, snaps the panel down and disables the buttons. The coroutine then lerps the
 * anchored y each frame, snaps to _maxY, sets _fullyOpened and re-enables the buttons. Custom
 * buttons are reparented under _root and tracked so ClearCustomContextButtons can destroy them
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.MainScreenComponents
{
    public class ContextButtonsHolder : MonoBehaviour
    {
        [SerializeField] private RectTransform _root;
        [SerializeField] private float _minY = -220;
        [SerializeField] private float _maxY = 100;


        [SerializeField] private float _animationTime = 0.2f;

        private bool _fullyOpened;
        private readonly List<MainScreenContextButton> _customContextButtons = new List<MainScreenContextButton>();
        /// <summary>
        /// The slide runs on Main.Instance rather than on this component, so it is kept here to be
        /// stopped explicitly by Hide and OnDestroy.
        /// </summary>
        private IEnumerator _openCoroutine;

        protected void OnDestroy()
        {
            StopShowCoroutine();
        }

        private void StopShowCoroutine()
        {
            if (_openCoroutine != null)
            {
                Main.Instance.StopCoroutine(_openCoroutine);
                _openCoroutine = null;
            }
        }

        public void AddCustomContextButton(MainScreenContextButton contextButton)
        {
            if (contextButton == null)
                return;
            _customContextButtons.Add(contextButton);
            contextButton.transform.SetParent(_root);
            // SetParent keeps the world transform by default, which can leave a non-unit local
            // scale under _root, so the scale is reset afterwards.
            contextButton.transform.localScale = Vector3.one;

            // Gives the newly added button the current interactable state.
            RefreshButtons();
        }

        public void Show()
        {
            Hide();
            _openCoroutine = OpenCoroutine();
            Main.Instance.StartCoroutine(_openCoroutine);
        }

        private IEnumerator OpenCoroutine()
        {
            long startTime = GameTime.MillisecondsFromStart;
            // With the default 0.2 s, fullTime is 200 ms; at 50 ms elapsed the fraction is 0.25
            // and y = -220 + 0.25 * 320 = -140.
            long fullTime = (long)(_animationTime * 1000);
            while (GameTime.MillisecondsFromStart < startTime + fullTime)
            {
                float fraction = (GameTime.MillisecondsFromStart - startTime) / (float)fullTime;
                float y = Mathf.Lerp(_minY, _maxY, fraction);
                _root.anchoredPosition = new Vector2(_root.anchoredPosition.x, y);
                yield return new WaitForEndOfFrame();
            }

            // The loop exits before the fraction reaches 1, so the final position is set here.
            _root.anchoredPosition = new Vector2(_root.anchoredPosition.x, _maxY);
            _fullyOpened = true;
            RefreshButtons();
            _openCoroutine = null;
        }

        public void Hide()
        {
            StopShowCoroutine();
            _root.anchoredPosition = new Vector2(_root.anchoredPosition.x, _minY);
            _fullyOpened = false;
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            // Collects every Button under this object, custom ones included, not just the tracked
            // list.
            Button[] buttons = GetComponentsInChildren<Button>();
            foreach (Button button in buttons)
                button.interactable = _fullyOpened;
        }

        public void ClearCustomContextButtons()
        {
            foreach (MainScreenContextButton customContextButton in _customContextButtons)
            {
                // Entries destroyed elsewhere compare equal to null under Unity and are skipped.
                if (customContextButton == null)
                    continue;
                Destroy(customContextButton.gameObject);
            }

            _customContextButtons.Clear();
        }
    }
}
