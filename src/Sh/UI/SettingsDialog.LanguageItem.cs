/*
 * Language list row. Init stores the locale, shows its native name, starts unchecked and wires the
 * button to pass that locale to the caller's callback. SetChecked toggles the check mark and
 * switches the background between the active and inactive palette colours.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    internal class LanguageItem : MonoBehaviour
    {
        #region SerializeFields
        [SerializeField] private Text _title;
        [SerializeField] private GameObject _check;
        [SerializeField] private Palette.Button _activeColor;
        [SerializeField] private Palette.Button _inactiveColor;
        [SerializeField] private Button _button;
        [SerializeField] private Image _back;
        #endregion

        #region ViewComponent
        private Locale Locale { get; set; }
        #endregion

        public void Init(Locale locale, Action<Locale> onClickCallback)
        {
            Locale = locale;
            SetChecked(false);
            _title.text = Locale.NativeName;
            // Each Init call adds another listener, so a row initialised twice reports each click
            // twice.
            _button.onClick.AddListener(() => onClickCallback(Locale));
        }

        public void SetChecked(bool isChecked)
        {
            _check.SetActive(isChecked);
            _back.color = Palette.GetColor(!isChecked ? _inactiveColor : _activeColor);
        }
    }
}
