/*
 * Shows a clan duel challenge with the initiator's name and level, plus an accept button greyed
 * out when the duel cannot be accepted.
 */
using Sh.Chat;
using Sh.Clans;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class ChatCarouselItemContentClanDuelInitiate : ChatCarouselItemContent<ClanChatMessageDuelInitiate> {
        [SerializeField]
        Text _initiatorNameLabel;

        [SerializeField]
        Text _initiatorLevelLabel;

        [SerializeField]
        Button _acceptButton;

        protected override void RefreshContent() {
            _initiatorLevelLabel.text = StringUtils.FormatInt(ChatMessage.Event.Initiator.Level);
            _initiatorNameLabel.text = ChatMessage.Event.Initiator.Name;
            // Only the look of the button changes. The click handler still runs when the duel
            // cannot be accepted, and TryAccept decides the outcome.
            var material = !ChatMessage.Event.CanAccept()
                ? Main.Instance.MaterialsCollection.DesaturateMaterial
                : Main.Instance.MaterialsCollection.DefaultUIMaterial;
            _acceptButton.image.material = material;
        }

        /// <summary>
        /// While the clan manager is locked, a wait message is shown and no accept is tried.
        /// </summary>
        public void OnAcceptDuelClicked() {
            if (Main.Instance.Session.ClanManager.IsLocked()) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.Wait"));
                return;
            }

            ChatMessage.Event.TryAccept();
        }
    }
}
