using Sh.Chat;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// The first entry of a chat. A message without texts shows the view's own (those the labels
    /// hold when the view is made).
    /// </summary>
    public class ChatCarouselItemContentWelcomeMessage : ChatCarouselItemContent<WelcomeChatMessage> {
        [SerializeField]
        Text _header;

        [SerializeField]
        Text _description;

        string _defaultHeader;
        string _defaultDescription;

        void Awake() {
            _defaultHeader = _header.text;
            _defaultDescription = _description.text;
        }

        protected override void RefreshContent() {
            _header.text = ChatMessage.Header ?? _defaultHeader;
            _description.text = ChatMessage.Description ?? _defaultDescription;
        }
    }
}
