/*
 * Creates slot decoration views by cloning prefab references set in the inspector. Each method
 * returns a new, unparented copy of one serialized prefab, and the caller places it and decides
 * its lifetime.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Makes the decorations of inventory slots from their prefabs (held by the sprite storages).
    /// </summary>
    public class InventoryItemContentFactory : MonoBehaviour, IInventoryItemContentFactory
    {
        /// <summary>
        /// These prefabs must be assigned on the component, since Unity's Instantiate throws when
        /// given null.
        /// </summary>
        [SerializeField] private InventoryItemDecoratorEquipmentView _equipmentView;
        [SerializeField] private InventoryItemDecoratorEquipmentWithCustomView _equipmentWithCustomView;
        [SerializeField] private InventoryItemDecoratorGemstoneView _gemstoneView;
        [SerializeField] private InventoryItemDecoratorEquipmentGemstonesView _equipmentGemstones;
        [SerializeField] private InventoryItemDecoratorRuneView _runeView;

        public InventoryItemDecoratorEquipmentView CreateEquipmentView()
        {
            return Instantiate(_equipmentView);
        }

        public InventoryItemDecoratorEquipmentWithCustomView CreateEquipmentWithCustomView()
        {
            return Instantiate(_equipmentWithCustomView);
        }

        public InventoryItemDecoratorGemstoneView CreateGemstoneView()
        {
            return Instantiate(_gemstoneView);
        }

        /// <summary>
        /// This view builds its socket children only when its Init is called with an equipment
        /// entry.
        /// </summary>
        public InventoryItemDecoratorEquipmentGemstonesView CreateEquipmentGemstones()
        {
            return Instantiate(_equipmentGemstones);
        }

        public InventoryItemDecoratorRuneView CreateRuneView()
        {
            return Instantiate(_runeView);
        }
    }
}
