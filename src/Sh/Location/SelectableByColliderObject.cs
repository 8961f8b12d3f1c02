using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// A tappable object hit through its colliders: a ray from the tap must reach it or one of its
    /// children first.
    /// </summary>
    public abstract class SelectableByColliderObject : MonoBehaviour, ISelectable
    {
        GameObject ISelectable.gameObject
        {
            get { return gameObject; }
        }

        public abstract void Select();

        public bool ContainsPoint(Vector2 screenPosition)
        {
            Camera camera = Game.Instance != null ? Game.Instance.MainCamera : Camera.main;
            Ray ray = camera.ScreenPointToRay(screenPosition);
            RaycastHit hit;
            return Physics.Raycast(ray, out hit) && (hit.transform == transform || hit.transform.IsChildOf(transform));
        }
    }
}
