namespace Sh.UnityUI
{
    /// <summary>
    /// What an inventory slot hands its decorations to set themselves up from.
    /// </summary>
    public class InventoryItemDecoratorProvider
    {
    }
}
