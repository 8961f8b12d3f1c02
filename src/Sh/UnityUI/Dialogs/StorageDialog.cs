using System.Collections.Generic;
using Sh.Storage;
using Sh.UnityUI.Inventory;
using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The player's storage (items, chests) in its inventory carousel; a tap on an item does what the
    /// item does (a chest opens its content info).
    /// </summary>
    public class StorageDialog : BaseDialog
    {
        [SerializeField]
        private InventoryCarousel _carousel;

        protected void Start()
        {
            var data = new List<InventoryCarouselData>();
            foreach (StoredItem item in Game.Instance.Location.Storage)
            {
                if (item.ShouldBeShownInInventory())
                {
                    data.Add(new InventoryCarouselData(item, null, false, true, data.Count));
                }
            }
            _carousel.Init(data, false);
        }
    }
}
