/*
 * Middle-row button of the chest view whose label, greyed look and click callback all come from
 * Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Collections.ChestBottomContents
{
    public class CollectionChestMiddleContent : MonoBehaviour
    {
        [SerializeField] private Text _buttonText;
        [SerializeField] private GameObject _button;

        private Action _onClick;

        public void Init(Action onClick, bool buttonEnabled, string text)
        {
            _onClick = onClick;
            _buttonText.text = text;
            // buttonEnabled only controls desaturation; OnClick still calls the callback whenever
            // one is set.
            Desaturation.SetEnabled(_button, !buttonEnabled);
        }
        public void OnClick()
        {
            if (_onClick != null)
                _onClick();
        }
    }
}
