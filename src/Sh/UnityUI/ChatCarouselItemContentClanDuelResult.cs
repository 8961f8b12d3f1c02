/*
 * Shows a finished clan duel. Each participant gets a name and a win panel, plus a replay button
 * that is greyed out when no replay is available.
 */
using Sh.Chat;
using Sh.Clans;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class ChatCarouselItemContentClanDuelResult : ChatCarouselItemContent<ClanChatMessageDuelResult> {
        [SerializeField]
        Text _initiatorNameLabel;

        [SerializeField]
        GameObject _initiatorWinPanel;

        [SerializeField]
        Text _acceptorNameLabel;

        [SerializeField]
        GameObject _acceptorWinPanel;

        [SerializeField]
        Button _replayButton;

        protected override void RefreshContent() {
            _initiatorNameLabel.text = ChatMessage.Event.Initiator.Name;
            // Each win panel is set from its own IsParticipantWin check, so the two panels are
            // independent of each other.
            _initiatorWinPanel.SetActive(ChatMessage.Event.IsParticipantWin(ChatMessage.Event.Initiator));
            _acceptorNameLabel.text = ChatMessage.Event.Acceptor.Name;
            _acceptorWinPanel.SetActive(ChatMessage.Event.IsParticipantWin(ChatMessage.Event.Acceptor));
            var material = ChatMessage.Event.IsReplayAvailable()
                ? Main.Instance.MaterialsCollection.DefaultUIMaterial
                : Main.Instance.MaterialsCollection.DesaturateMaterial;
            _replayButton.image.material = material;
        }

        public void OnReplayClicked() {
            // While the clan manager is locked, a wait message is shown instead of starting a
            // replay.
            if (Main.Instance.Session.ClanManager.IsLocked()) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.Wait"));
                return;
            }

            if (ChatMessage.Event.TryReplay()) {
                // The button is greyed out only when TryReplay returns true. A failed attempt
                // leaves its look unchanged.
                _replayButton.image.material = Main.Instance.MaterialsCollection.DesaturateMaterial;
            }
        }
    }
}
