/*
 * Base for tutorial views that own an optional action button. ShowButton reveals it with localized
 * text, and HideButton hides it. CompleteDisplay is called by subclasses once their content is
 * fully shown; it plays or resets the button animation only when a button was requested.
 */
using System;
using Sh;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial {
    public abstract class TutorialView : MonoBehaviour {
        [Serializable]
        public struct ButtonInfo {
            public Button Button;
            public Text Text;
        }
        
        [SerializeField]
        private ButtonInfo _actionButton;
        
        [SerializeField]
        private Animator _actionButtonAnimator;
        
        /// <summary>
        /// Set only by a ShowButton call that finds both a button and an animator.
        /// </summary>
        private bool _showButton;
        private bool _animateButton;

        public void HideButton() {
            _showButton = false;
            if (_actionButtonAnimator != null) {
                _actionButtonAnimator.gameObject.SetActive(false);
            }
        }

        public void ShowButton(string textId, bool animate) {
            // Without both a button and an animator, the call is ignored. _showButton then stays
            // false and CompleteDisplay later does nothing.
            if (_actionButton.Button == null || _actionButtonAnimator == null) {
                return;
            }

            _actionButtonAnimator.gameObject.SetActive(true);
            _showButton = true;
            _animateButton = animate;
            _actionButton.Text.text = Localization.Get(textId);
            _actionButton.Button.enabled = true;
        }

        public abstract bool DisplayIsComplete();

        public virtual void CompleteDisplay() {
            if (!_showButton) {
                return;
            }
            
            _actionButton.Button.gameObject.SetActive(true);
            if (_actionButtonAnimator != null) {
                if (_animateButton) {
                    _actionButtonAnimator.Play("TutorialActionButton");
                } else {
                    // Without animation, rebinding and stopping playback leave the button in its
                    // animator's default state.
                    _actionButtonAnimator.Rebind();
                    _actionButtonAnimator.StopPlayback();
                }
            }
        }
    }
}
