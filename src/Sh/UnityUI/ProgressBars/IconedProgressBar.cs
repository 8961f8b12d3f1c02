/*
 * A value bar with an extra icon and label; the hide methods disable those components rather than
 * their game objects, so layout space is kept.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.ProgressBars {
    public class IconedProgressBar : ValueProgressBar {
        [SerializeField] private Image icon;
        [SerializeField] private Text label;

        public void SetLabel(string label) {
            this.label.text = label;
        }

        public void SetIcon(Sprite sprite) {
            icon.sprite = sprite;
        }

        public void HideIcon() {
            icon.enabled = false;
        }

        public void HideLabel() {
            label.enabled = false;
        }
    }
}
