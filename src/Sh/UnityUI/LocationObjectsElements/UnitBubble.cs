/*
 * Shows either an icon or a text over a chosen background, turning the other off, and forwards
 * taps to OnClickAction subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// A speech bubble over a unit with an icon or a text; a tap on it runs OnClickAction.
    /// </summary>
    public class UnitBubble : MonoBehaviour
    {
        [SerializeField] private Image _background;
        [SerializeField] private Image _icon;
        [SerializeField] private Text _text;
        [SerializeField] private Button _button;

        public event Action OnClickAction;

        private void Awake()
        {
            // Registered once in Awake, so swapping the icon or text never adds listeners; each
            // tap calls Click exactly once.
            _button.onClick.AddListener(Click);
        }

        public void SetBackground(Sprite sprite)
        {
            _background.sprite = sprite;
        }

        public void SetIcon(Sprite icon)
        {
            _icon.gameObject.SetActive(true);
            _icon.sprite = icon;
            _text.gameObject.SetActive(false);
        }

        public void SetText(string text)
        {
            _text.gameObject.SetActive(true);
            _text.text = text;
            _icon.gameObject.SetActive(false);
        }

        /// <summary>
        /// With no subscribers a tap does nothing.
        /// </summary>
        public void Click()
        {
            if (OnClickAction != null)
                OnClickAction();
        }
    }
}
