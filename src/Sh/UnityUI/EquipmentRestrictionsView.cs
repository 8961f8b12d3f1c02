using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The unit stat an item needs: the stat's icon and the needed value, coloured by whether the
    /// unit meets it when there is a unit to check, and the note that the item is useless to it.
    /// </summary>
    public class EquipmentRestrictionsView : MonoBehaviour
    {
        [SerializeField] private GameObject _root;
        [SerializeField] private Image _statIcon;
        [SerializeField] private Text _value;
        [SerializeField] private Color _passedColor = Color.white;
        [SerializeField] private Color _failedColor = Color.red;
        [SerializeField] private Text _uselessDescription;

        public void Init(IEquipmentRestrictionsController controller)
        {
            controller.Rebuild();
            bool visible = controller.IsRootVisible();
            _root.SetActive(visible);
            if (!visible)
            {
                return;
            }

            _statIcon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(controller.GetStat());
            _value.text = controller.GetFormattedStatValue();
            _value.color = !controller.CheckRestrictionsNeeded() || controller.IsPassed() ? _passedColor : _failedColor;

            bool useless = controller.CheckItemUseless();
            _uselessDescription.gameObject.SetActive(useless);
            if (useless)
            {
                _uselessDescription.text = controller.GetUselessDescription();
            }
        }
    }
}
