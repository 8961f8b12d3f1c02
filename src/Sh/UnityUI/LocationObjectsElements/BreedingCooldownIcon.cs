/*
 * Shows a breeding cooldown image for one unit and refreshes it when Init is called and on every
 * UpdateGameTime call.
 */
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
    public class BreedingCooldownIcon : TimeDependedBehaviour
    {
        [SerializeField]
        private Image _image;

        private Unit _unit;

        public void Init(Unit unit)
        {
            _unit = unit;
            UpdateVisibility();
        }

        public override void UpdateGameTime()
        {
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            // The image is visible only when a unit is set and that unit is neither pregnant nor
            // able to breed; with no unit it is hidden.
            _image.gameObject.SetActive(_unit != null && !_unit.IsPregnant() && !_unit.IsBreedingAvailable());
        }
    }
}
