using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A notice the client puts on top of a chat (such as why it cannot be used now).
    /// </summary>
    public class ChatCarouselItemContentWarningMessage : ChatCarouselItemContent<ISimpleChatMessage> {
        [SerializeField]
        Text _text;

        protected override void RefreshContent() {
            _text.text = ChatMessage.GetText();
        }
    }
}
