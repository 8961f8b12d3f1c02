using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The main stat of an item on its card: name, value, and an arrow when it is shown compared
    /// with another item; a click goes to the controller.
    /// </summary>
    public class EquipmentMainStatView : MonoBehaviour
    {
        [SerializeField] private GameObject _root;
        [SerializeField] private Text _name;
        [SerializeField] private Text _value;
        [SerializeField] private GameObject _upArrow;
        [SerializeField] private GameObject _downArrow;

        private IEquipmentMainStatController _controller;

        public void Init(IEquipmentMainStatController controller)
        {
            _controller = controller;
            _root.SetActive(controller != null);
            if (controller == null)
            {
                return;
            }

            _name.text = controller.GetLocalizedName();
            _value.text = controller.GetFormattedValue();
            bool difference = controller.IsDifferenceVisible();
            _upArrow.SetActive(difference && controller.GetDifferenceType() == DifferenceType.Up);
            _downArrow.SetActive(difference && controller.GetDifferenceType() == DifferenceType.Down);
            controller.CustomizeView(this);
        }

        public void OnClick()
        {
            if (_controller != null)
            {
                _controller.ClickHandler(this);
            }
        }
    }
}
