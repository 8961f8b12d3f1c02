/*
 * Keeps a toggle row's background colour and check mark in step with its Toggle, for both the
 * starting state and every later change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    [RequireComponent(typeof(Toggle))]
    internal class NotificationToggleItem : MonoBehaviour
    {
        [SerializeField] private Text _text;
        [SerializeField] private Image _background;
        [SerializeField] private GameObject _checkMark;

        [SerializeField] private Palette.Button _onColor;
        [SerializeField] private Palette.Button _offColor;

        private Toggle _toggle;

        public void Init(string text)
        {
            _text.text = text;
        }

        private void Awake()
        {
            _toggle = GetComponent<Toggle>();
            _toggle.onValueChanged.AddListener(OnValueChanged);
            // Applied once here because onValueChanged reports only later changes, not the
            // starting value.
            OnValueChanged(_toggle.isOn);
        }

        /// <summary>
        /// Reuses Awake so that resetting the component in the editor also hooks the listener and
        /// refreshes the visuals.
        /// </summary>
        private void Reset()
        {
            Awake();
        }

        public void OnValueChanged(bool isOn)
        {
            _background.color = Palette.GetColor(isOn ? _onColor : _offColor);
            _checkMark.SetActive(isOn);
        }
    }
}
