/*
 * Jitters this object's local position around a base point, either for a set time or until
 * stopped. BeginShake records the base position and the duration. Each Update then places the
 * object at a random offset inside a sphere whose radius is 0.7 times the remaining duration, so
 * the shake fades as time runs out. When the duration reaches about zero, EndShake puts the object
 * back on its base point. In endless mode the duration never drops, so the shake goes on until
 * EndShake is called.
 */
using UnityEngine;

namespace Sh.VisualEffects
{
    public class CameraShake : MonoBehaviour
    {
        const float ShakeAmount = 0.7f; // Change this if you want to control the intensity of the particular effect.
        
        Transform _camTransform;
        bool _endless;
        float _shakeDuration = 0.3f;
        bool _shakeDone = true;
        Vector3 _lastOffset;
        Vector3 _lastPos;

        protected void Awake() => _camTransform = transform;

        protected void OnDestroy() => _camTransform = null;

        public void BeginShake(bool endless, float duration)
        {
            _endless = endless;
            _shakeDone = false;
            _lastPos = transform.localPosition;
            _shakeDuration = duration;
        }

        public void EndShake()
        {
            if (_shakeDone)
            {
                return;
            }
            _endless = false;
            _shakeDone = true;
            _shakeDuration = 0;
            _lastOffset = Vector3.zero;
            if (_camTransform != null)
            {
                _camTransform.localPosition = _lastPos;
            }
        }

        protected void Update()
        {
            if (_shakeDone)
            {
                return;
            }
            // A duration of zero or less ends the shake on the next frame and restores the base
            // position.
            if (_shakeDuration > Mathf.Epsilon)
            {
                // If something else moved the object since the last frame, the base point is moved
                // by the same amount so the shake follows that motion instead of pulling the
                // object back.
                if (transform.localPosition - _lastOffset != _lastPos)
                {
                    _lastPos = transform.localPosition - _lastOffset;
                }
                // The radius scales with the remaining time: a duration of 0.3 gives offsets of at
                // most 0.21, falling toward 0.
                _lastOffset = Random.insideUnitSphere * ShakeAmount * _shakeDuration;
                _camTransform.localPosition = _lastPos + _lastOffset;
                if (!_endless)
                {
                    _shakeDuration -= Time.deltaTime;
                }
            }
            else
            {
                EndShake();
            }
        }
    }
}
