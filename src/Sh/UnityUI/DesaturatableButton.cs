/*
 * Wraps one Unity Button whose single listener, added in Awake, routes each press by the greyed
 * flag. Init sets or replaces the two callbacks at any time without touching the listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A button that can be shown greyed: pressed while greyed it calls the greyed action (if
    /// any) instead of its own.
    /// </summary>
    public class DesaturatableButton : MonoBehaviour
    {
        public delegate void OnButtonClickedDelegate();

        [SerializeField] private Button _button;

        private Action _onClick;
        private OnButtonClickedDelegate _onDesaturatedClick;
        /// <summary>
        /// Set only together with the visual greying, so how the button looks and what a press does
        /// stay in step.
        /// </summary>
        private bool _desaturated;

        private void Awake()
        {
            _button.onClick.AddListener(OnClicked);
        }

        public void Init(Action onClick, OnButtonClickedDelegate onDesaturatedClick)
        {
            _onClick = onClick;
            _onDesaturatedClick = onDesaturatedClick;
        }

        public void SetDesaturatedState(bool desaturated)
        {
            _desaturated = desaturated;
            gameObject.SetDesaturated(desaturated);
        }

        private void OnClicked()
        {
            // A greyed press never reaches _onClick, even when no greyed action is set.
            if (_desaturated)
            {
                if (_onDesaturatedClick != null)
                {
                    _onDesaturatedClick();
                }
                return;
            }

            if (_onClick != null)
            {
                _onClick();
            }
        }
    }
}
