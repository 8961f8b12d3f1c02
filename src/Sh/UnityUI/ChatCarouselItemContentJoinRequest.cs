using Sh.Clans;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's request to join the clan: name and level, with accept and reject buttons for
    /// the members allowed to take new members, while the request has not expired.
    /// </summary>
    public class ChatCarouselItemContentJoinRequest : ChatCarouselItemContent<ClanChatMessageJoinRequest> {
        [SerializeField]
        Text _nameLabel;

        [SerializeField]
        Text _levelLabel;

        [SerializeField]
        GameObject _buttons;

        protected override void RefreshContent() {
            var applicant = ChatMessage.Event.Initiator;
            _nameLabel.text = applicant.Name;
            _levelLabel.text = applicant.Level.ToString();
            var clans = Main.Instance.Session.ClanManager;
            _buttons.SetActive(!ChatMessage.Event.IsExpired() && clans.IsPlayerInClan()
                && clans.GetPlayerRole().Authorities.CanInviteAndAcceptNewMembers);
        }

        public void OnAcceptClicked() {
            Main.Instance.Session.ClanManager.AcceptJoinRequest(ChatMessage.Event.Initiator.GameId);
        }

        public void OnRejectClicked() {
            Main.Instance.Session.ClanManager.RejectJoinRequest(ChatMessage.Event.Initiator.GameId);
        }
    }
}
