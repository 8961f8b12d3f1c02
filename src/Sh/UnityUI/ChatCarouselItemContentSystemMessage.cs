using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A server notice: text only, no author.
    /// </summary>
    public class ChatCarouselItemContentSystemMessage : ChatCarouselItemContent<ISimpleChatMessage> {
        [SerializeField]
        Text _text;

        protected override void RefreshContent() {
            _text.text = ChatMessage.GetText();
        }
    }
}
