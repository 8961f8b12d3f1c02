using Sh.Chat;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// The start or the cancel of the clan's search for a clan war, with who did it.
    /// </summary>
    public class ChatCarouselItemContentClanWarSearchStarted : ChatCarouselItemContent<ClanChatMessageClanWarSearch> {
        [SerializeField]
        Text _text;

        protected override void RefreshContent() {
            var initiator = ChatMessage.GetAuthor().GetName();
            bool started = ChatMessage is ClanChatMessageClanWarSearchStarted startedMessage && !startedMessage.Canceled;
            _text.text = Localization.Get(started ? "LID.ClanEvent.ClanWarSearch.Started" : "LID.ClanEvent.ClanWarSearch.Canceled", initiator);
        }
    }
}
