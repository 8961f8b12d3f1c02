using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// A decoration laid over an inventory slot (its look is on the prefab); the content factory
    /// creates it, and it is hidden when the slot changes.
    /// </summary>
    public class InventoryItemDecoratorGemstoneView : MonoBehaviour
    {
    }
}
