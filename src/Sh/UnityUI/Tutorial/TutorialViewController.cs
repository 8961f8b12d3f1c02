using System;
using System.Linq;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.UnityUI.Tutorial
{
    /// <summary>
    /// The tutorial layer over the GUI that the running tutorial's actions draw on: the shadow,
    /// the NPC and the arrow pointing at a UI element or a location object found by name.
    /// OnClosed tells listeners when the layer goes away.
    /// </summary>
    public class TutorialViewController : GuiBase, IPointerClickHandler
    {
        [SerializeField] private GameObject _shadow;
        [SerializeField] private GameObject _npc;
        [SerializeField] private RectTransform _arrow;

        public event Action OnClosed;

        public void SetShadow(bool value)
        {
            _shadow.SetActive(value);
        }

        public void HideNpc()
        {
            _npc.SetActive(false);
        }

        public void HideNpcFromTutorialAction()
        {
            HideNpc();
        }

        public void HideArrow()
        {
            _arrow.gameObject.SetActive(false);
        }

        public void HideAll()
        {
            HideNpc();
            HideArrow();
            SetShadow(false);
        }

        /// <summary>
        /// Points the arrow (moved by offset, scaled) at the first GUI object with that name; no such
        /// object hides it.
        /// </summary>
        public void ShowArrowOnUiElement(string name, ArrowOrientation orientation, Vector2 offset, float scale)
        {
            Transform target = UIUtils.GuiHolder.GetComponentsInChildren<Transform>(true).FirstOrDefault(element => element.name == name);
            if (target == null)
            {
                HideArrow();
                return;
            }
            ShowArrowAt(target.position + (Vector3)offset, orientation);
            _arrow.localScale = Vector3.one * scale;
        }

        /// <summary>
        /// Points the arrow at the screen point of the location object with that name.
        /// </summary>
        public void ShowArrowOnLocationElement(string name, ArrowOrientation orientation)
        {
            GameObject target = GameObject.Find(name);
            Camera camera = Camera.main;
            if (target == null || camera == null)
            {
                HideArrow();
                return;
            }
            ShowArrowAt(camera.WorldToScreenPoint(target.transform.position), orientation);
            _arrow.localScale = Vector3.one;
        }

        private void ShowArrowAt(Vector3 position, ArrowOrientation orientation)
        {
            _arrow.gameObject.SetActive(true);
            _arrow.SetAsLastSibling();
            _arrow.position = position;
            _arrow.localRotation = Quaternion.Euler(0.0f, 0.0f, GetAngle(orientation));
        }

        /// <summary>
        /// The arrow art points down; other orientations turn it.
        /// </summary>
        private static float GetAngle(ArrowOrientation orientation)
        {
            switch (orientation)
            {
                case ArrowOrientation.UP:
                    return 180.0f;
                case ArrowOrientation.LEFT:
                    return -90.0f;
                case ArrowOrientation.RIGHT:
                    return 90.0f;
                default:
                    return 0.0f;
            }
        }

        /// <summary>
        /// The layer lies over the GUI, so a tap lands here: the running actions are told of the
        /// element under it, and the tap goes on to that element only if the tutorial lets it.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            GameObject ui = eventData.pointerCurrentRaycast.gameObject;
            // Whether it goes on is decided before the actions move their arrow (and what they allow).
            bool allowed = ui != null && TutorialViewInputFilter.IsUiAllowed(ui);
            foreach (BaseTutorialAction action in ScheduledTutorialEntity.GetCurrentActions().ToArray())
            {
                action.OnInput(ui);
            }
            if (allowed)
            {
                foreach (IPointerClickHandler handler in ui.GetComponents<IPointerClickHandler>())
                {
                    handler.OnPointerClick(eventData);
                }
            }
        }

        protected void OnDestroy()
        {
            if (OnClosed != null)
            {
                OnClosed();
            }
        }
    }
}
