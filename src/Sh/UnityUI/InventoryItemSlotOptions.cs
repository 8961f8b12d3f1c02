namespace Sh.UnityUI
{
    /// <summary>
    /// How an inventory slot is drawn, passed to whoever adds its decorations.
    /// </summary>
    public class InventoryItemSlotOptions
    {
    }
}
