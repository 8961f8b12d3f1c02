/*
 * Tutorial view that plays an animated comic prefab. The prefab is loaded from Resources by id and
 * parented under the holder. The display counts as complete once the first animator layer has
 * played past its end, and skipping jumps the animation to its last frame.
 */
using UnityEngine;

namespace Tutorial {
    public class TutorialComics : TutorialView {
        public RectTransform holder;
        
        private Animator _animator;
        private bool _completed;

        public void Init(string prefabId) {
            _completed = false;
            
            // Any previous comic instance is destroyed, so only one sits under the holder.
            if (_animator) {
                Destroy(_animator.gameObject);
                _animator = null;
            }
            
            var path = "Gui/TutorialComics/" + prefabId;
            var instance = Instantiate(Resources.Load<GameObject>(path));
            _animator = instance.GetComponent<Animator>();
            instance.transform.SetParent(holder, false);
            HideButton();
        }

        public void Update() {
            // _completed stops natural completion from calling CompleteDisplay again every frame.
            if (!_completed && DisplayIsComplete()) {
                CompleteDisplay();
            }
        }

        public override bool DisplayIsComplete() {
            return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f;
        }
        
        public override void CompleteDisplay() {
            _completed = true;
            
            if (!DisplayIsComplete()) {
                // A skip mid-animation replays the current state at normalized time 1.
                _animator.Play(_animator.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 1f);                
            }

            base.CompleteDisplay();
        }
    }
}
