using System;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// A panel that slides up out of view and back; the expand button toggles it. Listeners hear
    /// of every change of the hidden state.
    /// </summary>
    public class VerticalSlidingPanel : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _content;

        [SerializeField]
        private GameObject _expandButton;

        public event Action HiddenStateChanged;

        public bool IsHidden { get; private set; }

        public void ToggleState()
        {
            SetHidden(!IsHidden);
        }

        public void HideImmediate()
        {
            SetHidden(true);
        }

        public void ShowExpandButton(bool show)
        {
            _expandButton.SetActive(show);
        }

        private void SetHidden(bool hidden)
        {
            if (IsHidden == hidden)
            {
                return;
            }

            IsHidden = hidden;
            _content.gameObject.SetActive(!hidden);
            HiddenStateChanged?.Invoke();
        }
    }
}
