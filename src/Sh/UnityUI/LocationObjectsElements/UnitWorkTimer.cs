using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// Time left of a unit's work over its head, as minutes and seconds; a new one may grow in.
    /// </summary>
    public abstract class UnitWorkTimer : MonoBehaviour
    {
        private const float AppearTime = 0.3f;

        [SerializeField] private Text _timeLabel;

        private float _appearLeft;

        public int SecondsLeft { get; private set; }

        public void Show(bool animated)
        {
            _appearLeft = animated ? AppearTime : 0f;
            transform.localScale = animated ? Vector3.zero : Vector3.one;
        }

        public void SetTime(int secondsLeft)
        {
            SecondsLeft = Mathf.Max(0, secondsLeft);
            _timeLabel.text = string.Format("{0:00}:{1:00}", SecondsLeft / 60, SecondsLeft % 60);
        }

        protected void Update()
        {
            if (_appearLeft <= 0f)
                return;
            _appearLeft -= Time.deltaTime;
            transform.localScale = Vector3.one * Mathf.Clamp01(1f - _appearLeft / AppearTime);
        }
    }
}
