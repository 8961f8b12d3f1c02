using Sh.Storage;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's entry sharing an equipment look: its name in its rarity colour.
    /// </summary>
    public class ChatCarouselItemContentEquipmentViewMessage : ChatCarouselItemContentWithText<IEquipmentViewChatMessage> {
        [SerializeField]
        Text _viewName;

        protected override void RefreshDetails() {
            var item = StoredItemFactory.CreateEquipmentViewCandidate(ChatMessage.GetEquipmentView());
            _viewName.text = item.GetName();
            _viewName.color = RarityColors.GetColor(item.GetRarity(), SlotColorType.Text);
        }
    }
}
