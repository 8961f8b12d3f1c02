/*
 * Shows a text label and hides or shows it through the Animator bool "Hidden", passing UI clicks
 * on through the Clicked event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney.NotificationPanel
{
    public class TourneyNotificationPanel : MonoBehaviour
    {
        [SerializeField]
        private Text _text;

        [SerializeField]
        private Animator _animator;

        public event Action Clicked;

        private const string AnimatorHiddenParameter = "Hidden";

        public void Show()
        {
            _animator.SetBool(AnimatorHiddenParameter, false);
        }

        public void SetText(string value)
        {
            _text.text = value;
        }

        public void Hide()
        {
            _animator.SetBool(AnimatorHiddenParameter, true);
        }

        /// <summary>
        /// True only once Hidden is set and layer 0 is not in a transition, so the hide animation
        /// has finished.
        /// </summary>
        public bool IsFullyHidden()
        {
            return _animator.GetBool(AnimatorHiddenParameter) && !_animator.IsInTransition(0);
        }

        /// <summary>
        /// A delayed destroy first plays the hide animation and removes the object after 1 second;
        /// an immediate destroy uses no delay.
        /// </summary>
        public void Destroy(bool immediately)
        {
            if (!immediately)
                Hide();
            
            Destroy(gameObject, immediately ? 0 : 1);
        }
        
        public void OnClick()
        {
            Clicked?.Invoke();
        }
    }
}
