/*
 * Keeps a UnitBubble anchored above this object; the bubble is created on first use and destroyed
 * with the object. Showing sets a hide time, Update re-checks visibility once that time is
 * reached, and SetVisibility can hold the bubble hidden whatever the timer says.
 */
using UnityEngine;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// A bubble shown over its object (a unit, an event's boss) for a while, with an icon or a
    /// text.
    /// </summary>
    public class UnitPhrase : MonoBehaviour
    {
        /// <summary>
        /// Vertical offset from this transform at which the bubble is anchored.
        /// </summary>
        private const float BubbleHeight = 2.6f;

        private AnchoredUiObjectWithComponent<UnitBubble> _bubble;
        /// <summary>
        /// Stays float.MaxValue until a Show, so a created bubble is not hidden by the timer until
        /// then.
        /// </summary>
        private float _hideTime = float.MaxValue;
        private bool _visible = true;

        public UnitBubble Bubble
        {
            get { return GetBubble().GetComponent(); }
        }

        public void SetBubbleImage(string spriteName)
        {
            Bubble.SetBackground(Main.Instance.ResourcesManager.Icons.Get(spriteName));
        }

        public void ShowIcon(Sprite icon, float duration)
        {
            Bubble.SetIcon(icon);
            Show(duration);
        }

        public void ShowText(string text, float duration)
        {
            Bubble.SetText(text);
            Show(duration);
        }

        public void SetVisibility(bool visible)
        {
            _visible = visible;
            UpdateVisibility();
        }

        private void Show(float duration)
        {
            // float.MaxValue keeps the bubble up until SetVisibility hides it; otherwise, for
            // example, a duration of 3 at Time.time 10 hides it at 13.
            _hideTime = duration >= float.MaxValue ? float.MaxValue : Time.time + duration;
            UpdateVisibility();
        }

        private void Update()
        {
            // Once the hide time has passed, this runs on every later frame and keeps setting the
            // bubble inactive.
            if (_bubble != null && Time.time >= _hideTime)
                UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            // Shown only while callers allow it and the timer has not run out; calling this also
            // creates the bubble if it does not exist yet.
            GetBubble().GetComponent().gameObject.SetActive(_visible && Time.time < _hideTime);
        }

        private AnchoredUiObjectWithComponent<UnitBubble> GetBubble()
        {
            if (_bubble == null)
            {
                _bubble = Main.Instance.GuiFactory.CreateAnchoredUiObject<UnitBubble>();
                _bubble.GetAnchoredUiObject().Init(transform, new Vector3(0f, BubbleHeight, 0f));
            }
            return _bubble;
        }

        private void OnDestroy()
        {
            if (_bubble != null)
                _bubble.Destroy();
        }
    }
}
