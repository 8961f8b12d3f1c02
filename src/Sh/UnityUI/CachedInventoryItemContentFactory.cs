using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Keeps one decoration of each kind for a slot: the first request creates it through the
    /// factory, later ones reuse it; all can be hidden at once when the slot changes.
    /// </summary>
    public class CachedInventoryItemContentFactory
    {
        private readonly IInventoryItemContentFactory _factory;
        private readonly List<MonoBehaviour> _created = new List<MonoBehaviour>();
        private InventoryItemDecoratorEquipmentGemstonesView _equipmentGemstones;

        public CachedInventoryItemContentFactory(IInventoryItemContentFactory factory)
        {
            _factory = factory;
        }

        public InventoryItemDecoratorEquipmentGemstonesView CreateEquipmentGemstones()
        {
            if (_equipmentGemstones == null)
            {
                _equipmentGemstones = _factory.CreateEquipmentGemstones();
                _created.Add(_equipmentGemstones);
            }

            return _equipmentGemstones;
        }

        public void HideAllContents()
        {
            foreach (var content in _created)
            {
                content.gameObject.SetActive(false);
            }
        }
    }
}
