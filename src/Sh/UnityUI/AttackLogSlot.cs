using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// One unit of a side in the attack log: its name, on the side's colours.
    /// </summary>
    public class AttackLogSlot : MonoBehaviour
    {
        [SerializeField] private Image _background;
        [SerializeField] private Image _frame;
        [SerializeField] private Text _name;

        public void InitColor(Color background, Color frame)
        {
            _background.color = background;
            _frame.color = frame;
        }

        public void Init(UnitViewEntry unitView)
        {
            _name.text = unitView.HasName ? unitView.Name : string.Empty;
        }
    }
}
