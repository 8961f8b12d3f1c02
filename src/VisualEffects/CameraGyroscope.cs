/*
 * Tilts the camera slightly away from its starting angles as the gyroscope reports device
 * rotation. On devices without a gyroscope the component disables itself, so Update never runs.
 */
using Sh;
using UnityEngine;

namespace VisualEffects
{
    public class CameraGyroscope : MonoBehaviour
    {
        const float Speed = 0.01f;

        Transform _cameraTransform;
        Vector3 _cameraStartAngles;
        float _vSpeed;
        Vector2 _deltaAngle;

        void Start()
        {
            if (!DeviceUtils.SupportsGyroscope)
            {
                enabled = false;
                return;
            }
            Input.gyro.enabled = true;
            _cameraTransform = transform;
            _cameraStartAngles = _cameraTransform.eulerAngles;
        }

        void Update()
        {
            // Adds 0.01 times each rotation rate to the running offset. Each axis is then clamped
            // to ±4 degrees, and the offset shrinks by 0.005 every frame, so the camera eases back
            // to its start when the device is held still.
            _deltaAngle += new Vector2(Input.gyro.rotationRateUnbiased.x, Input.gyro.rotationRateUnbiased.y) * Speed;
            _deltaAngle = new Vector2(Mathf.Clamp(_deltaAngle.x, -4.0f, 4.0f), Mathf.Clamp(_deltaAngle.y, -4.0f, 4.0f));
            _deltaAngle = _deltaAngle.magnitude < 0.005f ? Vector2.zero : _deltaAngle - 0.005f * _deltaAngle.normalized;
            _cameraTransform.rotation = Quaternion.Euler(_cameraStartAngles.x + _deltaAngle.x, _cameraStartAngles.y + _deltaAngle.y, _cameraStartAngles.z);
        }
    }
}
