/*
 * Tilts a pedestal around its local Y axis from gyroscope input while active, and eases it back
 * toward zero each frame.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Trophy
{
    public class TrophyPedestalGyroscopeRotater : MonoBehaviour
    {
        [SerializeField] private float _maxAngle;

        private float _currentRoll;
        private bool _isActive;

        private void Start()
        {
            // Without a gyroscope the component disables itself, so Update never runs.
            if (!SystemInfo.supportsGyroscope)
            {
                enabled = false;
                return;
            }
            Input.gyro.enabled = true;
        }

        private void Update()
        {
            if (!_isActive)
                return;

            // Half the unbiased Y rotation rate is added each frame, with its sign inverted.
            _currentRoll += -Input.gyro.rotationRateUnbiased.y*0.5f;

            _currentRoll = Mathf.Clamp(_currentRoll, -_maxAngle, _maxAngle);
            // Each frame pulls the roll 0.1 toward zero and snaps values under 0.1 to zero. For
            // example, 3 becomes 2.9 and 0.05 becomes 0.
            _currentRoll = (Mathf.Abs(_currentRoll) < 0.1f) ? 0 : _currentRoll - 0.1f*Mathf.Sign(_currentRoll);

            transform.localEulerAngles = new Vector3(0, _currentRoll, 0);
        }

        public void SetActive(bool isActive)
        {
            _isActive = isActive;
            // Resets the shown rotation only; the stored roll value is kept.
            transform.localEulerAngles = Vector3.zero;
        }
    }
}
