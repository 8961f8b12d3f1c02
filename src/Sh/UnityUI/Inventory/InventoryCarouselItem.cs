/*
 * One cell view of the inventory carousel. Init stores the data, passes the unit and the item to
 * the wrapped InventoryItem, then sets the GameObject name and the drag permission by item type.
 * Only equipment items can be dragged, and only when the data allows it. Every other type, unknown
 * ones included, is fixed in place. RefreshUnit pushes a changed CurrentUnit into the view without
 * refilling the slot, and Clear empties the wrapped item.
 */
using System;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.UnityUI.Inventory
{
    public class InventoryCarouselItem : CarouselItem<InventoryCarouselData>
    {
        public override InventoryCarouselData Data { get; protected set; }

        /// <summary>
        /// The wrapped inventory view that receives the unit, the slot content and the draggable
        /// flag.
        /// </summary>
        [SerializeField] private InventoryItem _item;
        
        public override void Init(InventoryCarouselData data)
        {
            Data = data;

            _item.Unit = data.CurrentUnit;
            _item.SetSlot(data.Item, data.FromStorage, data.Index);
            
            switch (data.Item.GetItemType())
            {
                case ItemEntry.Types.Type.EQUIPMENT_ITEM:
                    // Casts to the concrete stored type to read the description id. An item that
                    // reports this type but has another class throws InvalidCastException. For
                    // example, description id 12 names the object "InventoryItem_12".
                    gameObject.name =  string.Format("InventoryItem_{0}", ((global::Sh.Storage.StoredEquipment) Data.Item).Description.Id);
                    _item.SetDraggable(data.AllowDrag);
                    break;
                
                case ItemEntry.Types.Type.CHEST_ITEM:
                    gameObject.name = "InventoryItem_Chest";
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.CRAFT_PIECE_ITEM:
                    gameObject.name =  string.Format("InventoryItem_CraftPiece_{0}", ((global::Sh.Storage.StoredCraftPiece) Data.Item).Description.Id);
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.FAKE_TOURNEY_TICKET:
                    gameObject.name = "InventoryItem_FakeTourneyTicket";
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.EQUIPMENT_VIEW_ITEM:
                    // This type, runes and presents are named by item id rather than by
                    // description id.
                    gameObject.name =  string.Format("InventoryItem_EquipmentView_{0}", Data.Item.GetItemId());
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.GEM_STONE_ITEM:
                    gameObject.name =  string.Format("InventoryItem_GemstoneItem_{0}", ((global::Sh.Storage.StoredGemstone) Data.Item).Description.Id);
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.FAKE_GEM_SCROLL:
                    gameObject.name = "InventoryItem_FakeGemScroll";
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.FAKE_GEM_DUST:
                    gameObject.name = "InventoryItem_FakeGemDust";
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.RUNE_ITEM:
                    gameObject.name = string.Format("InventoryItem_Rune_{0}", Data.Item.GetItemId());
                    _item.SetDraggable(false);
                    break;
                
                case ItemEntry.Types.Type.FAKE_PRESENT_ITEM:
                    gameObject.name = string.Format("InventoryItem_FakePresent_{0}", Data.Item.GetItemId());
                    _item.SetDraggable(false);
                    break;
                
                // Unknown types are logged and still produce a usable, non-draggable cell.
                default:
                    Utils.Log.Logger.Error("InventoryCarouselItem.Init unknown item type " + data.Item.GetItemType());
                    gameObject.name = "unknownItem";
                    _item.SetDraggable(false);
                    break;
            }
        }

        public override void Clear()
        {
            _item.Clear();
        }

        /// <summary>
        /// Uses the Data set by an earlier Init call.
        /// </summary>
        public void RefreshUnit()
        {
            _item.Unit = Data.CurrentUnit;
        }
    }
}
