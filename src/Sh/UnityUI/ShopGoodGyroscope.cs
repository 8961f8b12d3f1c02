/*
 * Tilts a UI node using the device gyroscope, and disables itself on devices that have no
 * gyroscope.
 */
using UnityEngine;

namespace Sh.UnityUI {

    public class ShopGoodGyroscope : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _nodeTransform;
        private float _currentRoll;

        private void Start()
        {
            if (!SystemInfo.supportsGyroscope)
            {
                enabled = false;
                return;
            }
            Input.gyro.enabled = true;
        }

        private void Update()
        {
            // Each frame, the roll gains half the negated z rotation rate, is clamped to ±11, then
            // eases 0.1 toward zero, snapping to zero below 0.1. For example, 5 becomes 4.9 on a
            // still device.
            _currentRoll += -Input.gyro.rotationRateUnbiased.z * 0.5f;
            _currentRoll = Mathf.Clamp(_currentRoll, -11, 11);
            _currentRoll = Mathf.Abs(_currentRoll) < 0.1f ? 0 : _currentRoll - 0.1f * Mathf.Sign(_currentRoll);
            _nodeTransform.rotation = Quaternion.Euler(0, 0, _currentRoll);
        }
    }
}
