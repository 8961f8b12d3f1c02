/*
 * Typewriter-style speech bubble. SetDialog loads the localized name and text and resets the
 * reveal, Update reveals characters at a fixed rate, and CompleteDisplay jumps to the full text
 * and lets the base class show the action button. Unrevealed characters stay in the string but sit
 * inside a transparent color tag, so the label keeps its final layout while typing.
 */
using System.Collections;
using Sh;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial {
    public class TutorialBubble : TutorialView {
        [SerializeField]
        private Text _text;
        
        [SerializeField]
        private Text _npcName;

        [SerializeField] 
        private Animator _skipArrowAnimator;
        
        /// <summary>
        /// Reveal speed in characters per second.
        /// </summary>
        private const float SymbolsInSec = 60f;

        private string _curText;
        private string _targetText;
        private float _setTextTime;
        private int _curSymbolsCount;

        public void SetDialog(string nameLidId, string textLidId, bool skip) {
            _curSymbolsCount = 0;
            
            _targetText = Localization.Get(textLidId);
            _npcName.text = Localization.Get(nameLidId);
            
            _npcName.gameObject.SetActive(false);
            // Stops any earlier name coroutine on this bubble before a new one begins.
            StopAllCoroutines();
            StartCoroutine(UpdateName());

            _text.supportRichText = true;
            _skipArrowAnimator.gameObject.SetActive(skip);
            
            HideButton();
            SetCurText();
        }

        private IEnumerator UpdateName() {
            // Wait for layout group rebuild completed
            yield return new WaitForEndOfFrame();
            _npcName.gameObject.SetActive(true);
            
            yield return new WaitForEndOfFrame();
            _npcName.text += " ";
            
            // Update content size fitter
            yield return new WaitForEndOfFrame();
            Canvas.ForceUpdateCanvases();
        }

        public void SetTextAlign(Sh.Settings.TutorialShowNPC.Types.Anchor npcAnchor) {
            // Left-anchored NPCs get left-aligned text; every other anchor aligns right.
            _text.alignment = npcAnchor == Sh.Settings.TutorialShowNPC.Types.Anchor.LEFT ? TextAnchor.MiddleLeft : TextAnchor.MiddleRight;
        }
        
        public void Update() {
            if (DisplayIsComplete()) {
                return;
            }
            
            if (_curText.Equals(_targetText)) {
                return;
            }
            
            // Time since the last SetCurText. At 60 per second, 0.05 s gives 3 symbols. A gap of
            // 0.04 s gives 2, and the leftover 0.4 symbol is lost when SetCurText resets
            // _setTextTime.
            var dt = Time.time - _setTextTime;
            var addSymbolsCount = Mathf.FloorToInt(SymbolsInSec * dt);
            if (addSymbolsCount <= 0) {
                return;
            }
            
            _curSymbolsCount += addSymbolsCount;
            // An overshoot past the end is clamped to the full length by CompleteDisplay.
            if (_curSymbolsCount >= _targetText.Length) {
                CompleteDisplay();
            } else {
                SetCurText();
            } 
        }

        public override bool DisplayIsComplete() {
            // Missing or empty text counts as complete, so Update and CompleteDisplay do nothing
            // for it.
            return string.IsNullOrEmpty(_targetText) || _curSymbolsCount == _targetText.Length;
        }
        
        public override void CompleteDisplay() {
            if (string.IsNullOrEmpty(_targetText) || _curSymbolsCount == _targetText.Length) {
                return;
            }
            
            _curSymbolsCount = _targetText.Length;
            base.CompleteDisplay();
            SetCurText();
        }

        private void SetCurText() {
            // Everything from the reveal index onward is wrapped in a fully transparent color tag.
            // For "Hello" with 2 symbols the result is "He<color=#00000000>llo</color>"; at full
            // length the tag pair is empty.
            _curText = _targetText.Insert(_curSymbolsCount, "<color=#00000000>");
            _curText = _curText.Insert(_curText.Length, "</color>");
            _text.text = _curText;
            _setTextTime = Time.time;
        }
    }
}
