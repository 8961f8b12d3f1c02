using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The main screen's population counter: units on the location against the most it can hold.
    /// Collected units fly to its particle point.
    /// </summary>
    public class UnitsOnLocationInfo : MonoBehaviour
    {
        [SerializeField] private Text _value;
        [SerializeField] private RectTransform _particlePosition;

        public void Refresh()
        {
            UnitsCounter counter = Game.Instance.Location.UnitsCounter;
            _value.text = StringUtils.FormatInt(counter.CurrentUnitsCount) + "/" + StringUtils.FormatInt(counter.MaxUnitsCount);
        }

        public RectTransform GetParticlePosition()
        {
            return _particlePosition;
        }
    }
}
