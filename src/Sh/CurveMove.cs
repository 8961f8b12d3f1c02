using System;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// Flies its object along an arc (a quadratic curve bent sideways) from a start point to an
    /// end point, or to a target object that may move, in the given time, then reports the
    /// arrival once.
    /// </summary>
    public class CurveMove : MonoBehaviour
    {
        /// <summary>
        /// Sideways bend of the arc as a share of the flight distance.
        /// </summary>
        [SerializeField] private float _curvature = 0.3f;

        public event Action<CurveMove> OnMoveComplete;

        private Vector3 _start;
        private Vector3 _end;
        private GameObject _endTarget;
        private float _duration;
        private float _time;
        private bool _moving;

        public void Init(Vector3 startPoint, Vector3 endPoint, float duration)
        {
            _start = startPoint;
            _end = endPoint;
            _endTarget = null;
            _duration = duration;
            _time = 0.0f;
            _moving = true;
            transform.position = startPoint;
        }

        public void Init(Vector3 startPoint, GameObject endTarget, float duration)
        {
            Init(startPoint, endTarget.transform.position, duration);
            _endTarget = endTarget;
        }

        public void Remove()
        {
            _moving = false;
            Destroy(gameObject);
        }

        protected void Update()
        {
            if (!_moving)
            {
                return;
            }

            if (_endTarget != null)
            {
                _end = _endTarget.transform.position;
            }

            _time += Time.deltaTime;
            float t = _duration > 0.0f ? Mathf.Clamp01(_time / _duration) : 1.0f;
            Vector3 delta = _end - _start;
            Vector3 control = (_start + _end) * 0.5f + new Vector3(-delta.y, delta.x, 0.0f) * _curvature;
            transform.position = (1 - t) * (1 - t) * _start + 2 * (1 - t) * t * control + t * t * _end;

            if (t >= 1.0f)
            {
                _moving = false;
                if (OnMoveComplete != null)
                {
                    OnMoveComplete(this);
                }
            }
        }
    }
}
