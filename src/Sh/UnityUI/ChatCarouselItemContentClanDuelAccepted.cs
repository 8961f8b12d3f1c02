/*
 * Shows an accepted clan duel with the names of the initiator and the player who accepted.
 */
using Sh.Chat;
using Sh.Clans;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class ChatCarouselItemContentClanDuelAccepted : ChatCarouselItemContent<ClanChatMessageDuelAccepted> {
        [SerializeField]
        Text _initiatorNameLabel;

        [SerializeField]
        Text _acceptorNameLabel;

        protected override void RefreshContent() {
            _initiatorNameLabel.text = ChatMessage.Event.Initiator.Name;
            _acceptorNameLabel.text = ChatMessage.Event.Acceptor.Name;
        }
    }
}
