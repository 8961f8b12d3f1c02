using Sh.Storage;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    /// <summary>
    /// An equipment item in a gem slot: one item, its info on click, not dragged.
    /// </summary>
    public class EquipmentData : GemDragItemData
    {
        public StoredEquipment Equipment { get; private set; }

        public EquipmentData(StoredEquipment equipment)
        {
            Equipment = equipment;
        }

        internal override int Count()
        {
            return 1;
        }

        internal override void OnClick(GemDragItemView dragItem)
        {
            Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>().Init(Equipment, true, false);
        }

        public override void BeginDrag()
        {
        }

        public override void EndDrag()
        {
        }
    }
}
