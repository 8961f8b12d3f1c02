namespace Sh.Animations
{
    /// <summary>
    /// An item to show on a skeleton by its ids; a tier of -1 lets the item's tier be picked.
    /// </summary>
    public class EquipmentViewData
    {
        public EquipmentViewData(int equipmentId, int tierId = -1)
        {
            EquipmentId = equipmentId;
            TierId = tierId;
        }

        public int EquipmentId { get; private set; }

        public int TierId { get; private set; }
    }
}
