using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    /// <summary>
    /// The view of an equipment item in a gem slot: its icon; it is not dragged.
    /// </summary>
    public class EquipmentView : GemDragItemView
    {
        [SerializeField]
        private Image _icon;

        internal override void Init(GemDragItemData data)
        {
            base.Init(data);
            var equipmentData = data as EquipmentData;
            if (equipmentData != null)
            {
                _icon.sprite = equipmentData.Equipment.GetIcon();
            }
        }

        internal override GemDragItem.GemDragItemType Type()
        {
            return GemDragItem.GemDragItemType.Equipment;
        }

        internal override bool IsDraggable()
        {
            return false;
        }
    }
}
