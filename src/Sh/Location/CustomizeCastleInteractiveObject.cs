/*
 * Base for castle objects the player can tap. Each instance adds itself to the location's
 * selectable list in Awake and removes itself in OnDestroy, and subclasses define what Select
 * does. ContainsPoint tests a screen position in two stages: first against the screen rectangle
 * around the combined collider bounds, then with a physics raycast that must hit this object or
 * one of its children.
 */
using UnityEngine;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Location
{
    public abstract class CustomizeCastleInteractiveObject : MonoBehaviour, ISelectable
	{
		private System.Action _callback;

		GameObject ISelectable.gameObject
        {
            get { return gameObject; }
        }

		public abstract void Select();

		protected virtual void Awake()
		{
			Game.Instance.Location.Selectables.Add(this);
		}

		protected virtual void OnDestroy()
		{
			// Removal is skipped when no game instance exists any more.
			if (Game.Instance != null) Game.Instance.Location.Selectables.Remove(this);
		}

        public bool ContainsPoint(Vector2 screenPosition)
        {
            Collider[] colliders = transform.GetComponentsInChildren<Collider>();
            if (colliders.Length == 0)
            {
                Logger.Warning("[CustomizeCastleInteractiveObject] Object without collider " + gameObject.name);
                return false;
            }
            Bounds totalBounds = colliders[0].bounds;
            for (var i = 1; i < colliders.Length; i++)
            {
                totalBounds.Encapsulate(colliders[i].bounds);
            }

            Camera mainCamera = Game.Instance != null ? Game.Instance.MainCamera : Camera.main;
            float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
            // The three low bits of c choose min or max on x, y and z, so c from 0 to 7 visits all
            // eight box corners; c = 5 gives (max.x, min.y, max.z).
            for (var c = 0; c < 8; c++)
            {
                var v = mainCamera.WorldToScreenPoint(new Vector3(
                    (c & 1) == 0 ? totalBounds.min.x : totalBounds.max.x,
                    (c & 2) == 0 ? totalBounds.min.y : totalBounds.max.y,
                    (c & 4) == 0 ? totalBounds.min.z : totalBounds.max.z));
                xMin = Mathf.Min(xMin, v.x);
                yMin = Mathf.Min(yMin, v.y);
                xMax = Mathf.Max(xMax, v.x);
                yMax = Mathf.Max(yMax, v.y);
            }
            // Screen rectangle enclosing all corners of the box, used as a cheap check before the
            // raycast.
            var boundsRect = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
            if (!boundsRect.Contains(screenPosition))
            {
                return false;
            }

            var ray = Camera.main.ScreenPointToRay(screenPosition);
            var contains = Physics.Raycast(ray, out var hit);
            // If another collider in front is hit first, the result is false even though the point
            // is inside the rectangle.
            return contains && (hit.transform == transform || hit.transform.IsChildOf(transform));
        }
    }
}
