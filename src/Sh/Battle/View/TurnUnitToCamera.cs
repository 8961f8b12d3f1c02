/*
 * Once, at Start, tilts the object to the main camera's pitch with yaw and roll set to zero; later
 * camera moves are not followed.
 */
using UnityEngine;

namespace Sh.Battle.View
{
    public class TurnUnitToCamera : MonoBehaviour
    {
        private Camera mainCamera;
        private Transform cachedTransform;

        protected void Start()
        {
            mainCamera = Camera.main;
            cachedTransform = transform;
            UpdateRotation();
        }

        private void UpdateRotation()
        {
            cachedTransform.rotation = Quaternion.Euler(mainCamera.transform.rotation.eulerAngles.x, 0, 0);
        }
    }
}
