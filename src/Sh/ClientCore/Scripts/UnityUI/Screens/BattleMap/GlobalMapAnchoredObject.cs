using UnityEngine;

namespace Sh.ClientCore.Scripts.UnityUI.Screens.BattleMap
{
    /// <summary>
    /// Keeps a UI object over a point of the global map: each frame the point is projected
    /// through the map camera and placed at the same share of the container's size.
    /// </summary>
    public class GlobalMapAnchoredObject : MonoBehaviour
    {
        private RectTransform _container;
        private Camera _camera;
        private Vector3 _worldPosition;

        /// <summary>
        /// The offset is in world units, added to the point.
        /// </summary>
        public void Init(RectTransform container, Camera camera, Vector3 worldPosition, Vector3 offset = default(Vector3))
        {
            _container = container;
            _camera = camera;
            _worldPosition = worldPosition + offset;
            if (transform.parent != container)
            {
                transform.SetParent(container, false);
            }
            UpdatePosition();
        }

        protected void LateUpdate()
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            if (_container == null || _camera == null)
            {
                return;
            }

            Vector3 viewport = _camera.WorldToViewportPoint(_worldPosition);
            var rectTransform = GetComponent<RectTransform>();
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.zero;
            rectTransform.anchoredPosition = new Vector2(viewport.x * _container.rect.width, viewport.y * _container.rect.height);
        }
    }
}
