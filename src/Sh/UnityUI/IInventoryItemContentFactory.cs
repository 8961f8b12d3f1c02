/*
 * Creates the inventory item decorator views: equipment, equipment with a custom view, gemstone,
 * equipment gemstones and rune.
 */
namespace Sh.UnityUI
{
    public interface IInventoryItemContentFactory
    {
        InventoryItemDecoratorEquipmentView CreateEquipmentView();
        InventoryItemDecoratorEquipmentWithCustomView CreateEquipmentWithCustomView();
        InventoryItemDecoratorGemstoneView CreateGemstoneView();
        InventoryItemDecoratorEquipmentGemstonesView CreateEquipmentGemstones();
        InventoryItemDecoratorRuneView CreateRuneView();
    }
}
