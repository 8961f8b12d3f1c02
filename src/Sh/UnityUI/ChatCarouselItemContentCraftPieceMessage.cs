using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's entry sharing craft pieces: the piece's icon (the small one when set) and count.
    /// </summary>
    public class ChatCarouselItemContentCraftPieceMessage : ChatCarouselItemContentWithText<ICraftPieceChatMessage> {
        [SerializeField]
        Image _icon;

        [SerializeField]
        Text _count;

        protected override void RefreshDetails() {
            var craftPiece = ChatMessage.GetCraftPiece();
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(string.IsNullOrEmpty(craftPiece.IconSmall) ? craftPiece.Icon : craftPiece.IconSmall);
            _count.text = StringUtils.FormatInt(ChatMessage.GetCount());
        }
    }
}
