/*
 * Wraps a TourneyToggle and raises Changed each time the toggle settles on a side after a click or
 * drag. SetOnLeftSideImmediately only moves it, so it does not raise Changed.
 */
using System;
using Sh.UnityUI.Tutorial;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
    public class TourneySlider : MonoBehaviour 
    {
        [SerializeField] private TourneyToggle _toggle;

        public event Action Changed;

        public void SetOnLeftSideImmediately(bool value)
        {
            _toggle.SetOnLeftSideImmediately(value);
        }
        
        public bool IsOnLeftSide()
        {
            return _toggle.IsOnLeft;
        }

        public void OnClicked()
        {
            // Flips the side with a tween; Changed is raised when the tween ends.
            _toggle.SetOnLeftSide(!_toggle.IsOnLeft);
        }

        /// <summary>
        /// Listens only while enabled, so a disabled slider never raises Changed.
        /// </summary>
        private void OnEnable()
        {
            _toggle.OnAnimationEnd += OnToggleAnimationEnd;
        }

        private void OnDisable()
        {
            _toggle.OnAnimationEnd -= OnToggleAnimationEnd;
        }

        private void OnToggleAnimationEnd()
        {
            if (Changed != null)
                Changed();
        }
    }
}
