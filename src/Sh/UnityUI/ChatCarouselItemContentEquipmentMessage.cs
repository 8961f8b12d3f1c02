using Sh.Storage;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's entry sharing a piece of equipment: its name in its rarity colour; a tap opens
    /// the item's info.
    /// </summary>
    public class ChatCarouselItemContentEquipmentMessage : ChatCarouselItemContentWithText<IEquipmentChatMessage> {
        [SerializeField]
        Text _equipmentName;

        StoredEquipment _item;

        protected override void RefreshDetails() {
            _item = StoredItemFactory.CreateEquipmentCandidate(ChatMessage.GetEquipment(), 1);
            _equipmentName.text = _item.GetName();
            _equipmentName.color = RarityColors.GetColor(_item.GetRarity(), SlotColorType.Text);
        }

        public void OnItemClicked() {
            Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>().Init(_item, true, true);
        }
    }
}
