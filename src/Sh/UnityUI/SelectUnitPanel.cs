using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The previous/next arrows of a unit's info dialog: they flip through the dialog's units,
    /// round from the last to the first and back.
    /// </summary>
    public class SelectUnitPanel : MonoBehaviour
    {
        [SerializeField] private RectTransform _content;

        private UnitInfoDialog _dialog;
        private int _count;
        private int _index;

        public void Init(UnitInfoDialog dialog, int count, int index)
        {
            _dialog = dialog;
            _count = count;
            _index = index;
        }

        /// <summary>
        /// Puts the arrows back in the middle, under the centred unit view.
        /// </summary>
        public void Center()
        {
            _content.anchoredPosition = new Vector2(0, _content.anchoredPosition.y);
        }

        public void OnNextClick()
        {
            _dialog.SwitchUnits((_index + 1) % _count);
        }

        public void OnPreviousClick()
        {
            _dialog.SwitchUnits((_index + _count - 1) % _count);
        }
    }
}
