/*
 * Quest dialog tab whose look flips with its active state: the active tab shows its frame and text
 * label and hides the icon, an inactive tab shows only the icon, and the counter badge moves
 * between two positions set in the inspector.
 */
namespace Sh.UnityUI
{
	using UnityEngine;
	using UnityEngine.UI;

	public class QuestPageControlTab : PageControlTab
	{
        [SerializeField]
		protected Image _frame;
        [SerializeField]
        protected RectTransform _counterRectTransform;
        [SerializeField]
        protected Vector2 _activeCounterPosition;
        [SerializeField]
        protected Vector2 _inactiveCounterPosition;

        public void SetText(string text)
		{
			this.text.text = text;
		}
        
        public override void SwitchActive(bool active)
        {
            base.SwitchActive(active);
            this._frame.enabled = active;
            this.icon.gameObject.SetActive(!active);
            this.text.gameObject.SetActive(active);
            this._counterRectTransform.anchoredPosition = active ? this._activeCounterPosition : this._inactiveCounterPosition;
        }
    }
}
