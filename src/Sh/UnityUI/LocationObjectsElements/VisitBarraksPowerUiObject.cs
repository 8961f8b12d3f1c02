using System.Linq;
using Sh.Rooms;
using Sh.Units.Power;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// Over the barracks of a visited location: the power of the units in it.
    /// </summary>
    public class VisitBarraksPowerUiObject : MonoBehaviour, IVisibleAnchorUIContent
    {
        [SerializeField] private Text _powerValue;

        public void Init(RoomBase room)
        {
            int power = room.GetWorkers() == null ? 0 : room.GetWorkers().Sum(unit => PowerHelper.FromUnit(unit, false));
            _powerValue.text = StringUtils.FormatInt(power);
        }

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }
}
