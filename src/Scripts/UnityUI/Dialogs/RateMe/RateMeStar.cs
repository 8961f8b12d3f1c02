/*
 * A selectable star in a rating row. Init stores a callback that OnClicked calls with the star's
 * serialized id, and Select shows or hides the star's enabled icon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs.RateMe
{
    public class RateMeStar : MonoBehaviour
    {
        [SerializeField]
        private Image _enabledIcon;

        [SerializeField]
        private int _id;

        private Action<int> _onClickedAction;

        public void Init(Action<int> OnClicked)
        {
            _onClickedAction = OnClicked;
        }

        public void Select(bool selected)
        {
            _enabledIcon.gameObject.SetActive(selected);
        }

        public int GetId()
        {
            return _id;
        }

        public void OnClicked()
        {
            // A click before Init, or after Init with null, does nothing because no callback is
            // stored.
            if (_onClickedAction != null)
                _onClickedAction(_id);
        }
    }
}
