using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's tourney result: the place taken, and the chest when one was won.
    /// </summary>
    public class ChatCarouselItemContentTourneyWinMessage : ChatCarouselItemContentWithText<ITourneyWinChatMessage> {
        [SerializeField]
        Text _place;

        [SerializeField]
        GameObject _chest;

        protected override void RefreshDetails() {
            _place.text = Localization.Get("LID.Chat.TourneyWin.Place", ChatMessage.GetPlace());
            _chest.SetActive(ChatMessage.HasChest());
        }
    }
}
